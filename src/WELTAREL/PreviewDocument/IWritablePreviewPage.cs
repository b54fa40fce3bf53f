/*
 * Writable page that adds editable settings and a read-only view.
 */
using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PreviewDocument
{
	public interface IWritablePreviewPage : IPreviewPage
	{
        IPreviewPage GetReadOnly();
        IWritableSettings WritableSettings { set; get; }

    }
}
