namespace PageEditorLib
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;


    /// <summary>
    /// Badged version of PageEditorPage.
    /// </summary>
    public class PageEditorBadgedPage : IPageEditorBadgeContainer, PageEditorAdapters.IPrintTicketHolder, IPageEditorDocumentPartTypesContainer, IPrintSettingToolReceiver, INotifyPropertyChanged
    {
        /// <summary>
        /// Badges for this PageEditorPage
        /// </summary>
        private ObservableCollection<PageEditorSharedDataLib.IPrintSettingBadge> badges;

        /// <summary>
        /// Page Editor page
        /// </summary>
        private PageEditorPage pageEditorPage;

        /// <summary>
        /// Types of PageEditorPage.
        /// </summary>
        private ObservableCollection<PageEditorDocumentPartType> pageEditorDocumentPartTypes;

        /// <summary>
        /// Page level settings container.
        /// </summary>
        private PageEditorSharedDataLib.IPageLevelSettingsContainer pageLevelSettingsContainer;

        /// <summary>
        /// Factory to get badges for tools.
        /// </summary>
        private PageEditorSharedDataLib.IPrintSettingsFactory printSettingsFactory;

        /// <summary>
        /// Event fired when a badge is added to this page.
        /// </summary>
        public event AddPageBadgeEventDelegate AddPageBadgeEvent;

        /// <summary>
        /// Event fired when a badge is deleted from this page.
        /// </summary>
        public event DeletePageBadgeEventDelegate DeletePageBadgeEvent;

        /// <summary>
        /// Event fired when this page is deleted.
        /// </summary>
        public event DeletePageEventDelegate DeletePageEvent;

        /// <summary>
        /// Event fired when this page is undeleted.
        /// </summary>
        public event UndeletePageEventDelegate UndeletePageEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="PageEditorBadgedPage" /> class.
        /// </summary>
        /// <param name="pageLevelSettingsContainer">The page level settings container.</param>
        /// <param name="printSettingsFactory">The print settings factory.</param>
        /// <param name="pageSource">The source for this PageEditorBadgedPage.</param>
        public PageEditorBadgedPage(PageEditorSharedDataLib.IPageLevelSettingsContainer pageLevelSettingsContainer, PageEditorSharedDataLib.IPrintSettingsFactory printSettingsFactory, PageEditorPage pageSource)
        {
            // All three dependencies are required. If any is null, construction fails instead of
            // leaving the page half set up.
            if ((pageLevelSettingsContainer != null) && (pageSource != null) && (printSettingsFactory != null))
            {
                this.pageLevelSettingsContainer = pageLevelSettingsContainer;
                this.printSettingsFactory = printSettingsFactory;
                this.pageEditorPage = pageSource;
                // Only location and zoom changes from the wrapped page are forwarded to this
                // object's listeners.
                this.pageEditorPage.PropertyChanged += new PropertyChangedEventHandler(this.PageEditorPagePropertyChangedHandler);
                this.badges = new ObservableCollection<PageEditorSharedDataLib.IPrintSettingBadge>();
                this.pageEditorDocumentPartTypes = new ObservableCollection<PageEditorDocumentPartType>();
            }
            else
            {
                throw new Exception(GuiConstants.ExceptionIncompletePageContructorData);
            }
        }

        /// <summary>
        /// PageEditorPage property changed handler.
        /// If the location or zoom of the PageEditorPage changed, send notification of that change.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments.</param>
        private void PageEditorPagePropertyChangedHandler(Object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GuiConstants.LocationPropertyName ||
                e.PropertyName == GuiConstants.ZoomPropertyName)
            {
                this.RaisePropertyChangedEvent(e.PropertyName);
            }
        }

        /// <summary>
        /// Return the orientaiton of the page in landscape.
        /// </summary>
        /// <value>true if the page is in landscape format.</value>
        public Nullable<bool> IsLandscape
        {
            get
            {
                return this.pageEditorPage.IsLandscape;
            }
        }

        /// <summary>
        /// Return the page size
        /// </summary>
        /// <value>size in pixels.</value>
        public Nullable<Size> PageSize
        {
            get
            {
                return this.pageEditorPage.PageSize;
            }
        }

        /// <summary>
        /// Gets the get XPS reader delegate.
        /// The delegate responsible for providing an XPS reader for this page.
        /// </summary>
        /// <value>The get XPS reader delegate.</value>
        public WELTAREL.XpsDocument.GetXpsPackageReaderDelegate GetXpsReaderDelegate
        {
            get
            {
                return this.pageEditorPage.GetXpsReaderDelegate;
            }
        }

        /// <summary>
        /// Gets the URI of the fixed page.
        /// </summary>
        /// <value>The URI of the fixed page.</value>
        public System.Uri Uri
        {
            get
            {
                return this.pageEditorPage.Uri;
            }
        }

        // Set the PageLevelSettings for this page as Deleted.
        // This settings data form the final printticket.
        private void SetPageLevelSettingsAsDeleted()
        {
            PageEditorSharedDataLib.IPageLevelSettings settings = this.pageLevelSettingsContainer.GetPageLevelSettings(this.Uri);

            if (settings != null)
            {
                settings.Deleted = true;
            }
        }

        // Set the PageLevelSettings for this page as NOT Deleted.
        // This settings data form the final printticket.
        private void UnsetPageLevelSettingsAsDeleted()
        {
            PageEditorSharedDataLib.IPageLevelSettings settings = this.pageLevelSettingsContainer.GetPageLevelSettings(this.Uri);

            if (settings != null)
            {
                settings.Deleted = false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="PageEditorBadgedPage" />
        /// is deleted.
        /// If true, the page will not appear in print previews
        /// or in the output from Ok or Print.
        /// </summary>
        /// <value><c>true</c> if deleted; otherwise, <c>false</c>.</value>
        public Boolean Deleted
        {
            get
            {
                return this.pageEditorPage.Deleted;
            }

            set
            {
                Boolean oldValue = this.pageEditorPage.Deleted;
                this.pageEditorPage.Deleted = value;

                // Flagging the settings and raising the event happen only on an actual transition.
                // They also happen only when the matching event has subscribers; without any, only
                // the wrapped page's flag changes.
                if (!oldValue && (value != false))
                {
                    if (this.DeletePageEvent != null)
                    {
                        this.SetPageLevelSettingsAsDeleted();

                        DeletePageEventArgs deletePageEventArgs = new DeletePageEventArgs();
                        deletePageEventArgs.DeletedPage = this;

                        this.DeletePageEvent(deletePageEventArgs);
                    }
                }
                else if (oldValue && !value)
                {
                    if (this.UndeletePageEvent != null)
                    {
                        this.UnsetPageLevelSettingsAsDeleted();

                        UndeletePageEventArgs undeletePageEventArgs = new UndeletePageEventArgs();
                        undeletePageEventArgs.UndeletedPage = this;

                        this.UndeletePageEvent(undeletePageEventArgs);
                    }
                }
            }
        }

        #region IPageEditorBadgeContainer Members
        /// <summary>
        /// Gets the badges associated with this page.
        /// </summary>
        /// <value>The badges.</value>
        public ObservableCollection<PageEditorSharedDataLib.IPrintSettingBadge> Badges
        {
            get { return this.badges; }
        }

        /// <summary>
        /// Create a IPrintSettingBadge from a IPrintSettingTool.
        /// </summary>
        /// <param name="printSettingGroupId">
        /// Id of the IPrintSettingTool to check.
        /// </param>
        /// <returns>IPrintSettingBadge or null.</returns>
        public PageEditorSharedDataLib.IPrintSettingBadge GetBadge(
            String printSettingGroupId)
        {
            // This returns the first badge with the group id, or null. AddBadge keeps at most one
            // badge per group.
            foreach (PageEditorSharedDataLib.IPrintSettingBadge badge in this.badges)
            {
                if (badge.Id.GroupId == printSettingGroupId)
                {
                    return badge;
                }
            }

            return null;
        }

        /// <summary>
        /// Add a print setting badge.
        /// NOTE: Won't send event if AddPageBadgeEvent is null.
        /// </summary>
        /// <param name="badge">The badge to add.</param>
        public void AddBadge(PageEditorSharedDataLib.IPrintSettingBadge badge)
        {
            PageEditorSharedDataLib.IPrintSettingBadge currentBadge = this.GetBadge(badge.Id.GroupId);

            if (currentBadge == null)
            {
                this.badges.Add(badge);
            }
            else
            {
                // A replacement takes the old badge's position. Inserting before removing keeps
                // the index valid.
                this.badges.Insert(this.badges.IndexOf(currentBadge), badge);
                this.badges.Remove(currentBadge);
            }

            if (this.AddPageBadgeEvent != null)
            {
                AddPageBadgeEventArgs addPageBadgeEventArgs = new AddPageBadgeEventArgs();
                addPageBadgeEventArgs.AddedBadge = badge;
                addPageBadgeEventArgs.OwnerPage = this;

                this.AddPageBadgeEvent(addPageBadgeEventArgs);
            }
        }

        /// <summary>
        /// Runs the remove delegate of the badge given and clears the
        /// corresponding tool's tooltip.
        /// NOTE: Won't send event if DeletePageBadgeEvent is null.
        /// </summary>
        /// <param name="badge">Badge to remove.</param>
        public void RemoveBadge(PageEditorSharedDataLib.IPrintSettingBadge badge)
        {
            if (this.badges.Contains(badge))
            {
                // The ticket returned is a new wrapper, so the edit takes effect only once
                // SetPrintTicket writes it back.
                PageEditorSharedDataLib.IKmPrintTicket printTicket = this.GetPrintTicket();

                badge.Remove(PrintSettingLibrary.PrintTicketLevel.Page, printTicket, this.Uri);

                this.SetPrintTicket(printTicket);
                this.badges.Remove(badge);

                if (this.DeletePageBadgeEvent != null)
                {
                    DeletePageBadgeEventArgs deletePageBadgeEventArgs = new DeletePageBadgeEventArgs();
                    deletePageBadgeEventArgs.DeletedBadge = badge;
                    deletePageBadgeEventArgs.OwnerPage = this;

                    this.DeletePageBadgeEvent(deletePageBadgeEventArgs);
                }
            }
            else
            {
                // Removing a badge that is not on this page throws.
                throw new Exception(GuiConstants.AppWarning);
            }
        }
        #endregion

        #region IPrintTicketHolder Members

        /// <summary>
        /// Gets the copy of the print ticket.
        /// </summary>
        /// <returns>Copy of the print ticket.</returns>
        public PageEditorSharedDataLib.IKmPrintTicket GetPrintTicket()
        {
            PageEditorAdapters.KmPrintTicket printTicket = new PageEditorAdapters.KmPrintTicket(this.pageEditorPage.GetPrintTicket(), this.pageLevelSettingsContainer);

            return printTicket;
        }

        /// <summary>
        /// Sets this print ticket.
        /// </summary>
        /// <param name="pt">The PrintTicket to set.</param>
        public void SetPrintTicket(PageEditorSharedDataLib.IKmPrintTicket pt)
        {
            this.pageEditorPage.SetPrintTicket(pt.PrintTicket);
        }
        #endregion

        #region IPageEditorDocumentPartTypesContainer Members
        /// <summary>
        /// Types of a page editor document part.
        /// </summary>
        /// <value>page editor document part type list</value>
        public ObservableCollection<PageEditorDocumentPartType> Types
        {
            get
            {
                return this.pageEditorDocumentPartTypes;
            }
        }

        /// <summary>
        /// Answers whether one of the document part types is the
        /// same as the type argument.
        /// </summary>
        /// <param name="type">Type to check.</param>
        /// <returns>True if one of the document part types is the same type.</returns>
        public Boolean IsType(PageEditorDocumentPartType type)
        {
            if (this.pageEditorDocumentPartTypes.Contains(type))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Removing document part types is not supported for a page.
        /// </summary>
        /// <param name="type">Type of instance to remove.</param>
        public void Remove(PageEditorDocumentPartType type)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IPrintSettingToolReceiver Members
        /// <summary>
        /// Apply the print setting tool to this page only.
        /// Fires the AddPageBadgeEvent.
        /// </summary>
        /// <param name="tool">
        /// Tool to apply and tooltip to update from.
        /// </param>
        public void AddPrintSettingTool(PageEditorSharedDataLib.IPrintSettingTool tool)
        {
            // A page that cannot receive the tool is skipped without notice.
            if (this.CanReceiveTool())
            {
                PageEditorSharedDataLib.IKmPrintTicket guiPrintTicket = this.GetPrintTicket();
                PageEditorSharedDataLib.IPrintSettingBadge badge = this.GetBadge(tool.Id.GroupId);

                if (badge != null)
                {
                    // The existing setting of the same group is removed from the ticket before the
                    // new one is applied, so settings do not stack.
                    badge.Remove(PrintSettingLibrary.PrintTicketLevel.Page, guiPrintTicket, this.Uri);
                }

                tool.Apply(PrintSettingLibrary.PrintTicketLevel.Page, guiPrintTicket, this.Uri);
                this.SetPrintTicket(guiPrintTicket);

                PageEditorSharedDataLib.IPrintSettingBadge newBadge = this.printSettingsFactory.GetPrintSettingBadge(tool);

                this.AddBadge(newBadge);
            }
        }

        /// <summary>
        /// Indicates whether the page can receive a new setting.
        /// </summary>
        /// <returns>Yes/No</returns>
        public bool CanReceiveTool()
        {
            // Types starts empty, so a page receives no tools until Normal has been added and the
            // page is not deleted.
            if (this.pageEditorPage.Deleted == false && this.pageEditorDocumentPartTypes.Contains(PageEditorDocumentPartType.Normal))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// PropertyChanged event.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires a PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property which changed.</param>
        private void RaisePropertyChangedEvent(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
