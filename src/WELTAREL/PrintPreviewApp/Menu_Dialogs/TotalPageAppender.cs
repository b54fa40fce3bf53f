/*
 * Builds the page-count label text for a multi-binding. With two values, it puts the localized
 * total-page word and a separator before both values joined together. With one value, it shows
 * that value as it is.
 */
using System;
using System.Windows.Data;

using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.PrintPreviewApp.Menu_Dialogs
{
  public class TotalPageAppender : IMultiValueConverter
  {
    #region IMultiValueConverter Members

    public object Convert(object[] values, Type targetType, object parameter,
      System.Globalization.CultureInfo culture)
    {
      // Any other count of values, including zero, returns this empty string.
      string text = "";
      //If we count item is less than two, that means there is not any total information
      if (values.Length == 2)
      {
        text = LocalizationData.Query(LocDatabase.PageControlTotalPage) + LocDatabase.PageControlSpace + values[0] + values[1];
      }
      else if (values.Length == 1)
      {
        text = values[0].ToString();
      }
      return text;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
      System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }

    #endregion
  }
}
