/*
 * Keeps warnings per page in a dictionary from page number to a list, holding at most one warning
 * of each exact runtime type per page. Adding a warning first removes any warning of that type on
 * the page, then appends the new one and raises WarningAdded. Removal deletes page entries whose
 * list becomes empty and raises WarningRemoved for each page that had an entry. ResetVisitedFlags
 * clears IsVisited on every stored warning.
 */
using System;
using System.Collections.Generic;
using PageEditorLib;

namespace WELTAREL.PrintPreviewApp.Warnings
{
    public class PageWarningList
    {
        /// <summary>
        /// No page key is kept with an empty list, because remove drops a page entry once its last
        /// warning goes.
        /// </summary>
        public Dictionary<int, List<IPageWarning>> PageWarnings { get; private set; }

        private IPageEditor mPageEditor;
        public event EventHandler<PageWarningAddedEventArgs> WarningAdded;
        public event EventHandler<PageWarningRemovedEventArgs> WarningRemoved;


        #region Public Methods

        public void AddBlankWarning(int pageNumber, double blankRate)
        {
            IPageWarning bpw = new BlankPageWarning(pageNumber, blankRate);
            add(pageNumber, bpw);
        }

        public void AddOverflowWarning(int pageNumber, bool IsWarningExist)
        {
            IPageWarning opw = new OverflowPageWarning(pageNumber, IsWarningExist);
            add(pageNumber, opw);
        }

        public void AddSmallTextWarning(int pageNumber, int fontSize)
        {
            IPageWarning spw = new SmallTextPageWarning(pageNumber, fontSize);
            add(pageNumber, spw);
        }

        public void RemoveSmallTextWarning()
        {
            remove(typeof(SmallTextPageWarning));
        }

        public void RemoveSmallTextWarning(int pageNumber)
        {
            remove(pageNumber, typeof(SmallTextPageWarning));
        }

        public void ResetVisitedFlags()
        {
            List<int> pageNumbers = new List<int>(this.PageWarnings.Keys);
            foreach (int pageNumber in pageNumbers)
            {
                foreach (var pageWarning in this.PageWarnings[pageNumber])
                {
                    pageWarning.IsVisited = false;
                }
            }

        }

        #endregion

        #region Methods

        private void add(int pageNumber, IPageWarning pageWarning)
        {
            // Adding replaces rather than stacks. For example, a second blank warning for page 3
            // removes the first, so subscribers see WarningRemoved for page 3 and then
            // WarningAdded.
            this.remove(pageNumber, pageWarning.GetType());
            if (!PageWarnings.ContainsKey(pageNumber))
            {
                PageWarnings.Add(pageNumber, new List<IPageWarning>());
            }
            PageWarnings[pageNumber].Add(pageWarning);
            this.onWarningAdded(new PageWarningAddedEventArgs(pageNumber, pageWarning));
        }

        private void remove(int pageNumber, Type pageWarningType)
        {
            if (PageWarnings.ContainsKey(pageNumber))
            {
                IPageWarning sameTypewarning;
                // Matching uses the exact runtime type, so subclasses do not match. The loop
                // repeats Find until no warning of that type is left on the page.
                while ((sameTypewarning = PageWarnings[pageNumber].
                    Find(param => param.GetType() == pageWarningType)) != null)
                {
                    PageWarnings[pageNumber].Remove(sameTypewarning);
                }
                // An emptied page entry is dropped to keep the no-empty-list rule.
                if (PageWarnings[pageNumber].Count == 0)
                {
                    PageWarnings.Remove(pageNumber);
                }
                // This fires whenever the page had an entry, even if no warning of that type was
                // found.
                this.onWarningRemove(new PageWarningRemovedEventArgs(pageNumber, pageWarningType));
            }
        }

        private void remove(Type pageWarningType)
        {
            // The keys are copied because remove may delete page entries while this loop runs.
            List<int> pageNumbers = new List<int>(this.PageWarnings.Keys);
            foreach (var pageNumber in pageNumbers)
            {
                remove(pageNumber, pageWarningType);
            }
        }

        #region EventSubscribtion
        private void onWarningAdded(PageWarningAddedEventArgs pwe)
        {
            if (WarningAdded != null)
            {
                WarningAdded(this, pwe);
            }
        }

        private void onWarningRemove(PageWarningRemovedEventArgs pwe)
        {
            if (WarningRemoved != null)
            {
                WarningRemoved(this, pwe);
            }
        }
        #endregion
        #endregion

        #region Contructors

        public PageWarningList(IPageEditor pageEditor)
        {
            this.mPageEditor = pageEditor;
            this.PageWarnings = new Dictionary<int, List<IPageWarning>>();
        }
        #endregion
    }
}
