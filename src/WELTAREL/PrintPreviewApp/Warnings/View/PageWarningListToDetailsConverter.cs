/*
 * Turns a warning summary item into the detail text shown for it. A device warning gives its own
 * detail, and a page warning gives the details of all its page warnings joined by CRLF.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using WELTAREL.PrintPreviewApp.Warnings.ViewModel;


namespace WELTAREL.PrintPreviewApp.Warnings.View
{
  /// <summary>
  /// Concatenates all page warning detail strings and returns the concatenated string
  /// </summary>
  public class PageWarningListToDetailsConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      string returnString = "";

      IWarningSummaryItem item = value as IWarningSummaryItem;
      if (item != null)
      {
        // Items of any other warning type, and values that are not warning summary items, give an
        // empty string.
        switch (item.WarningType)
        {
          case EWarningType.Device:
            returnString = (item as DeviceWarningSummaryItem).Detail;
            break;
          case EWarningType.Page:
            {
              SinglePageWarningSummaryItem spageItem = (item as SinglePageWarningSummaryItem);
              foreach (PageWarningSummaryItem pwItem in spageItem.PageWarningList)
              {
                // Tests for an empty result instead of a first-item flag. So after an empty first
                // detail, no separator is added: details "" then "A" give "A".
                if (returnString == "")
                {
                  returnString = pwItem.Detail;
                }
                else
                {
                  returnString = returnString + "\r\n" + pwItem.Detail;
                }
              }
            } break;
        }
      }


      return returnString;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }

}
