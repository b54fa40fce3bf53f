namespace WELTAREL.XpsDocument
{
    /// <summary>
    /// What changed in the package, as XpsPackageChangedEventArgs.ChangeType reports it.
    /// </summary>
    public enum EXpsPackageChangeType
    {
        NewFileStream,
        NewFixedDocumentSequence,
        NewFixedDocument,
        NewFixedPage,
        /// <summary>
        /// Raised for a delete and for an undelete of a page.
        /// </summary>
        DeletedFixedPage,
        MovedFixedPage,
        UpdatedPrintTicket,
        FixedPageCountChanged,
        FixedPageUpdated
    }
}
