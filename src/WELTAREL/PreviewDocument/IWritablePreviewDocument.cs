using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PreviewDocument
{
    /// <summary>
    /// Represents a print job. the job has a collection of pages and also job level settings.
    /// </summary>
	public interface IWritablePreviewDocument : IPreviewDocument
	{
        /// <summary>
        /// A null sheet is not accepted; the model reads its sides straight away.
        /// </summary>
        void AddSheet(IWritablePreviewDocumentSheet sheet);

        void RemoveAllSheets();

        void NotifyDocumentEnd();

        /// <summary>
        /// Returns the same object through the read-only interface, not a copy.
        /// </summary>
        IPreviewDocument GetReadOnly();

        IWritableSettings WritableSettings { set; get; }
    }

}
