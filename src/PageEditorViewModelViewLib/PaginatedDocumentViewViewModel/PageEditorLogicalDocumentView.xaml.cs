/*
 * Keeps a typed reference to the paginated document view model taken from the DataContext, and
 * turns mouse clicks on the grid into job selection calls on it. The click handler does nothing
 * while that reference is null, so the DataContext handler has to run before clicks have any
 * effect.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using WELTAREL.PrintPreview.Localization;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
    /// <summary>
    /// View for the paginated document of the page editor.
    /// </summary>
    public partial class PageEditorPaginatedDocumentView : UserControl
    {
        /// <summary>
        /// Set only by the DataContext handler. It is null when there is no DataContext, and then
        /// clicks on the grid are ignored.
        /// </summary>
        IPageEditorPaginatedDocumentViewModel _model;
        #region Constructor

        public PageEditorPaginatedDocumentView()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Any non-null DataContext other than the expected view model throws, so this view cannot be bound
        /// to a different model type.
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext is IPageEditorPaginatedDocumentViewModel)
            {
                _model = this.DataContext as IPageEditorPaginatedDocumentViewModel;
            }
            else if (this.DataContext == null)
            {
                _model = null;
            }
            else
            {
                // When this throws, _model keeps whatever value it had before.
                throw new Exception(LocDatabase.PageEditorIllegalViewModel);
            }
        }

        private void Grid_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (_model != null)
            {
                // Ctrl and Shift are treated alike: with either one held, the click toggles the
                // job's selection instead of selecting it.
                if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) ||
                    System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl) ||
                    System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) ||
                    System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift))
                {
                    // Marked handled in both branches so that the click does not bubble further to
                    // parent elements.
                    e.Handled = true;
                    _model.SelectDeselectJob();
                }
                else
                {
                    e.Handled = true;
                    _model.SelectJob();
                }
            }
        }
        #endregion

        #region Private Methods
        private void _pageListView_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
        private void _pageListView_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        #endregion
    }
}
