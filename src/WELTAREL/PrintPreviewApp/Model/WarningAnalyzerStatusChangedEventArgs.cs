/*
 * Event data carrying a warning analyzer's new status, set once in the constructor and read-only
 * to handlers.
 */
#region using

using System;

using WELTAREL.PrintPreviewApp.Warnings;

#endregion using

namespace WELTAREL.PrintPreviewApp.Model
{
    public class WarningAnalyzerStatusChangedEventArgs : EventArgs
    {
        #region Public Properties

        public EWarningAnalyzerStatus Status
        {
            get;
            private set;
        }

        #endregion Public Properties

        #region Constructors

        public WarningAnalyzerStatusChangedEventArgs(EWarningAnalyzerStatus status)
        {
            Status = status;
        }

        #endregion Constructors
    }
}
