/*
 * Wraps one page of the page editor for binding. It exposes the page's Uri, numbers and types,
 * keeps a list of badge view models mirroring the page's badges, and passes tool drops and
 * capability checks to the page. The five command methods go to the shared command set, the
 * single-page ones with this view model as argument. Whenever the page's badge collection raises
 * any change, the badge list is rebuilt in full. Delete and undelete only act on pages of the
 * Normal type. The Deleted, Selected and Focused setters raise PropertyChanged under names taken
 * from localized strings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;

using PageEditorLib;
using PageEditorSharedDataLib;
using PrintSettingLibrary;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
    public class PageEditorSheetSidePageViewModel : IPageEditorSheetSidePageViewModel
    {
        private IPageEditorSheetSidePage _Page;
        private ObservableCollection<IPrintSettingBadgeViewModel> _PrintSettingBadges;
        private IPageEditorCommands _PageEditorCommands;
        private bool _Selected;
        private bool _Focused;

        public PageEditorSheetSidePageViewModel(IPageEditorSheetSidePage page, IPageEditorCommands commands)
        {
            // Both arguments are required; if either is null, a plain Exception with a localized
            // message is thrown.
            if (page != null && commands != null)
            {
                _Focused = false;
                _Selected = false;
                _PageEditorCommands = commands;
                _Page = page;
                _PrintSettingBadges = new ObservableCollection<IPrintSettingBadgeViewModel>();
                // Fills the list once before subscribing; later changes come through
                // BadgesCollectionChangedHandler.
                loadBadges();
                _Page.Badges.CollectionChanged += new NotifyCollectionChangedEventHandler(BadgesCollectionChangedHandler);
            }
            else
            {
                throw new Exception(WELTAREL.PrintPreview.Localization.LocalizationData.Strings.ErrorPageIsNULL);
            }
        }

        private void loadBadges()
        {
            if (_Page.Badges != null && _Page.Badges.Count > 0)
            {
                foreach (IPrintSettingBadge badge in _Page.Badges)
                {
                    // Each badge view model gets the page as well as the badge.
                    _PrintSettingBadges.Add(new PrintSettingBadgeViewModel(badge, _Page));
                }
            }
        }


        #region IPageEditorSheetSidePageViewModel Members

        public string Uri
        {
            get { return _Page.Uri.ToString(); }
        }

        public ObservableCollection<IPrintSettingBadgeViewModel> Badges
        {
            get { return _PrintSettingBadges; }
        }

        #endregion

        #region IPrintSettingBadgeViewModelContainer Members
        public void AddPrintSettingTool(IPrintSettingTool tool)
        {
            _Page.AddPrintSettingTool(tool);
        }
        #endregion

        #region IPrintSettingToolReceiver Members

        public bool CanReceiveTool()
        {
            return _Page.CanReceiveTool();
        }

        #endregion

        #region IDeletable Members

 

        public void Delete()
        {
            // Only turns a Normal, undeleted page into a deleted one. Unlike the Deleted setter,
            // it raises no PropertyChanged.
            if (IsDeletable())
            {
                _Page.Deleted = true;
            }
        }

        #region IDeletable Members


        public bool Deleted
        {
            get
            {
                return _Page.Deleted;
            }
            set
            {
                // IsDeletable requires Deleted to be false, so this setter can only mark an
                // undeleted Normal page as deleted. Setting false on a deleted page is ignored;
                // Undelete does that.
                if (IsDeletable())
                {
                    _Page.Deleted = value;
                    NotifyPropertyChanged(WELTAREL.PrintPreview.Localization.LocalizationData.Strings.Deleted);
                }
            }
        }

        #endregion

        public bool IsDeletable()
        {
            if (_Page.IsType(PageEditorDocumentPartType.Normal) && _Page.Deleted == false)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region IUndeletable Members


        public void Undelete()
        {
            // Only clears Deleted on a deleted Normal page, and raises no PropertyChanged.
            if (IsUndeletable())
            {
                _Page.Deleted = false;
            }
        }
        #endregion

        #region IUndeletable Members


        public bool IsUndeletable()
        {
            if (_Page.IsType(PageEditorDocumentPartType.Normal) && _Page.Deleted == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region IPageEditorSheetSidePageViewModel Members


        public void SelectSinglePageCommand()
        {
            // Passes this view model so the shared command knows which page was clicked.
            _PageEditorCommands.SelectSinglePageCommand.Invoke(this);
        }

        public void SelectDeselectPageCommand()
        {
            _PageEditorCommands.SelectDeselectPageCommand.Invoke(this);
        }

        public void SelectPageRangeCommand()
        {
            _PageEditorCommands.SelectPageRangeCommand.Invoke(this);
        }

        public void DeleteAllSelectedCommand()
        {
            // Takes no page: the command works on the current selection rather than on this page.
            _PageEditorCommands.DeleteSelectedCommand.Invoke();
        }

        public void PaginationRefreshCommand()
        {
            _PageEditorCommands.PaginationRefreshCommand.Invoke();
        }


        #endregion

        #region ISelectable Members

        public bool Selected
        {
            get
            {
                return _Selected;
            }
            set
            {
                // IsSelectable always returns true, so the value is always stored and the change
                // is raised even when the value did not change.
                if (IsSelectable())
                {
                    _Selected = value;
                    NotifyPropertyChanged(WELTAREL.PrintPreview.Localization.LocalizationData.Strings.Selected);
                }
            }
        }

        public bool IsSelectable()
        {
            return true;
        }
        #endregion



        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion



        #region IFocusable Members

        public bool Focused
        {
            get
            {
                return _Focused;
            }
            set
            {
                // No equality check, so each assignment raises Focused.
                _Focused = value;
                NotifyPropertyChanged(WELTAREL.PrintPreview.Localization.LocalizationData.Strings.Focused);
            }
        }

        #endregion

        private void ReloadConfigure()
        {
            // Clearing before loading replaces every badge view model with a new instance, even
            // for badges that did not change.
            _PrintSettingBadges.Clear();
            loadBadges();
        }

        private void BadgesCollectionChangedHandler(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The kind of change in e is not inspected; any change leads to a full rebuild.
            ReloadConfigure();
        }

        #region IPageEditorSheetSidePageViewModel Members


        public int PageNumber
        {
            // Reports the page's logical page number, not its position on the sheet side.
            get { return _Page.LogicalPageNumber; }
        }

        public int SheetSideLogicalNumber
        {
            get { return _Page.SheetSideLogicalNumber; }
        }

        #endregion

        #region IPageEditorDocumentPartTypesContainer Members

        public ObservableCollection<PageEditorLib.PageEditorDocumentPartType> Types
        {
            get { return _Page.Types; }
        }
        public bool IsType(PageEditorLib.PageEditorDocumentPartType type)
        {
            return _Page.IsType(type);
        }
        public void Remove(PageEditorLib.PageEditorDocumentPartType type)
        {
            _Page.Remove(type);
        }
        #endregion
    }
}
