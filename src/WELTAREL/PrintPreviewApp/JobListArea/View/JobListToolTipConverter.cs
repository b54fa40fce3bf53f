using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace WELTAREL.PrintPreviewApp.JobListArea.View
{
    /// <summary>
    /// Returns a TextBlock's text as a tooltip only when the rendered text is wider than the
    /// available width, so names that are not cut off get no tooltip.
    /// </summary>
    public class JobListToolTipConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="values">objlect[], cannot be null</param>
        /// <returns>object, if returns null means nothing happens</returns>
        public virtual object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects exactly [maximum width as double, TextBlock]; any other count, or a first
            // value that is not a double, such as UnsetValue, yields null.
            if (values.Length != 2 || !(values[0] is Double)) return null;
            Double valueLenMax = (Double)values[0];
            TextBlock tbBlock = values[1] as TextBlock;
            if (tbBlock != null) //it is a textblock
            {
                Typeface typeface = new Typeface(tbBlock.FontFamily, tbBlock.FontStyle, tbBlock.FontWeight, tbBlock.FontStretch);
                // Measures with the TextBlock's own font, size, direction and the converter
                // culture so the width matches what is drawn; for example 180.5 wide against a
                // maximum of 150 returns the text.
                FormattedText formattedText = new FormattedText(tbBlock.Text, culture,
                    tbBlock.FlowDirection, typeface, tbBlock.FontSize, tbBlock.Foreground);
                if (formattedText.Width > valueLenMax) return tbBlock.Text;
                else return null;
            }
            else return null; // do nothing
        }

        public virtual object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
