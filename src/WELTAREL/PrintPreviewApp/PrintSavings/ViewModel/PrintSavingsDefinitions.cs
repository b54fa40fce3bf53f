namespace WELTAREL.PrintPreviewApp.PrintSavings.ViewModel
{
    /// <summary>
    /// Defines the state of the print saving data.
    /// </summary>
    public enum PrintSavingStatus
    {
        /// <summary>
        /// NotInitilized is zero, so an unassigned status field reads as not initialised.
        /// </summary>
        NotInitilized = 0,
        Updating = 1,
        Ready = 2
    }

    /// <summary>
    /// Defines when the print saving data is updated.
    /// </summary>
    public enum PrintSavingsUpdateMode
    {
        UpdateOnSpooling = 0,
        UpdateOnReady = 1
    }
}
