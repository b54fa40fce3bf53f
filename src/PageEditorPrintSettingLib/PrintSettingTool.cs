/*
 * Holds a print setting's id, its print ticket level, and the three delegates that apply, test and
 * remove it, and exposes them through the tool and badge interfaces. It does no print ticket work
 * itself; callers invoke the delegates. Every property has a setter, so any delegate, the id or
 * the level can be swapped after construction.
 */
using PageEditorSharedDataLib;
using PrintSettingLibrary;

namespace PageEditorPrintSettingLib
{
    public class PrintSettingTool : IPrintSettingTool, IPrintSettingBadge
    {
        /// <summary>
        /// Stores the arguments as given, with no null checks; a null delegate stays null until it
        /// is set.
        /// </summary>
        public PrintSettingTool(PrintSettingId id, PrintTicketLevel ptLevel, IPrintSettingToolApplyDelegate apply, IPrintSettingToolIsAppliedDelegate isApplied, IPrintSettingToolRemoveDelegate remove)
        {
            _apply = apply;
            _remove = remove;
            _isApplied = isApplied;
            _id = id;
            _ptLevel = ptLevel;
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

        private IPrintSettingToolRemoveDelegate _remove;

        private IPrintSettingToolApplyDelegate _apply;

        private IPrintSettingToolIsAppliedDelegate _isApplied;

        private PrintSettingId _id;

        private PrintTicketLevel _ptLevel;
    }
}
