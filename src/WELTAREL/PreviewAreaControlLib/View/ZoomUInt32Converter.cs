using System;
using System.Windows.Data;
using System.Windows.Controls;
using WELTAREL.PreviewAreaControlLib.ViewModel;


namespace WELTAREL.PreviewAreaControlLib.View
{
    /// <summary>
    /// Percentage converter between UInt32 and string implementation of IValueConverter
    /// </summary>
    [ValueConversion(typeof(UInt32), typeof(string))]
    public class ZoomUInt32Converter : IValueConverter
    {
        /// <summary>
        /// Convert percentage into integer 
        /// </summary>
        /// <param name="value">Input value</param>
        /// <param name="targetType">Target data type</param>
        /// <param name="parameter">Input args</param>
        /// <param name="culture">culture type</param>
        /// <returns>Percentage string</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            uint val = (uint)value;
            // The value is stored in tenths of a percent; for example, 1255 shows as "125.5".
            return (System.Convert.ToDouble(val) / 10).ToString("0.0");
        }

        /// <summary>
        ///  Convert uint into percentage 
        /// </summary>
        /// <param name="value">Input value</param>
        /// <param name="targetType">Target data type</param>
        /// <param name="parameter">Input args</param>
        /// <param name="culture">culture type</param>
        /// <returns>Percentage string</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string str = value as string;
            if (!System.String.IsNullOrEmpty(str))
            {
                // The localized zoom mark is stripped so that text such as "125.5" followed by the
                // mark still parses.
                str = str.Replace(ZOOMMARK, "");
            } 
            double output;
            if (!System.String.IsNullOrEmpty(str)
                    && double.TryParse(str, out output))
            {
                // Example: "125.5" becomes 1255; Convert.ToUInt32 rounds and throws for negative
                // or very large input.
                return System.Convert.ToUInt32(output * 10);
            }
				// When the text cannot be parsed, UnsetValue tells WPF that the binding should not
				// update the source.
				return System.Windows.DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Zoom Mark
        /// </summary>
        private static string ZOOMMARK = WELTAREL.PrintPreview.Localization.LocalizationData.Query("12003");

    }
}
