/*
 * Wraps a document binding edge value from the print ticket data and turns its edge option into
 * the preview's own position enumeration each time it is asked. The data passed to the constructor
 * is stored as given, and BindingEdgeData hands it back unchanged, while BindingPosition only
 * reads it.
 */
using System;
using PrintTicketLib.Device.PrintSettingsData;
using static PrintTicketLib.Device.PrintTicketSchema.DocumentBindingEdgeSchema;

namespace WELTAREL.PreviewDocument.Settings
{
    /// <summary>
    /// Maps the PrintTicket binding edge option to BindingPositionEnum.
    /// </summary>
    public class BindingPositionSetting : ISetting
    {
        private DocumentBindingEdgeData _bindingEdgeData;
        public BindingPositionSetting(DocumentBindingEdgeData bindingEdgeData)
        {
            _bindingEdgeData = bindingEdgeData;
        }

        public BindingPositionEnum BindingPosition
        {
            get
            {
                // Evaluated on every read. Any edge option other than the four listed throws
                // ArgumentOutOfRangeException here, not at construction.
                switch (_bindingEdgeData.BindingEdge)
                {
                    // Each supported option maps to the enumeration member of the same name; for
                    // example, an edge of Top gives BindingPositionEnum.Top.
                    case EDocumentBindingOption.Left:
                        return BindingPositionEnum.Left;
                    case EDocumentBindingOption.Right:
                        return BindingPositionEnum.Right;
                    case EDocumentBindingOption.Top:
                        return BindingPositionEnum.Top;
                    case EDocumentBindingOption.Bottom:
                        return BindingPositionEnum.Bottom;
                    default:
                        throw new ArgumentOutOfRangeException("BindingEdge", "The method or operation is not implemented for this value.");
                }
            }
        }

        /// <summary>
        /// Returns the stored data itself rather than the converted position.
        /// </summary>
        public DocumentBindingEdgeData BindingEdgeData
        {
            get { return _bindingEdgeData; }
        }
    }
}
