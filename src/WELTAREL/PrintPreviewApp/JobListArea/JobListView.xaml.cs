using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace WELTAREL.PrintPreviewApp.JobListArea
{
  /// <summary>
  /// Interaction logic for JobListView.xaml
  /// </summary>
  public partial class JobListView : UserControl
  {
    double max_height = 0;

    #region "Constructor"
    public JobListView()
    {
      InitializeComponent();

      lab_title.Text = WELTAREL.PrintPreview.Localization.LocalizationData.Query(WELTAREL.PrintPreview.Localization.LocDatabase.JobListViewTitle); //"Job List";

      this.Resources[WELTAREL.PrintPreview.Localization.LocDatabase.JobListViewTemplateJobName] = WELTAREL.PrintPreview.Localization.LocalizationData.Query(WELTAREL.PrintPreview.Localization.LocDatabase.JobListViewTemplateJobName);//"Job Name";
      this.Resources[WELTAREL.PrintPreview.Localization.LocDatabase.JobListViewTemplatePageCount] = WELTAREL.PrintPreview.Localization.LocalizationData.Query(WELTAREL.PrintPreview.Localization.LocDatabase.JobListViewTemplatePageCount);//"Page Count";
      this.Resources[WELTAREL.PrintPreview.Localization.LocDatabase.JobListViewTemplateDate] = WELTAREL.PrintPreview.Localization.LocalizationData.Query(WELTAREL.PrintPreview.Localization.LocDatabase.JobListViewTemplateDate);//"Date";
      this.Resources[WELTAREL.PrintPreview.Localization.LocDatabase.JobListViewTemplateDatePrefix] = WELTAREL.PrintPreview.Localization.LocalizationData.Query(WELTAREL.PrintPreview.Localization.LocDatabase.JobListViewTemplateDatePrefix);//"DatePrefix";
      this.Resources[WELTAREL.PrintPreview.Localization.LocDatabase.JobListViewTemplateDatePostfix] = WELTAREL.PrintPreview.Localization.LocalizationData.Query(WELTAREL.PrintPreview.Localization.LocDatabase.JobListViewTemplateDatePostfix);//"DatePostfix";
    }

    #endregion

    #region "Event Handlers"
    /// <summary>
    ///   <para>Active the view, do local update for 'Focus'.</para>
    /// </summary>
    private void lv_JobView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Selection only pulls keyboard focus while the main window is active, so background updates
      // do not take focus from another window.
      if (System.Windows.Application.Current.MainWindow.IsActive)
      {

        lv_JobView.Focus();
        // An empty selection is forced to the first row so a focused row always exists. This
        // setter raises SelectionChanged again.
        if (this.lv_JobView.SelectedIndex < 0)
        {
          this.lv_JobView.SelectedIndex = 0;
        }
        ListViewItem item = lv_JobView.ItemContainerGenerator.ContainerFromIndex(lv_JobView.SelectedIndex) as ListViewItem;
        if (item != null)
        {
          item.Focus();
        }
      }
    }

    void HeaderContentText_IsMouseDirectlyOverChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // With more than three jobs a scroll bar appears, and its width plus the button beside the
      // header is reserved before comparing.
      const int autoProfileButtonWidth = 13;
      int additionalButtonWidth = 0;
      TextBlock headerText = (TextBlock)sender;
      Typeface headerTypeface = new Typeface(headerText.FontFamily, headerText.FontStyle,
          headerText.FontWeight, headerText.FontStretch);
      FormattedText formattedHeaderText = new FormattedText(
          headerText.Text, System.Globalization.CultureInfo.CurrentCulture, headerText.FlowDirection,
          headerTypeface, headerText.FontSize, headerText.Foreground);

      //Check if the header text length is over then the column header length
      if (lv_JobView.Items.Count > 3)
      {
        //Need add the profile fixed setting button width and scroll bar width
        additionalButtonWidth = autoProfileButtonWidth;
      }

      // The tooltip is shown only when the header text, plus one pixel of slack, is wider than the
      // space left. For text 120 wide, a grid 130 wide and 13 reserved, 121 > 117, so it shows.
      if (formattedHeaderText.Width + 1 > (this.gridView.ActualWidth - additionalButtonWidth))
      {
        //Over the column header length. Show the tooltip
        ((System.Windows.Controls.ToolTip)headerText.ToolTip).Visibility = Visibility.Visible;
      }
      else
      {
        //Not over the column header length. Need not show tooltip
        ((System.Windows.Controls.ToolTip)headerText.ToolTip).Visibility = Visibility.Collapsed;
      }
    }

    /// <summary>
    /// This runs after every layout pass and assumes the template's first child is a Decorator
    /// holding a ScrollViewer; any other template throws here.
    /// </summary>
    void lv_JobView_LayoutUpdated(object sender, EventArgs e)
    {
      //Retrieve the embedded scrollbar host
      Decorator scrollbarParentHost = VisualTreeHelper.GetChild(lv_JobView, 0) as Decorator;

      //Retrieve the scroll viewer element which is the child of the scroll bar host
      ScrollViewer actualScrollViewer = scrollbarParentHost.Child as ScrollViewer;

      //Retrieve the view port height of the data container of the list view control
      double viewportHeight = actualScrollViewer.ViewportHeight;

      //Retrieve the actual height of the list view
      double currentActualHeight = lv_JobView.ActualHeight;

      // At exactly three jobs the height is unconstrained and the content height is recorded. That
      // recorded height caps the list once more rows arrive.
      if (lv_JobView.Items.Count == 3)
      {
        // Widen the height constraint on list view view as we have (3) items that we wish to fit
        lv_JobView.MaxHeight = Double.PositiveInfinity;
        // ActualHeight minus the chrome (ActualHeight minus viewport) gives the viewport height
        // for three rows. If ActualHeight is 100 and the viewport is 90, max_height is 90.
        max_height = lv_JobView.ActualHeight - (currentActualHeight - viewportHeight);
      }
      else if (lv_JobView.Items.Count > 3)
      {
        //If the job num more than three record, we need add active height to avoid a scroll bar appear
        //But when record num is bigger than por view darwing height, the scroll will appear, at that time
        //the por view darwing height will also change, we need add a logic to process this case.
        if (currentActualHeight != viewportHeight)
        {
          // When a horizontal scroll bar shrinks the viewport, its height is added back so three
          // rows stay fully visible; with a 100 high list and an 80 high viewport the cap is
          // max_height + 20.
          lv_JobView.MaxHeight = max_height + (currentActualHeight - viewportHeight);
        }
        else
        {
          lv_JobView.MaxHeight = max_height;
        }
      }
    }
    #endregion

  }
}
