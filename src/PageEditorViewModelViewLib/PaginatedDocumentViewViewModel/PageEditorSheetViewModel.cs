/*
 * Builds the view model for one page editor sheet from a source sheet. It creates a front and a
 * back side view model when the source has those sides, and one badge view model per badge on the
 * source sheet. It keeps the source sheet's index and the commands object, which is passed on to
 * both side view models.
 */
using System;
using System.Collections.ObjectModel;
using PageEditorLib;
using PageEditorSharedDataLib;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
    public class PageEditorSheetViewModel : IPageEditorSheetViewModel, IPrintSettingBadgeViewModelContainer
    {

        public IPageEditorSheetSideViewModel Front
        {
            get
            {
                return _front;
            }
        }

        public IPageEditorSheetSideViewModel Back
        {
            get
            {
                return _back;
            }
        }

        public int SheetIndexInSource
        {
            get
            {
                return _sheetIndexInSource;
            }
        }

        /// <summary>
        /// Badge view models of the source sheet's badges, built with the sheet view model.
        /// </summary>
        public ObservableCollection<IPrintSettingBadgeViewModel> Badges
        {
            get
            {
                return _badges;
            }
        }

        public PageEditorSheetViewModel(IPageEditorSheet sourceSheet, int sourceSheetIndex, IPageEditorCommands commands)
        {
            // Throws when either argument is null, although the message names only sourceSheet.
            if (sourceSheet != null && commands != null)
            {
                _sheetIndexInSource = sourceSheetIndex;
                _commands = commands;
                _sourceSheet = sourceSheet;
                // This call must come after _sourceSheet and _commands are set, because it reads
                // both.
                CreateSideViewModels();
                _badges = new ObservableCollection<IPrintSettingBadgeViewModel>();
                // The badge list is filled only here, from the badges the source sheet has at
                // construction time.
                foreach (IPrintSettingBadge badge in _sourceSheet.Badges)
                {
                    _badges.Add(new PrintSettingBadgeViewModel(badge, _sourceSheet));
                }
                return;
            }
            throw new Exception("sourceSheet is NULL");
        }

        private void CreateSideViewModels()
        {
            // A missing side on the source leaves the matching property null, so callers of Front
            // and Back must allow for null.
            if (_sourceSheet.Front != null)
            {
                _front = new PageEditorSheetSideViewModel(_sourceSheet.Front, _commands);
            }
            if (_sourceSheet.Back != null)
            {
                _back = new PageEditorSheetSideViewModel(_sourceSheet.Back, _commands);
            }
        }

        private IPageEditorSheetSideViewModel _front;

        private IPageEditorSheetSideViewModel _back;

        private ObservableCollection<IPrintSettingBadgeViewModel> _badges;

        private IPageEditorSheet _sourceSheet;

        private IPageEditorCommands _commands;

        private int _sheetIndexInSource;
    }
}
