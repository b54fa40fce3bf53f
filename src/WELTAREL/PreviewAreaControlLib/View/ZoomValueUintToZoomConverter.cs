using System;
using System.Windows;
using System.Windows.Data;

namespace WELTAREL.PreviewAreaControlLib.View
{
    /// <summary>
    /// Converter for displaying the zoom
    /// </summary>
    public class ZoomValueUintToZoomConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert to output
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        #region IMultiValueConverter メンバ

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An empty string is returned whenever the input cannot be shown: an unexpected number
            // of values, or a first value that does not parse as an unsigned integer.
            string retValue = "";
            if (values.Length == 2)
            {
                double value = 0.0;
                uint valueNum = 0;
                // The incoming zoom is in thousandths of the scale, so dividing by ten gives
                // percent. For example, 1000 becomes "100", and with "%" as the second value it
                // becomes "100%".
                if (UInt32.TryParse(values[0].ToString(), out valueNum) == true)
                {
                    value = ((double)valueNum) / 10.0;
                    // The second binding value is appended unchanged as a unit suffix.
                    retValue = value.ToString() + values[1].ToString();
                }
            }
            else if (values.Length == 1)
            {
                double value = 0.0;
                uint valueNum = 0;
                // This is the same conversion as the two-value case, but without a suffix.
                if (UInt32.TryParse(values[0].ToString(), out valueNum) == true)
                {
                    value = ((double)valueNum) / 10.0;
                    retValue = value.ToString();
                }
            }

            return retValue;
        }

        /// <summary>
        /// Revert the output back to values
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // This is display-only, so the text is never turned back into a zoom value.
            throw new NotSupportedException();
        }

        #endregion
    }
}
