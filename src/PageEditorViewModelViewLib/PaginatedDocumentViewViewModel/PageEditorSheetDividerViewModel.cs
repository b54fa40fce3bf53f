/*
 * An empty view model that implements IPageEditorSheetDividerViewModel; it holds no state, and its
 * constructor does nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
    public class PageEditorSheetDividerViewModel : IPageEditorSheetDividerViewModel
    {
        #region Constructor

        /// <summary>
        /// Create a PageEditorSheetDividerViewModel instance.
        /// </summary>
        public PageEditorSheetDividerViewModel()
        {
        }
        #endregion

    }
}
