/*
 * Exposes badge view models in an observable collection that notifies bound views of changes.
 */
using System.Collections.ObjectModel;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
  public interface IPrintSettingBadgeViewModelContainer
  {
    ObservableCollection<IPrintSettingBadgeViewModel> Badges     { get; }
  }
}
