namespace PageEditorLib
{
    using System;
    
    using WELTAREL.PrintPreview;

    /// <summary>
    /// This class is to pass the parameter to StatusChanged event
    /// The details of page editor status are defined in PageEditorStatus.cs
    /// </summary>
    public class StatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the StatusChangedEventArgs class.
        /// </summary>
        public StatusChangedEventArgs()
        {
        }

        /// <summary>
        /// Gets or sets previous status of PageEditorStatus.
        /// </summary>
        public PageEditorStatus PreviousStatus { get; set; }

        /// <summary>
        /// Gets or sets new status of PageEditorStatus.
        /// </summary>
        public PageEditorStatus NewStatus { get; set; }
    }
}
