/*
 * Carries one print setting's identifier and print ticket level, together with three delegates
 * supplied by the caller, and exposes them through the applied-setting and badge interfaces. The
 * class holds no logic: the constructor stores its arguments as given, and every property can be
 * reassigned later. The delegates are only stored here; calling them is left to the code that uses
 * these interfaces.
 */
using PrintSettingLibrary;
using PageEditorSharedDataLib;

namespace PrintSettingBadges
{
    internal class PrintSettingBadge2 : IPrintSettingAppliedSetting, IPrintSettingBadge
    {
        private PrintSettingId m_Id;
        private PrintTicketLevel m_PtLevel;
        private IPrintSettingToolIsAppliedDelegate m_IsApplied;
        private IPrintSettingToolRemoveDelegate m_Remove;
        private IPrintSettingAppliedSettingIsEnabledDelegate m_IsEnabled;

        /// <summary>
        /// Arguments are stored without null checks, so a null delegate stays null until a setter
        /// replaces it.
        /// </summary>
        public PrintSettingBadge2(PrintSettingId id, PrintTicketLevel ptlevel,
            IPrintSettingToolIsAppliedDelegate isApplied, IPrintSettingToolRemoveDelegate remove,
            IPrintSettingAppliedSettingIsEnabledDelegate isEnabled)
        {
            m_Id = id;
            m_PtLevel = ptlevel;
            m_IsApplied = isApplied;
            m_Remove = remove;
            m_IsEnabled = isEnabled;
        }

        public IPrintSettingAppliedSettingIsEnabledDelegate IsEnabled
        {
            get { return m_IsEnabled; }
            set { m_IsEnabled = value; }
        }

        public IPrintSettingToolIsAppliedDelegate IsApplied
        {
            get { return m_IsApplied; }
            set { m_IsApplied = value; }
        }

        public IPrintSettingToolRemoveDelegate Remove
        {
            get { return m_Remove; }
            set { m_Remove = value; }
        }

        public PrintTicketLevel PtLevel
        {
            get { return m_PtLevel; }
            set { m_PtLevel = value; }
        }

        public PrintSettingId Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
    }
}
