/*
 * Adds to the editor commands a paginated document view model, a reset and refresh of selections,
 * the current selected logical side number with its property name, and a way to set the displayed
 * sides.
 */
using System.Collections.Generic;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
    public partial interface IPageEditorViewModel : IPageEditorCommands
    {
        IPageEditorPaginatedDocumentViewModel PaginatedDocument { get; }
        void ResetSelections();
        int CurrentSelectedLogicalSideNumber { get; }
        string CurrentSelectedLogicalSideNumberProperty { get; }
        void UpdateDisplayedLogicalSides(List<int> displayedSides);
        void Refresh();
    }
}
