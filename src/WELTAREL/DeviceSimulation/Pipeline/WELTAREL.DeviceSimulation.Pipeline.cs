/*
 * Pipeline contracts. Providers hand out settings and sheets, and consumers receive them. A
 * manager starts and shuts down the pipeline and reports its status, shutdown and sheet events. A
 * control lets a requester ask for shutdown with a reason, and a warnings collection adds warnings
 * and checks for existing ones.
 */
using System;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.XpsDocument;

namespace WELTAREL.DeviceSimulation.Pipeline
{
	public enum DevicePipelineEvent
	{
		FIRSTSHEETFINISHED,
		ENDOFDOCUMENT
	}
	public interface IDeviceDocumentConsumer
	{
		void SendDocumentSettings(IWritableSettings settings);

		void SendDocumentSheet(IWritablePreviewDocumentSheet sheet);
	}
	public interface IDeviceDocumentProvider
	{
		IWritableSettings GetDocumentSettings();

		IWritablePreviewDocumentSheet GetDocumentSheet();
	}
	public interface IPrinterDevicePipelineManager
	{
		void StartPipeline();

		void ShutdownPipeline();

		PipelineStatusEnum PipelineStatus
		{
			get;
		}

		event EventHandler<PipelineShutdownEventArgs> Shutdown;

		event EventHandler<DevicePipelineEventArgs> DocumentSheetEvent;
	}
	public interface IPrinterDevicePipelineManagerControl
	{
		event EventHandler<PipelineShutdownEventArgs> Shutdown;

		void RequestShutdown(object requestOwner, PipelineShutdownReason reason);
	}
	public interface IPrinterDevicePipelineWarnings
	{
		System.Collections.Generic.IList<IDeviceWarning> DeviceWarningsCollection
		{
			get;
		}

		event EventHandler<DeviceWarningAddedEventArgs> WarningAdded;

		bool Add(IDeviceWarning warning);

		/// <summary>
		/// The fold processors call this before Add so that an equal warning is not added twice.
		/// </summary>
		bool DoesWarningExist(IDeviceWarning warning);
	}
	/// <summary>
	/// Extends IDisposable, so whoever holds a provider is expected to dispose it when done.
	/// </summary>
	public interface IXpsFixedPageProvider : IDisposable
	{
		IXpsPackageReader GetXpsPackageReader();

		IXpsFixedPageModel GetFixedPage();
	}
	public enum PipelineShutdownReason
	{
		JOB_FINISHED,
		JOB_CANCELLED,
		UNSPECIFIED
	}
	public delegate PipelineStatusEnum PipelineStatusDelegate();
	public enum PipelineStatusEnum
	{
		ONGOING,
		FINISHED,
		CANCELLED
	}
}
