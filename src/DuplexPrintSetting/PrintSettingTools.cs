using System;

using PageEditorSharedDataLib;
using PrintSettingLibrary;
using PrintTicketLib;
using System.Resources;
using PrintTicketLib.TalbeDex.Schema;

namespace DuplexPrintSetting
{
    /// <summary>
    /// This class represents Duplex button
    /// </summary>
    internal partial class PrintSettingTool2 : IPrintSettingTool, IPrintSettingBadge
    {
        /// <summary>
        /// Stores the function used to set page level settings for this print setting 
        /// </summary>
        private IPrintSettingToolApplyDelegate _PriviteApply;
        /// <summary>
        /// Stores the function that indicates whether this particular tool's
        /// action has already been applied to the print ticket
        /// </summary>
        private IPrintSettingToolIsAppliedDelegate _PriviteIsApplied;
        /// <summary>
        /// Stores the function used to remove page level settings for this print setting 
        /// </summary>
        private IPrintSettingToolRemoveDelegate _PriviteRemove;

        /// <summary>
        /// Stores the function used to set page level settings for this print setting 
        /// </summary>
        private IPrintSettingToolApplyDelegate _Apply;
        /// <summary>
        /// Stores the function that indicates whether this particular tool's
        /// action has already been applied to the print ticket
        /// </summary>
        private IPrintSettingToolIsAppliedDelegate _IsApplied;
        /// <summary>
        /// Stores the function used to remove page level settings for this print setting 
        /// </summary>
        private IPrintSettingToolRemoveDelegate _Remove;

        /// <summary>
        /// Identifies the level in the Print Ticket where this print setting is added 
        /// </summary>
        private PrintTicketLevel _PtLevel = PrintTicketLevel.Page;

        /// <summary>
        /// stores the id assosiated with this printsetting
        /// </summary>
        private PrintSettingId _id;

        /// <summary>
        /// stores the Duplex option
        /// </summary>
        private PageDuplexSchema.EDuplexOption _duplexType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Print Setting Identifier</param>
        /// <param name="ptLevel">Print Setting Level</param>
        /// <param name="duplexType">Type of Duplex Option</param>
        /// <param name="duplexTypeApply">function used to set page level settings</param>
        /// <param name="duplexTypeIsApplied">function that indicates whether this particular tool's action has already been applied</param>
        /// <param name="duplexTypeRemove">function used to remove page level settings</param>
        public PrintSettingTool2(PrintSettingId id, PrintTicketLevel ptLevel, PageDuplexSchema.EDuplexOption duplexType,
            IPrintSettingToolApplyDelegate duplexTypeApply, IPrintSettingToolIsAppliedDelegate duplexTypeIsApplied, IPrintSettingToolRemoveDelegate duplexTypeRemove)
        {
            // The delegates passed in are kept privately, and the public ones start as the _OFF
            // handlers; callers must assign Apply, IsApplied and Remove to change that behaviour.
            this._id = id;
            _PtLevel = ptLevel;
            _duplexType = duplexType;
            _PriviteApply = duplexTypeApply;
            _PriviteIsApplied = duplexTypeIsApplied;
            _PriviteRemove = duplexTypeRemove;

            _Apply = new IPrintSettingToolApplyDelegate(Apply_OFF);
            _IsApplied = new IPrintSettingToolIsAppliedDelegate(Is_Applied_OFF);
            _Remove = new IPrintSettingToolRemoveDelegate(Remove_OFF);
        }

        /// <summary>
        /// Gets/Sets the function that adds a print setting to the print ticket
        /// and page properties
        /// </summary>
        /// <remarks>It must set the private property associated with this setting as well</remarks>
        public IPrintSettingToolApplyDelegate Apply
        {
            get { return _Apply; }
            set { _Apply = value; }
        }

        /// <summary>
        /// Gets/Sets the function that gets whether the print setting has already been added
        /// to the print ticket
        /// </summary>
        /// <remarks>It should rely on the value of the private property associated with this setting</remarks>
        public IPrintSettingToolIsAppliedDelegate IsApplied
        {
            get { return _IsApplied; }
            set { _IsApplied = value; }
        }

        /// <summary>
        /// Gets/Sets the function that removes a print setting from the print ticket and page properties
        /// </summary>
        /// <remarks>It must set the private property associated with this setting as well</remarks>
        public IPrintSettingToolRemoveDelegate Remove
        {
            get { return _Remove; }
            set { _Remove = value; }
        }

        /// <summary>
        /// Gets the Print Ticket level at which this print setting should be applied
        /// </summary>
        public PrintTicketLevel PtLevel
        {
            get { return _PtLevel; }
            set { _PtLevel = value; }
        }

        /// <summary>
        /// get the print setting id of Duplex
        /// </summary>
        public PrintSettingId Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }

    /// <summary>
    /// Duplex tool preset to the one-sided option.
    /// </summary>
    internal class DuplexPrintSettingTool2 : PrintSettingTool2
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Print Setting Identifier</param>
        /// <param name="ptLevel">Print Setting Level</param>
        /// <param name="duplexTypeApply">function used to set page level settings</param>
        /// <param name="duplexTypeIsApplied">function that indicates whether this particular tool's action has already been applied</param>
        /// <param name="duplexTypeRemove">function used to remove page level settings</param>
        public DuplexPrintSettingTool2(PrintSettingId id, PrintTicketLevel ptLevel,
            IPrintSettingToolApplyDelegate duplexTypeApply, IPrintSettingToolIsAppliedDelegate duplexTypeIsApplied, IPrintSettingToolRemoveDelegate duplexTypeRemove)
            : base(id, ptLevel, PageDuplexSchema.EDuplexOption.Simplex, duplexTypeApply, duplexTypeIsApplied, duplexTypeRemove)
        {
        }
    }
}
