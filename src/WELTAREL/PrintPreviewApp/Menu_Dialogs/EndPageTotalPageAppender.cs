/*
 * Multi-binding converter that builds the End Page textbox label on the Select Pages dialog; it
 * works one way only.
 */
using System;
using System.Windows.Data;
using System.Globalization;

using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.PrintPreviewApp.Menu_Dialogs
{
    /// <summary>
    /// Controller for End Page textbox label on the Select Pages dialog
    /// </summary>
    public class EndPageTotalPageAppender : IMultiValueConverter
    {
        #region  IMultiValueConverter Members

        /// <summary>
        /// Convert values
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            // With two values, the localized label and a space come before both values joined with
            // no separator, so 3 and 12 give the label, a space, then "312". One value is shown
            // alone, and any other count gives an empty string.
            if (values.Length == 2)
            {
                result = LocalizationData.Query(Keys.EndPageTextBox) +
                    Keys.Space + values[0].ToString() + values[1].ToString();
            }
            else if (values.Length == 1)
            {
                result = values[0].ToString();
            }
            return result;
        }

        /// <summary>
        /// Converting back always throws NotSupportedException, so the binding must be one-way.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
