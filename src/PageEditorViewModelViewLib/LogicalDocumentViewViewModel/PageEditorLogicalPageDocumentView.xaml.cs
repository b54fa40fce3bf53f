using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using WELTAREL.PrintPreview.Localization;

namespace PageEditorViewModelViewLib.LogicalDocumentViewViewModel
{
  /// <summary>
  /// View for Logical Page Editor. Contains buttons for paging through the logical pages.
  /// </summary>
  public partial class PageEditorLogicalPageDocumentView : UserControl, IPageEditorLogicalPageDocumentView
  {
    #region Constructor

    public PageEditorLogicalPageDocumentView()
    {
      InitializeComponent();
      _pageLeftButton.ToolTip = LocalizationData.Query(LocDatabase.PageEditorPreviousPageBtnTooltip);
      _pageRightButton.ToolTip = LocalizationData.Query(LocDatabase.PageEditorNextPageBtnTooltip);
      AutomationProperties.SetName(_pageLeftButton, LocalizationData.Query(LocDatabase.PageEditorLogicalPageDocumentViewPreviousPageButton));
      AutomationProperties.SetName(_pageRightButton, LocalizationData.Query(LocDatabase.PageEditorLogicalPageDocumentViewNextPageButton));
    }
    #endregion

    #region Dependency Properties

    // Using a DependencyProperty as the backing store for ScrollToPage.
    public static readonly DependencyProperty ScrollToPageProperty =
        DependencyProperty.Register("ScrollToPage", typeof(object), typeof(PageEditorLogicalPageDocumentView),
        new UIPropertyMetadata(null, OnScrollToPageChanged));

    // Using a DependencyProperty as the backing store for ScrollPosition.
    public static readonly DependencyProperty ScrollPositionProperty =
        DependencyProperty.Register("ScrollPosition", typeof(double), typeof(PageEditorLogicalPageDocumentView));

    /// <summary>
    /// Only non-null pages are scrolled to; clearing the property leaves the list where it is.
    /// </summary>
    static void OnScrollToPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      PageEditorLogicalPageDocumentView view = d as PageEditorLogicalPageDocumentView;
      if (e.NewValue != null)
      {
        // Perform the scrolling and selecting of item at new position
        view.ScrollToSelectedPage(e.NewValue);
      }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Retrieve/Update the page item that is scrolled into view in the listbox
    /// </summary>
    public object ScrollToPage
    {
      get
      {
        return (object)this.GetValue(ScrollToPageProperty);
      }
      set
      {
        this.SetValue(ScrollToPageProperty, value);

        // Setting the CLR property scrolls directly as well, since the change callback above runs
        // only for bindings or SetValue with a different value.
        if (ScrollToPage != null)
        {
          //Perform the scrolling and selecting of item at new position
          ScrollToSelectedPage(ScrollToPage);
        }
      }
    }

    /// <summary>
    /// Retrieve/Scroll the current offset position in pixels of the listbox
    /// </summary>
    public double ScrollPosition
    {
      get
      {
        return (double)(this.GetValue(ScrollPositionProperty));
      }
      set
      {
        this.SetValue(ScrollPositionProperty, value);
        // The stored value and the viewer's offset are kept in step both ways: user scrolling
        // writes this property, and setting it moves the viewer.
        SetHorizontalOffset(value);
      }
    }
    #endregion

    #region Event Handlers

    //Event to handle scrolling of listbox along x-axis
    private void Scrollviewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
    {
      // Pushing the viewer's offset back into ScrollPosition ends in SetHorizontalOffset, which
      // skips the scroll when the offset already matches, so this does not loop.
      ScrollPosition = e.HorizontalOffset;
    }

    //Event to handle checking the button status of the document view
    private void Button_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      CheckForFocusButtonStatus();
    }

    //Event to handle selecting a page by clicking its thumbnail: Ctrl toggles the page, Shift selects
    //the range from the selection cursor, a plain click selects the page alone
    private void Page_MouseDown(object sender, MouseButtonEventArgs e)
    {
      IPageEditorLogicalPageViewModel page = ((FrameworkElement)sender).DataContext as IPageEditorLogicalPageViewModel;
      if (page != null)
      {
        // Marked handled so the list box does not change its own selection; it shows the cursor.
        e.Handled = true;
        if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
        {
          page.SelectDeselectPageCommand();
        }
        else if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
        {
          page.SelectPageRangeCommand();
        }
        else
        {
          page.SelectSinglePageCommand();
        }
      }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Scroll the viewer programmatically by setting the offset value into the viewer
    /// </summary>
    private void SetHorizontalOffset(double offset)
    {
      ScrollViewer scrollViewer = GetScrollViewer(_pageViewerListView);
      // Comparing first avoids reissuing a scroll for the value that just came from the viewer.
      if ((scrollViewer != null) && (scrollViewer.HorizontalOffset != offset))
      {
        scrollViewer.ScrollToHorizontalOffset(offset);
      }
    }

    /// <summary>
    /// Retrieve the first ScrollViewer element within the passed in container element
    /// </summary>
    private ScrollViewer GetScrollViewer(ListBox container)
    {
      // This relies on the PageListBoxTemplate shape, a Border directly wrapping the ScrollViewer;
      // any other template or an unapplied one yields null.
      if (VisualTreeHelper.GetChildrenCount(container) > 0)
      {
        Border border = VisualTreeHelper.GetChild(container, 0) as Border;
        if (border != null)
        {
          ScrollViewer scrollViewer = border.Child as ScrollViewer;
          if (scrollViewer != null)
          {
            return scrollViewer;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Scroll the given item into view in the listbox
    /// </summary>
    private void ScrollToSelectedPage(object param)
    {
      _pageViewerListView.ScrollIntoView(param);
    }

    /// <summary>
    /// When a paging button that holds keyboard focus becomes disabled, focus moves to the other
    /// button if it is enabled, so keyboard users keep a usable target at the first or last page.
    /// </summary>
    void CheckForFocusButtonStatus()
    {
      if (this._pageLeftButton != null && this._pageRightButton != null)
      {
        if (this._pageLeftButton.IsEnabled == false)
        {
          if (this._pageLeftButton.IsKeyboardFocused == true)
          {
            if (this._pageRightButton.IsEnabled == true)
            {
              Keyboard.Focus(this._pageRightButton);
            }
          }
        }
        else if (this._pageRightButton.IsEnabled == false)
        {
          if (this._pageRightButton.IsKeyboardFocused == true)
          {
            if (this._pageLeftButton.IsEnabled == true)
            {
              Keyboard.Focus(this._pageLeftButton);
            }
          }
        }
      }
    }

    #endregion

  }
}
