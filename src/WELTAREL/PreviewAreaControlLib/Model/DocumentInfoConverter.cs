/*
 * Maps a boxed EDocumentInfoType value to a caption string from the resource class, for use in a
 * one-way WPF binding. Convert starts from the DocumentInfo_Unknown resource and replaces it only
 * when the switch matches one of ten listed enum members, so any other value comes back as the
 * unknown caption.
 */
using System;
using System.Windows.Data;
using System.Globalization;
namespace WELTAREL.PreviewAreaControlLib.Model
{
    /// <summary>
    /// ValueConverter which converts DocumentInfo_Type enum to document info strings.
    /// </summary>
    [ValueConversion(typeof(WELTAREL.PreviewAreaControlLib.Model.EDocumentInfoType), typeof(System.String))]
    internal class DocumentInfoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed EDocumentInfoType; a null or any other type throws on this
            // unboxing cast instead of falling through to the unknown caption.
            EDocumentInfoType type = (EDocumentInfoType)value;
            String isVal = WELTAREL.PrintPreview.UI.Properties.Resources.DocumentInfo_Unknown;

            // Each case swaps in the matching resource; for example EDocumentInfoType.Sort yields
            // DocumentInfo_Sort. The parameter and culture arguments are not consulted.
            switch (type)
            {
                case EDocumentInfoType.Copies:
                    {
                        isVal = WELTAREL.PrintPreview.UI.Properties.Resources.DocumentInfo_Copies;
                        break;
                    }
                case EDocumentInfoType.MediaSize:
                    {
                        isVal = WELTAREL.PrintPreview.UI.Properties.Resources.DocumentInfo_MediaSize;
                        break;
                    }
                case EDocumentInfoType.Sort:
                    {
                        isVal = WELTAREL.PrintPreview.UI.Properties.Resources.DocumentInfo_Sort;
                        break;
                    }
                case EDocumentInfoType.BindingPosition:
                    {
                        isVal = WELTAREL.PrintPreview.UI.Properties.Resources.DocumentInfo_BindingPosition;
                        break;
                    }
                case EDocumentInfoType.TonerSave:
                    {
                        isVal = WELTAREL.PrintPreview.UI.Properties.Resources.DocumentInfo_TonerSave;
                        break;
                    }
                case EDocumentInfoType.ColorMode:
                    {
                        isVal = WELTAREL.PrintPreview.UI.Properties.Resources.DocumentInfo_ColorMode;
                        break;
                    }
                case EDocumentInfoType.MediaType:
                    {
                        isVal = WELTAREL.PrintPreview.UI.Properties.Resources.DocumentInfo_MediaType;
                        break;
                    }
                case EDocumentInfoType.InputTray:
                    {
                        isVal = WELTAREL.PrintPreview.UI.Properties.Resources.DocumentInfo_InputTray;
                        break;
                    }
                case EDocumentInfoType.OutputTray:
                    {
                        isVal = WELTAREL.PrintPreview.UI.Properties.Resources.DocumentInfo_OutputTray;
                        break;
                    }
                case EDocumentInfoType.CoverType:
                    {
                        isVal = WELTAREL.PrintPreview.UI.Properties.Resources.DocumentInfo_CoverType;
                        break;
                    }
                // Unlisted members, including integers cast to the enum that name no member, keep
                // the DocumentInfo_Unknown caption set above.
                default:
                    {
                        break;
                    }
            }

            return isVal;
        }

        /// <summary>
        /// Bindings that use this converter must be one-way, because any attempt to push a string
        /// back to the source throws NotImplementedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
