/*
 * Declares a document processor contract taking settings or sheets plus a finalize step, and a
 * start/stop contract.
 */
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;

namespace OperatorInfo
{
	internal interface IDocumentProcessor
	{
		void FinalizeDocument();

		void ProcessDocumentPart(IWritableSettings documentSettings);

		void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet);
	}
	internal interface IStartStoppable
	{
		void Start();

		void Stop();
	}
}
