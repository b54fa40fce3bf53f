using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace WELTAREL.PrintPreview.Warnings.View
{
    using WELTAREL.PrintPreviewApp.Warnings.ViewModel;
    
    /// <summary>
    /// Convert element used to render tool tip based on available width
    /// </summary>
    public class WarningListToolTipConverter : IMultiValueConverter
    {
        /// <summary>
        /// The padding is in device-independent units and is added to the measured text width, so a
        /// tooltip appears slightly before the text would overflow.
        /// </summary>
        private const int TIP_OFFSET = 9;

        /// <summary>
        /// Convert element used to render tool tip based on available width
        /// </summary>
        /// <param name="values">Available Width, TextBlock Offset Width</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>Tool tip string</returns>
        public virtual object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other number of values gives no tooltip instead of an exception.
            if (values.Length != 3)
            {
                return null;
            }

            // A value that is not a double, such as UnsetValue, is treated as NaN and gives no
            // tooltip.
            double containerWidth = values[0] is double ? (double)values[0] : double.NaN;
            double usedWidth = values[1] is double ? (double)values[1] : double.NaN;
            TextBlock element = values[2] as TextBlock;

            if (element != null
                && ! double.IsNaN(containerWidth)
                && ! double.IsNaN(usedWidth))
            {
                Typeface typeface = new Typeface(element.FontFamily, element.FontStyle, element.FontWeight, element.FontStretch);
                FormattedText formattedText = new FormattedText(element.Text,culture,element.FlowDirection, typeface, element.FontSize, element.Foreground);
                // Example: text 120 wide plus 9 plus 40 already used is 169, which is more than a
                // 160 wide container, so the full text is shown as the tooltip.
                if (formattedText.Width + TIP_OFFSET + usedWidth > containerWidth)
                {                
                        return element.Text;
                }                                
            }

            return null;
        }

        /// <summary>
        /// unused.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public virtual object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
