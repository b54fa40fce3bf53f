/*
 * Sets the localized label texts for the warning summary and wires up its list. Once the scroll
 * viewer has loaded, mouse wheel events on the list, even ones already handled, scroll the outer
 * viewer. Enter runs the select command of the focused warning, and a changed selection is
 * scrolled into view.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Input;

using WELTAREL.PrintPreview.Localization;
using WELTAREL.PrintPreviewApp.Warnings.ViewModel;


namespace WELTAREL.PrintPreviewApp.Warnings.View
{
  /// <summary>
  /// Interaction logic for WarningSummaryView.xaml
  /// </summary>
  public partial class WarningSummaryView : UserControl
  {
    #region "Constructor"
    public WarningSummaryView()
    {
      InitializeComponent();

      last_mechanical_warning_status_text.Text = LocalizationData.Query(LocDatabase.WarningMachineryViewLastWarningStatus);
      current_mechanical_status_text.Text = LocalizationData.Query(LocDatabase.WarningMachineryViewCurrentStatus);
      total_page_text.Text = LocalizationData.Query(LocDatabase.WarningMachineryViewTotalPagesText);
      first_warning_page_text.Text = LocalizationData.Query(LocDatabase.WarningMachineryViewFirstPageText);
      //fix for US14666:[Version2.0][Preview][ImposedOutput][Warning]The GUI did not display well when adding warning.
      scrollViewer.Loaded +=new RoutedEventHandler(scrollViewer_Loaded);

    }
    /// <summary>
    /// Passing true for handledEventsToo makes the outer viewer scroll even after the list's own
    /// scroll viewer has consumed the wheel event.
    /// </summary>
    void scrollViewer_Loaded(object sender, RoutedEventArgs e)
    {
      //fix for US14533:[Version2.0][Preview][Warning List]Preview software display page nubmer is wrong.
      warning_summary_listview.AddHandler(ListView.MouseWheelEvent,
        new RoutedEventHandler((object senderElement, RoutedEventArgs rea) =>
        {
          MouseWheelEventArgs ea = (MouseWheelEventArgs)rea;
          double offset = scrollViewer.VerticalOffset;
          // Subtracting Delta moves the view the way the wheel turns. One upward notch of 120
          // lowers the offset by 120, and a downward notch of -120 raises it by 120.
          scrollViewer.ScrollToVerticalOffset(offset - ea.Delta);
        }), true);
    }
    
    #endregion

    #region "Methods"
    #endregion

    #region "Event Handlers"
    private void warning_summary_listview_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return)
      {
        Type type = null;
        Object obj = null;
        if (this.warning_summary_listview.Items.Count > 0)
        {
          // Picks the first item whose container itself reports IsFocused. Focus on a child
          // element inside the container does not count.
          for (int i = 0; i < this.warning_summary_listview.Items.Count; i++)
          {
            ListBoxItem ui = (ListBoxItem)warning_summary_listview.ItemContainerGenerator.ContainerFromItem(warning_summary_listview.Items[i]);
            if (ui.IsFocused)
            {
              type  = warning_summary_listview.Items[i].GetType();
              obj = warning_summary_listview.Items[i];
              break;
            }
          }
        }
        if(type!=null && obj != null)
        {
          // Uses an exact type match, so subclasses of either item type are ignored. Device
          // warnings pass their index to the command, and page warnings pass null.
          if (type == typeof(DeviceWarningSummaryItem))
          {
            DeviceWarningSummaryItem devItem = (DeviceWarningSummaryItem)obj;
            devItem.SelectWarning.Execute(devItem.DeviceWarningIndex);
          }
          else if (type == typeof(SinglePageWarningSummaryItem))
          {
            SinglePageWarningSummaryItem spItem = (SinglePageWarningSummaryItem)obj;
            spItem.SelectCommand.Execute(null);
          }
        }
      }
    }

    private void warning_summary_listview_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      warning_summary_listview.ScrollIntoView(warning_summary_listview.SelectedItem);    
    }
    #endregion
  }
}
