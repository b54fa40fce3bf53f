using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WELTAREL.PrintPreviewApp.Model;
using PrintSettingLibrary;
using PageEditorSharedDataLib;
using PageEditorAdapters;

namespace PageEditorLib
{
    /// <summary>
    /// Holds the document's pages and its job-level setting badges, and applies print setting tools
    /// to the job print ticket.
    /// </summary>
    public class PageEditorBadgedDocument : IPageEditorBadgeContainer, IPrintTicketHolder, IPrintSettingToolReceiver
    {
        public const int PAGE_URI_INDEX_NOT_FOUND = -1;
        private PageLevelSettingsStore mPageLevelSettings = null;
        private IPageEditorXpsPackageBridge mPageEditorXpsPackage;
        private IPrintSettingsFactory mPageEditorPrintSettingsFactory;
        private ObservableCollection<IPrintSettingBadge> mBadges;
        private AsyncObservableCollection<PageEditorBadgedPage> mPages;
        private Uri mPageEditorBadgedDocumentUri;

        public event AddDocumentBadgeEventDelegate AddDocumentBadgeEvent;
        public event DeleteDocumentBadgeEventDelegate DeleteDocumentBadgeEvent;

        public PageEditorBadgedDocument(IPageEditorXpsPackageBridge xpsPackage
                                      , IPrintSettingsFactory printSettingsFactory)
        {
            // xpsPackageReader cannnot be a null value
            // throw () exception if it is null
            if (xpsPackage != null
            &&  printSettingsFactory != null)
            {
                mPageEditorXpsPackage = xpsPackage;
                mPageEditorPrintSettingsFactory = printSettingsFactory;
                mBadges = new ObservableCollection<IPrintSettingBadge>();
                mPages = new AsyncObservableCollection<PageEditorBadgedPage>();
                mPageLevelSettings = new PageLevelSettingsStore();
            }
            else
            {
                // Both the package bridge and the settings factory are required; a null for either
                // one ends up here, though the message names only the package.
                throw new System.Exception("PageEditorBadgedDocument::PageEditorBadgedDocument\r\nError : xpsPackageReader is null");
            }
        }


        #region IPageEditorBageContainer Interface
        public IPageLevelSettingsContainer PageLevelSettings
        {
            get
            {
                return mPageLevelSettings;
            }
        }

        //--------------------------- handling of document's pages ------------------------

        public AsyncObservableCollection<PageEditorBadgedPage> Pages
        {
            get { return mPages; }
        }

        public Uri Uri
        {
            get
            {
                return mPageEditorBadgedDocumentUri;
            }
            set
            {
                mPageEditorBadgedDocumentUri = value;
            }
        }

        //---------------------------- handling of document's badges ----------------------

