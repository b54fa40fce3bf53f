/*
 * Turns a chapter flag in a page's page-level print ticket settings into a print setting tool and
 * badge, and ties a second setting, reached through the pffs delegates, to it. Applying a chapter
 * enables the flag. If pffs is not yet applied on that page, it also applies pffs and records the
 * page URI in a set. Removing the chapter clears the flag and removes pffs only from pages
 * recorded in that set, so pffs that a page already had stays. The Apply, IsApplied and Remove
 * properties start out pointing at the private chapter methods, but callers can replace them.
 */
using System;
using System.Collections.Generic;
using PageEditorSharedDataLib;
using PrintSettingLibrary;
using PrintTicketLib.TalbeDex;
using PrintTicketLib.TalbeDex.Schema;
using PrintTicketLib.ElteVikSchema;

namespace PageEditorPrintSettingLib.PageLevelPrintSettingHandlers
{
    public class ChapterPrintSettingHandler : IPrintSettingTool, IPrintSettingBadge
    {
        public IPrintSettingToolApplyDelegate Apply
        {
            get
            {
                return _apply;
            }
            set
            {
                _apply = value;
            }
        }

        public IPrintSettingToolIsAppliedDelegate IsApplied
        {
            get
            {
                return _isApplied;
            }
            set
            {
                _isApplied = value;
            }
        }

        public IPrintSettingToolRemoveDelegate Remove
        {
            get
            {
                return _remove;
            }
            set
            {
                _remove = value;
            }
        }

        public PrintTicketLevel PtLevel
        {
            get
            {
                return _ptLevel;
            }
            set
            {
                _ptLevel = value;
            }
        }

        public PrintSettingId Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public ChapterPrintSettingHandler(PrintSettingId id, PrintTicketLevel ptLevel, IPrintSettingToolApplyDelegate pffsApply, IPrintSettingToolIsAppliedDelegate pffsIsApplied, IPrintSettingToolRemoveDelegate pffsRemove)
        {
            _id = id;
            _ptLevel = ptLevel;
            _pffsApply = pffsApply;
            _pffsIsApplied = pffsIsApplied;
            _pffsRemove = pffsRemove;
            // The exposed delegates point at the chapter logic, not straight at the pffs
            // delegates; pffs is called only from inside these methods.
            _apply = new IPrintSettingToolApplyDelegate(ApplyChapter);
            _isApplied = new IPrintSettingToolIsAppliedDelegate(IsChapterApplied);
            _remove = new IPrintSettingToolRemoveDelegate(RemoveChapter);
        }

        private void ApplyChapter(PrintTicketLevel ptLevel, IKmPrintTicket pt, Uri pageUri)
        {
            // Only page-level requests act; any other level leaves the ticket untouched.
            if (ptLevel == PrintTicketLevel.Page)
            {
                IPageLevelSettings pageLevelSettings = pt.PageLevelSettingsContainer.GetPageLevelSettings(pageUri);
                // Page-level settings may not exist yet for this URI, so they are created before
                // the flag is set.
                if (pageLevelSettings != null)
                {
                    pageLevelSettings.Chapter.IsEnabled = true;
                }
                else
                {
                    pt.PageLevelSettingsContainer.AddPageLevelSettingsOnPageUri(pageUri);
                    pageLevelSettings = pt.PageLevelSettingsContainer.GetPageLevelSettings(pageUri);
                    pageLevelSettings.Chapter.IsEnabled = true;
                }
                // If pffs was already on, the page is not recorded, so a later RemoveChapter
                // leaves pffs in place there.
                if (_pffsIsApplied(ptLevel, pt, pageUri))
                {
                    _pffsAppliedByChapter = false;
                    _pagesWithPffsAppliedByChapter.Remove(pageUri);
                    return;
                }
                _pffsAppliedByChapter = true;
                // Recording the URI lets RemoveChapter later remove pffs from this page.
                _pagesWithPffsAppliedByChapter.Add(pageUri);
                _pffsApply(ptLevel, pt, pageUri);
            }
        }

        private bool IsChapterApplied(PrintTicketLevel ptLevel, IKmPrintTicket pt, Uri pageUri)
        {
            // A chapter counts as applied when the flag is set, or when pffs is already applied.
            // In the second case the flag is also written into the ticket, so this check can
            // change pt.
            bool result = false;
            IPageLevelSettings pageLevelSettings = pt.PageLevelSettingsContainer.GetPageLevelSettings(pageUri);
            if (pageLevelSettings != null && pageLevelSettings.Chapter.IsEnabled)
            {
                result = true;
            }
            else if (_pffsIsApplied(ptLevel, pt, pageUri))
            {
                // Creates page-level settings for the URI before enabling the flag, the same way
                // ApplyChapter does.
                pt.PageLevelSettingsContainer.AddPageLevelSettingsOnPageUri(pageUri);
                pageLevelSettings = pt.PageLevelSettingsContainer.GetPageLevelSettings(pageUri);
                pageLevelSettings.Chapter.IsEnabled = true;
                result = true;
            }
            return result;
        }

        private void RemoveChapter(PrintTicketLevel ptLevel, IKmPrintTicket pt, Uri pageUri)
        {
            // Unlike ApplyChapter, this method has no level check. A missing page-level entry just
            // means there is no flag to clear.
            IPageLevelSettings pageLevelSettings = pt.PageLevelSettingsContainer.GetPageLevelSettings(pageUri);
            if (pageLevelSettings != null)
            {
                pageLevelSettings.Chapter.IsEnabled = false;
            }
            // Pages are tracked individually, so pffs is removed only on a page where
            // ApplyChapter added it.
            if (_pagesWithPffsAppliedByChapter.Remove(pageUri))
            {
                _pffsRemove(ptLevel, pt, pageUri);
            }
        }

        private IPrintSettingToolApplyDelegate _pffsApply;

        private IPrintSettingToolIsAppliedDelegate _pffsIsApplied;

        private IPrintSettingToolRemoveDelegate _pffsRemove;

        private IPrintSettingToolApplyDelegate _apply;

        private IPrintSettingToolIsAppliedDelegate _isApplied;

        private IPrintSettingToolRemoveDelegate _remove;

        private PrintTicketLevel _ptLevel;

        private PrintSettingId _id;

        private bool _pffsAppliedByChapter = true;

        /// <summary>
        /// Holds the page URIs where ApplyChapter turned pffs on. HashSet.Remove returns false for
        /// any other URI, so those pages keep pffs.
        /// </summary>
        private readonly HashSet<Uri> _pagesWithPffsAppliedByChapter = new HashSet<Uri>();
    }
}
