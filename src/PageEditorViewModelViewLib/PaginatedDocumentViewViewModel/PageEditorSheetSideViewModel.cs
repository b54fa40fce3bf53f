/*
 * Wraps one editor sheet side for display. On construction it builds one page view model for each
 * source page, hands each the same command provider, and keeps them in an observable collection.
 * That list is filled only in the constructor. The logical side number, part types, type checks
 * and type removal are forwarded to the source side on each call. Highlighting is a local flag
 * that raises PropertyChanged every time it is set.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.ComponentModel;
using PageEditorLib;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
    public class PageEditorSheetSideViewModel : IPageEditorSheetSideViewModel, IPageEditorDocumentPartTypesContainer, IHighlightable, INotifyPropertyChanged
    {
        private IPageEditorSheetSide mSourceSheetSide;
        private ObservableCollection<IPageEditorSheetSidePageViewModel> mPages;
        private IPageEditorCommands mCommands;
        private bool mHighlighted;

        #region constructors
        public PageEditorSheetSideViewModel(IPageEditorSheetSide sourceSheetSide, IPageEditorCommands commands)
        {
            // Both arguments are required. If either is null, a plain Exception with a resource
            // message is thrown and no instance is created.
            if ((sourceSheetSide != null)
                && (commands != null))
            {
                this.mCommands = commands;
                this.mPages = new ObservableCollection<IPageEditorSheetSidePageViewModel>();
                this.mSourceSheetSide = sourceSheetSide;
                this.CreatePageViewInterfaces();
            }
            else throw new Exception(Resources.ConstructionFailed);
        }

        private void CreatePageViewInterfaces()
        {
            Contract.Requires(this.mSourceSheetSide != null);

            // A source side with no pages leaves Pages as an empty collection.
            if (this.mSourceSheetSide.Pages.Count > 0)
            {
                foreach (IPageEditorSheetSidePage page in this.mSourceSheetSide.Pages)
                {
                    // Every page view model shares this side's command provider, so commands from
                    // any page reach the same target.
                    mPages.Add(new PageEditorSheetSidePageViewModel(page, this.mCommands));
                }
            }
        }
        #endregion constructors
        #region IPage
        public ObservableCollection<IPageEditorSheetSidePageViewModel> Pages
        {
            get { return this.mPages; }
        }

        public int LogicalSideNumber
        {
            get
            {
                return this.mSourceSheetSide.SheetSideLogicalNumber;
            }
        }

        public bool Highlighted
        {
            get
            {
                return this.mHighlighted;
            }
            set
            {
                // The notification is raised even when the new value equals the old one.
                this.mHighlighted = value;
                InvokePropertyChanged("Highlighted");
            }
        }

        /// <summary>
        /// Sheet sides can always be highlighted.
        /// </summary>
        public bool IsHighlightable()
        {
            return true;
        }
        #endregion IPage

        #region IPagePartType
        public ObservableCollection<PageEditorDocumentPartType> Types
        {
            get
            {
                return this.mSourceSheetSide.Types;
            }
        }

        public bool IsType(PageEditorDocumentPartType type)
        {
            // Type checks and removal go straight to the source side, which holds the part types.
            return this.mSourceSheetSide.IsType(type);
        }

        public void Remove(PageEditorDocumentPartType type)
        {
            this.mSourceSheetSide.Remove(type);
        }
        #endregion IPagePartType

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        void InvokePropertyChanged(string propertyName)
        {
            // This check skips raising the event when nobody has subscribed.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged
    }
}