        /// <summary>
        /// Get the badget associate to page that is uniquely identify by the pageUri
        /// in the underline document
        /// </summary>
        /// <param name="pageUri">page uri</param>
        /// <returns>badge</returns>
        public PageEditorBadgedPage GetPage(Uri pageUri)
        {
            // find PageEditorBadgedPage object from "Pages" which has refered "pageUri"
            foreach (PageEditorBadgedPage pageBadging in Pages)
            {
                // Uri equality compares values, so a page is found by an equal Uri, not only by
                // the same instance; the first match wins.
                if (pageBadging.Uri == pageUri)
                {
                    return pageBadging;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the zero-based position of the first page with an equal Uri, or
        /// PAGE_URI_INDEX_NOT_FOUND (-1) if none matches, including on an empty page list.
        /// </summary>
        public int GetPageIndex(Uri pageUri)
        {
            // find PageEditorBadgedPage object from "Pages" which has refered "pageUri"
            int index = 0;
            bool found = false;
            foreach (PageEditorBadgedPage pageBadging in Pages)
            {
                if (pageBadging.Uri == pageUri)
                {
                    found = true;
                    break;
                }
                index++;
            }

            if (found == false)
            {
                index = -1;
            }

            return index;
        }

        public ObservableCollection<IPrintSettingBadge> Badges
        {
            get { return mBadges; }
        }

        /// <summary>
        /// Get Print Setting Badge that is refered to by "printSettingGroupId"
        /// return null if no print setting badge is found, else return an object of IPrintSettingBadge interface
        /// </summary>
        /// <param name="printSettingGroupId">Print Setting Group Id</param>
        /// <returns>An object that implements IPrintSettingBadge if found else null</returns>
        public IPrintSettingBadge GetBadge(string printSettingGroupId)
        {
            // find IPrintSettingBadge object from "Badges" which has refered "printSettingGroupId"
            foreach (IPrintSettingBadge printsettingBadge in Badges)
            {
                // Badges are keyed by group id, so at most one badge per group is expected in the
                // collection.
                if (printsettingBadge.Id.GroupId == printSettingGroupId)
                {
                    return printsettingBadge;
                }
            }

            return null;
        }

        /// <summary>
        /// Add badge to document badge collection "Badges"
        /// </summary>
        /// <param name="badge">badge to be added</param>
        public void AddBadge(IPrintSettingBadge badge)
        {
            // A badge of the same group replaces the old one in its position rather than being
            // appended, keeping the list order stable for bound views.
            IPrintSettingBadge tempBadge = GetBadge(badge.Id.GroupId);
            // if badge is not exit, then add new badge
            if (tempBadge == null)
            {
                Badges.Add(badge);
            }
            else
            {
                // Insert goes before Remove so the new badge takes the old index; removing first
                // would shift the index it was read from.
                Badges.Insert(Badges.IndexOf(tempBadge), badge);
                Badges.Remove(tempBadge);
            }

            // The add event fires for both a fresh add and a replacement; no delete event is
            // raised for the replaced badge.
            if ( this.AddDocumentBadgeEvent != null )
            {
                AddDocumentBadgeEventArgs addBadgeEventArgs = new AddDocumentBadgeEventArgs();
                addBadgeEventArgs.AddedBadge = badge;
                this.AddDocumentBadgeEvent( addBadgeEventArgs );
            }
        }

        /// <summary>
        ///  Remove badge in document badge collection - Badges 
        ///  Including rolling back its setting on the job print ticket
        /// </summary>
        /// <param name="badge">badge that will be removed</param>
        public void RemoveBadge(IPrintSettingBadge badge)
        {
            // if badge is on document then delete it from document's badge collection
            if (Badges.Contains(badge))
            {
                // The badge's setting is rolled back on a freshly built ticket and written back to
                // the package before the badge leaves the collection.
                PageEditorSharedDataLib.IKmPrintTicket kmPrintTicket = GetPrintTicket();
                badge.Remove(PrintTicketLevel.Job, kmPrintTicket, this.Uri);
                SetPrintTicket(kmPrintTicket);

                Badges.Remove(badge);

                if (this.DeleteDocumentBadgeEvent != null)
                {
                    DeleteDocumentBadgeEventArgs deleteBadgeEventArgs = new DeleteDocumentBadgeEventArgs();
                    deleteBadgeEventArgs.DeletedBadge = badge;
                    this.DeleteDocumentBadgeEvent(deleteBadgeEventArgs);
                }
            }
            else
            {
                // This isn't good, print setting badge isn't on this bagded document, 
                // throw a new EXCEPTION!!!
                throw new System.Exception("PageEditorBadgedDocument::RemoveBadge\r\nError : Badge to be removed isn't on Badged Document");
            }
        }
        #endregion

        #region Get/Set Print Ticket
        /// <summary>
        /// Get document print ticket from job print ticket and job link print ticket
        /// </summary>
        /// <returns>PageEditorSharedDataLib.IKmPrintTicket</returns>
        public PageEditorSharedDataLib.IKmPrintTicket GetPrintTicket()
        {
            // by default, set kmPrintTicket to null
            KmPrintTicket kmPrintTicket = null;

            // With no job ticket in the package this returns null, and callers that pass the
            // result on to a badge or tool receive that null.
            System.Xml.XmlDocument jobPrintTicket = mPageEditorXpsPackage.GetJobPrintTicket(); 
            if (jobPrintTicket != null)
            {
                kmPrintTicket = new KmPrintTicket(jobPrintTicket, mPageLevelSettings);
            }

            return kmPrintTicket;
        }
        /// <summary>
        /// Set modified print ticket to document print ticket and job link print ticket
        /// </summary>
        /// <param name="pt">PageEditorSharedDataLib.IKmPrintTicket to be set to</param>
        public void SetPrintTicket(PageEditorSharedDataLib.IKmPrintTicket pt)
        {
            // Writes only the ticket's XML back to the package; the page-level settings store
            // passed in GetPrintTicket is not written here.
            mPageEditorXpsPackage.SetJobPrintTicket(pt.PrintTicket);
        }

        #endregion

        #region IPrintSettingToolReceiver Members

        /// <summary>
        ///  Apply print setting on job link print ticket
        ///  Do nothing if the object is not able to receive any print setting tool
        ///  See Also <see cref="CanReceiveTool"/>
        /// </summary>
        /// <param name="tool">IPrintSettingTool to be applied to</param>
        public void AddPrintSettingTool(PageEditorSharedDataLib.IPrintSettingTool tool)
        {
            if (CanReceiveTool() == true)
            {
                PageEditorSharedDataLib.IKmPrintTicket kmPrintTicket = GetPrintTicket();

                // find badge on Job level, remove it by invoking the remove delegate 
                IPrintSettingBadge badge = GetBadge(tool.Id.GroupId);
                if (badge != null)
                {
                    badge.Remove(PrintTicketLevel.Job, kmPrintTicket, this.Uri);
                }

                // apply the setting and add badge to document badge collection
                tool.Apply(PrintTicketLevel.Job, kmPrintTicket, this.Uri);
                // The ticket is saved before the badge is added, so listeners of the add event see
                // the updated job ticket.
                SetPrintTicket(kmPrintTicket);

                PageEditorSharedDataLib.IPrintSettingBadge psBadge = mPageEditorPrintSettingsFactory.GetPrintSettingBadge(tool);
                AddBadge(psBadge);
            }
        }

        /// <summary>
        /// PageEditorBadgedDocument is able to receive all print setting tools
        /// </summary>
        /// <returns></returns>
        public bool CanReceiveTool()
        {
            return true;
        }
        #endregion
    }
}
