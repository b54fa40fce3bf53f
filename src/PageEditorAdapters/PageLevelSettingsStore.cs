/*
 * Keeps page level settings in two separate maps, one keyed by sheet side number and one by page
 * URI, and hands them out through the page level settings container interface. The add methods
 * create entries empty, and entries are never removed. Deleting a page's settings only sets their
 * Deleted flag and undeleting clears it, so the URI still appears in the URI listing. Lookups
 * return null for keys that were never added.
 */
namespace PageEditorAdapters
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using PageEditorLib;
    using PageEditorSharedDataLib;

    class PageLevelSettingsStore : IPageLevelSettingsContainer
    {
        // sheet side number v.s. page level settings
        private Dictionary<int, PageLevelSettings> sheetSideSettings = null;

        // page uri v.s. page level settings
        private Dictionary<Uri, PageLevelSettings> pageUriSettings = null;

        // Constructor
        public PageLevelSettingsStore()
        {
            this.sheetSideSettings = new Dictionary<int, PageLevelSettings>();
            this.pageUriSettings = new Dictionary<Uri, PageLevelSettings>();
        }

        /// <summary>
        /// Copies the keys into a new collection, so callers can change it without touching the
        /// store; the order is the dictionary's enumeration order.
        /// </summary>
        public Collection<int> GetSheetSideNumbersWithPageLevelSettings()
        {
            Collection<int> indices = new Collection<int>();

            foreach (int i in this.sheetSideSettings.Keys)
            {
                indices.Add(i);
            }

            return indices;
        }

        public Collection<Uri> GetPageUrisWithPageLevelSettings()
        {
            Collection<Uri> uris = new Collection<Uri>();

            foreach (Uri uri in this.pageUriSettings.Keys)
            {
                uris.Add(uri);
            }

            return uris;
        }

        /// <summary>
        /// Returns null when nothing was added for the number.
        /// </summary>
        public IPageLevelSettings GetPageLevelSettings(int sheetSideNumber)
        {
            PageLevelSettings settings = null;

            if(!this.sheetSideSettings.TryGetValue(sheetSideNumber, out settings))
            {
                settings = null;
            }

            return settings;
        }

        public IPageLevelSettings GetPageLevelSettings(Uri pageUri)
        {
            PageLevelSettings settings = null;

            if (!this.pageUriSettings.TryGetValue(pageUri, out settings))
            {
                settings = null;
            }

            return settings;
        }

        // Add
        public void AddPageLevelSettingsOnSheetSideNumber(int sheetSideNumber)
        {
            if (!this.sheetSideSettings.ContainsKey(sheetSideNumber))
            {
                this.sheetSideSettings.Add(sheetSideNumber, new PageLevelSettings());
            }
        }

        public void AddPageLevelSettingsOnPageUri(Uri pageUri)
        {
            if (!this.pageUriSettings.ContainsKey(pageUri))
            {
                this.pageUriSettings.Add(pageUri, new PageLevelSettings());
            }
        }

        // Delete
        public void DeletePageLevelSettings(Uri pageUri)
        {
            IPageLevelSettings settings = this.GetPageLevelSettings(pageUri);

            if (settings != null)
            {
                settings.Deleted = true;
            }
        }

        public void UndeletePageLevelSettings(Uri pageUri)
        {
            IPageLevelSettings settings = this.GetPageLevelSettings(pageUri);

            if (settings != null)
            {
                settings.Deleted = false;
            }
        }
    }
}
