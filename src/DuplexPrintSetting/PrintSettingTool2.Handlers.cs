using System;

using PageEditorSharedDataLib;
using PrintSettingLibrary;

namespace DuplexPrintSetting
{
    /// <summary>
    /// The handlers the duplex tool starts with: each one runs the delegate given to the
    /// constructor and keeps the page's own duplex setting (its page level settings) in step.
    /// </summary>
    internal partial class PrintSettingTool2
    {
        /// <summary>
        /// Applies the setting and records the tool's duplex option as the page's own setting.
        /// </summary>
        private void Apply_OFF(PrintTicketLevel ptLevel, IKmPrintTicket pt, Uri pageUri)
        {
            _PriviteApply(ptLevel, pt, pageUri);
            if (ptLevel == PrintTicketLevel.Page)
            {
                pt.PageLevelSettingsContainer.AddPageLevelSettingsOnPageUri(pageUri);
                PerPageSettings perPageSettings = pt.PageLevelSettingsContainer.GetPageLevelSettings(pageUri).PerPageSettings;
                perPageSettings.HasDuplexSetting = true;
                perPageSettings.DuplexType = _duplexType;
            }
        }

        /// <summary>
        /// At page level the setting counts as applied only while the page records the tool's
        /// duplex option.
        /// </summary>
        private bool Is_Applied_OFF(PrintTicketLevel ptLevel, IKmPrintTicket pt, Uri pageUri)
        {
            if (ptLevel == PrintTicketLevel.Page)
            {
                IPageLevelSettings settings = pt.PageLevelSettingsContainer.GetPageLevelSettings(pageUri);
                if (settings == null || !settings.PerPageSettings.HasDuplexSetting || settings.PerPageSettings.DuplexType != _duplexType)
                {
                    return false;
                }
            }
            return _PriviteIsApplied(ptLevel, pt, pageUri);
        }

        /// <summary>
        /// Removes the setting and the page's own duplex setting.
        /// </summary>
        private void Remove_OFF(PrintTicketLevel ptLevel, IKmPrintTicket pt, Uri pageUri)
        {
            _PriviteRemove(ptLevel, pt, pageUri);
            if (ptLevel == PrintTicketLevel.Page)
            {
                IPageLevelSettings settings = pt.PageLevelSettingsContainer.GetPageLevelSettings(pageUri);
                if (settings != null)
                {
                    settings.PerPageSettings.HasDuplexSetting = false;
                }
            }
        }
    }
}
