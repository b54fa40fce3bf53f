/*
 * Names the document binding edge feature and its option strings, with an enum whose values line
 * up with the array order.
 */
using PrintTicketLib;

namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class DocumentBindingEdgeSchema
    {
        public static string DOCUMENTBINDING_FEATURE = "DocumentBindingEdge";
        public static string[] DOCUMENTBINDING_OPTIONS = { "Top", "Right", "Left", "Bottom" };
        /// <summary>
        /// Top and Min are both 0, and Max is 4, the option count.
        /// </summary>
        public enum EDocumentBindingOption
        {
            EDocumentBindingOptionMin = 0,
            Top = 0,
            Right,
            Left,
            Bottom,
            EDocumentBindingOptionMax,
        };

        public DocumentBindingEdgeSchema()
		{
        }
    }
}
