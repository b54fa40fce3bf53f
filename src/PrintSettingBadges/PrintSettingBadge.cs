/*
 * Pairs a print setting identifier with a print ticket level and a removal delegate. The
 * constructor throws a general Exception when the delegate or the identifier is null. The property
 * setters accept any value afterwards, null included.
 */
using PageEditorSharedDataLib;
using PrintSettingLibrary;
using System;

namespace PrintSettingBadges
{
    /// <summary>
    /// PrintSettingBadge
    /// </summary>
    class PrintSettingBadge : IPrintSettingBadge
    {
        private PrintSettingId _id;
        private PrintTicketLevel _printTicketLevel;
        private IPrintSettingToolRemoveDelegate _remove;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="remove"></param>
        /// <param name="printSettingId"></param>
        /// <param name="ptlevel"></param>
        public PrintSettingBadge(IPrintSettingToolRemoveDelegate remove, PrintSettingId printSettingId, PrintTicketLevel ptlevel)
        {
            // Both checks must pass before any field is assigned; ptlevel is not checked.
            if ((null != remove) && (printSettingId != null))
            {
                _id = printSettingId;
                _printTicketLevel = ptlevel;
                _remove = remove;
            }
            else
                throw new Exception("Invalid Argument");
        }

        public IPrintSettingToolRemoveDelegate Remove
        {
            get { return _remove; }
            set { _remove = value; }
        }

        /// <summary>
        /// Print Ticket Level
        /// </summary>
        public PrintTicketLevel PtLevel
        {
            get { return _printTicketLevel; }
            set { _printTicketLevel = value; }
        }

        /// <summary>
        /// Feature Identifier
        /// </summary>
        public PrintSettingId Id
        {
            get { return _id; }
            set { _id = value; }
        }

    }

}
