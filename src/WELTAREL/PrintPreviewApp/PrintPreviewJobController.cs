/*
 * Runs the preview of one print job across several threads. A filter pipeline reads the spooled
 * package and raises an event for each fixed page. A thread-pool worker moves those pages from a
 * queue into a device manager that builds the preview document, and the page editor is asked to
 * repaginate once the first sheet has passed the device. Completion, cancellation and errors from
 * the pipeline, the device, an optional data generator and the user all lead into RequestShutdown
 * and NotifyEnd. The end event is raised once, and the object disposes itself only after the
 * generator, pipeline, device and end notification have all reported done.
 */
namespace WELTAREL.PrintPreviewApp
{
	using WELTAREL.PrinterLib;
	using WELTAREL.PrinterLib.Dummy;
	using WELTAREL.PrintPreviewApp.Data;
	using WELTAREL.PrintPreviewApp.Model;
	using WELTAREL.XpsDocument;
	using WELTAREL.XpsFilterPipeline;
	using WELTAREL.PreviewDocument;
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Printing;
	using System.Threading;

	public class PrintPreviewJobController : IDisposable
	{
		/// <summary>
		/// Serializes NotifyEnd, which is reached from the worker thread and from several event
		/// handlers.
		/// </summary>
		private object endNotificationLock = new object();

		private object disposeLock = new object();

		private PrinterInfo printerInfo;

		private IJobRenderSummary jobSummary;

		public event EventHandler<PrintPreviewJobControllerEndEventArgs> PrintPreviewJobControllerEnd;

		private IXpsData xpsData;

		private IXpsDataGenerator xpsDataGenerator;

		private IXpsPackageReader spoolReader;

		/// <summary>
		/// Manual-reset, so it stays set once the generator has completed or been cancelled, or
		/// from Start when there is no generator. RequestShutdown blocks on it.
		/// </summary>
		private ManualResetEvent xpsDataGeneratorDone = new ManualResetEvent(false);

		/// <summary>
		/// Set only when the page editor reports Ready. NotifyEnd waits on it before raising the
		/// end event.
		/// </summary>
		private ManualResetEvent pageEditorIdle = new ManualResetEvent(false);

		private GetXpsPackageReaderDelegate getSpoolReader;

		private GetXpsPackageWriterDelegate getSpoolWriter;

		private PageEditorLib.IPageEditor pageEditor;

		private IXpsFilterPipeline filterPipeline;

		private WELTAREL.DeviceSimulation.PrinterDeviceManager deviceManager;

		private WELTAREL.PreviewDocument.IPreviewDocument previewDocument;

		private WELTAREL.XpsDocument.IXpsData previewXpsData;

		/// <summary>
		/// Carries pages from the pipeline's event thread to the worker, and is accessed under a
		/// lock on the queue itself. A null entry marks that the pipeline has finished or been
		/// cancelled.
		/// </summary>
		private Queue<NewPageEventArgs> newPageQueue = new Queue<NewPageEventArgs>();

		/// <summary>
		/// Starts as ONGOING. SetPipelineStatus only moves it away from ONGOING, so the first
		/// terminal status recorded is the one kept.
		/// </summary>
		private EPipelineStatus pipelineStatus = EPipelineStatus.ONGOING;

		/// <summary>
		/// Auto-reset wake-up for the worker; each Set releases one wait.
		/// </summary>
		private AutoResetEvent newPageSignal = new AutoResetEvent(false);

		private bool isXpsDataGeneratorFinished;

		private bool isFilterPipelineFinished;

		private bool isPageNotificationStarted;

		private bool isDeviceFinished;

		private bool errorMessageDisplayed;

		/// <summary>
		/// Null means the page editor may start as soon as the first sheet is finished.
		/// </summary>
		private Predicate<PrintPreviewJobController> isPageDisplayed;

		private bool isPageEditorStarted;

		private bool isEndNotified;

		private bool disposed;

		public PrintPreviewJobController(PrinterInfo printerInfo, IJobRenderSummary jobSummary, GetXpsPackageReaderDelegate getSpoolReader, GetXpsPackageWriterDelegate getSpoolWriter, PageEditorLib.IPageEditor pageEditorModel, Predicate<PrintPreviewJobController> isPageDisplayed)
		{
			this.printerInfo = printerInfo;
			this.jobSummary = jobSummary;
			this.xpsData = null;
			this.xpsDataGenerator = null;
			this.getSpoolReader = getSpoolReader;
			// The reader is obtained here once. The pipeline and the device manager receive the
			// delegate itself.
			this.spoolReader = getSpoolReader();
			this.getSpoolWriter = getSpoolWriter;
			this.pageEditor = pageEditorModel;
			this.isPageDisplayed = isPageDisplayed;
			this.pipelineStatus = EPipelineStatus.ONGOING;
		}

		public PrintPreviewJobController(PrinterInfo printerInfo, IJobRenderSummary jobSummary, IXpsDataGenerator xpsDataGenerator, Predicate<PrintPreviewJobController> isPageDisplayed)
		{
			// This form keeps the generator but leaves the spool delegates, the reader and the
			// page editor null.
			this.printerInfo = printerInfo;
			this.jobSummary = jobSummary;
			this.xpsData = null;
			this.xpsDataGenerator = xpsDataGenerator;
			this.spoolReader = null;
			this.getSpoolWriter = null;
			this.pageEditor = null;
			this.isPageDisplayed = isPageDisplayed;
			this.pipelineStatus = EPipelineStatus.ONGOING;
		}

		/// <summary>
		/// Starts the preview of the job: the device (PrinterDeviceInfo of the printer and its
		/// device options file, PrinterDeviceManager over the spooled package) and the filter
		/// pipeline that feeds it the job's pages through OnNewPage and ProcessNewPages. Returns
		/// at once with the data the preview is built from, the preview document the device fills,
		/// the page editor and the device information.
		/// </summary>
		public void Start(out IXpsData xpsData, out IPreviewDocument previewDocument, out PageEditorLib.IPageEditor pageEditor, out IPrinterDeviceInfo deviceInfo, WELTAREL.PrintPreviewApp.Warnings.DeviceWarningList deviceWarningList, string deviceOptionsFile)
		{
			this.pageEditor.StatusChanged += this.OnPageEditorStatusChanged;

			deviceInfo = new PrinterDeviceInfo(this.printerInfo, deviceOptionsFile);
			this.deviceManager = new WELTAREL.DeviceSimulation.PrinterDeviceManager(this.getSpoolReader, this.getSpoolWriter, deviceInfo, deviceWarningList);
			this.deviceManager.OnShutdown += this.OnDeviceShutdown;
			this.deviceManager.OnDevicePipelineEvent += this.OnDevicePipelineEvent;
			this.previewDocument = this.deviceManager.PreviewDocument;

			// Without a generator the spooled data is already complete, so shutdown has nothing to
			// wait for.
			if (null != this.xpsDataGenerator)
			{
				this.xpsDataGenerator.CompletedEvent += this.OnXpsDataGeneratorCompleted;
				this.xpsDataGenerator.CancelledEvent += this.OnXpsDataGeneratorCancelled;
			}
			else
			{
				this.isXpsDataGeneratorFinished = true;
				this.xpsDataGeneratorDone.Set();
			}

			// All handlers are attached and the worker is queued before filterPipeline.Start. This
			// way no page event or finish event raised as soon as the pipeline starts is missed.
			this.filterPipeline = new XpsPageFilterPipeline(this.getSpoolReader);
			this.filterPipeline.NewPageEvent += this.OnNewPage;
			this.filterPipeline.FinishedEvent += this.OnFilterPipelineFinished;
			this.filterPipeline.CancelledEvent += this.OnFilterPipelineCancelled;
			ThreadPool.QueueUserWorkItem(this.ProcessNewPages);
			this.previewXpsData = this.filterPipeline.Start();

			xpsData = this.previewXpsData;
			previewDocument = this.previewDocument;
			pageEditor = this.pageEditor;
		}

		private void OnPageEditorStatusChanged(object sender, PageEditorLib.StatusChangedEventArgs e)
		{
			// ページ編集モデルのステータスが<see cref="PageEditorLib.PageEditorStatus.Ready"/>になったら、
			// ページ編集モデルの終了を待っている状態を解除する
			if (this.pageEditor.Status == PageEditorLib.PageEditorStatus.Ready)
			{
				pageEditorIdle.Set();
			}
		}

		private void OnDevicePipelineEvent(object sender, WELTAREL.DeviceSimulation.Pipeline.DevicePipelineEventArgs e)
		{
			this.TryStartPageEditor();
		}

		/// <summary>
		/// <para>ページ編集モデルを起動する</para>
		/// <para>既に起動されている場合はなにもしない</para>
		/// </summary>
		public void TryStartPageEditor()
		{
			// 一度も起動時リクエストが行われていない
			if (!this.isPageEditorStarted)
			{
				// D.E.M.の Pipeline が最初の用紙の流れを終了している
				if (this.deviceManager.FirstSheetFinished)
				{
					// ページ編集モデルの起動を要求可能
					if ((this.isPageDisplayed == null) || this.isPageDisplayed.Invoke(this))
					{
						// The flag is set before Repaginate, so NotifyEnd does not start the
						// editor a second time.
						this.isPageEditorStarted = true;
						this.pageEditor.Repaginate();
					}
				}
			}
		}

		public void UserShutdown()
		{
			this.RequestShutdown(EPipelineStatus.USERCANCELLED);
		}

		private void ErrorShutdown()
		{
			this.RequestShutdown(EPipelineStatus.ERROR);
		}

		/// <summary>
		/// パイプラインの中止を要求する
		/// </summary>
		/// <param name="pipelineStatus">PrintPreview.Data.EPipelineStatus処理終了通知ステータス</param>
		private void RequestShutdown(EPipelineStatus pipelineStatus)
		{
			// 終了ステータスが未割り当ての場合のみ処理を行う
			if (this.pipelineStatus != EPipelineStatus.FINISHED)
			{
				// 終了ステータスが設定されていない場合のみ、指定された終了ステータスに設定する
				SetPipelineStatus(pipelineStatus);
				// XPSフィルターパイプラインに対して中止要求を行う
				if (null != this.filterPipeline)
				{
					this.filterPipeline.Cancel();
				}
				// プリンティングデバイスマネージャーに対して終了要求を行う
				if (null != this.deviceManager)
				{
					this.deviceManager.Shutdown();
				}
				// 出力帳票ファイル生成オブジェクトの終了を待つ
				if (null != this.xpsDataGeneratorDone)
				{
					// The parameter, not the stored status, decides whether the generator is
					// cancelled, so a repeated request still cancels it. A request that arrives
					// once FINISHED is stored does nothing at all.
					if ((pipelineStatus == EPipelineStatus.ERROR)
						|| (pipelineStatus == EPipelineStatus.USERCANCELLED)
					)
					{
						if (null != this.xpsDataGenerator)
						{
							this.xpsDataGenerator.Cancel();
						}
					}
					// Blocks the calling thread until the generator has completed or been
					// cancelled. Without a generator the event was already set in Start, so this
					// returns at once.
					xpsDataGeneratorDone.WaitOne();
				}
				// Without any page, the device manager was never started, so the end is reported
				// and release is attempted here. isEndNotified keeps a later NotifyEnd from
				// raising the event twice.
				if (!this.isPageNotificationStarted)
				{
					// NewPageイベントが一度も発生しなかった場合、この場で終了処理を行う
					this.isDeviceFinished = true;
					this.NotifyEnd(new PrintPreviewJobControllerEndEventArgs(this.pipelineStatus, this.errorMessageDisplayed));
					this.TryReleaseResources();
				}
			}
		}

		private void SetPipelineStatus(EPipelineStatus pipelineStatus)
		{
			// Example: once USERCANCELLED is stored, a later ERROR or FINISHED leaves it
			// unchanged, and jobSummary mirrors only that first change.
			if (this.pipelineStatus == EPipelineStatus.ONGOING)
			{
				this.pipelineStatus = pipelineStatus;
				this.jobSummary.PipelineStatus = this.pipelineStatus;
			}
		}

		private void NotifyEnd(PrintPreviewJobControllerEndEventArgs e)
		{
			lock (this.endNotificationLock)
			{
				// 起動リクエストが未実行
				if (!this.isPageEditorStarted)
				{
					// ページ編集モデルの起動を指示
					this.isPageEditorStarted = true;
					// pageEditorIdle is set only on a Ready status, so the editor is started here
					// if it has not been, before the wait below.
					this.pageEditor.Repaginate();
				}
				// ページ編集モデルの終了を待つ
				if (null != this.pageEditorIdle)
				{
					// Blocks until the editor reports Ready, while still holding
					// endNotificationLock.
					this.pageEditorIdle.WaitOne();
				}
				// ページ編集モデルのイベントのハンドリングを解除
				this.pageEditor.StatusChanged -= this.OnPageEditorStatusChanged;
				// ジョブ終了通知が行われていない
				if (!this.isEndNotified)
				{
					// ジョブ終了通知
					EventHandler<PrintPreviewJobControllerEndEventArgs> handler = this.PrintPreviewJobControllerEnd;
					if (null != handler)
					{
						handler(this, e);
					}
				}
				// ジョブ終了通知済みフラグをON
				this.isEndNotified = true;
				// リソースの開放可能性を判定する
				this.TryReleaseResources();
			}
		}

		/// <summary>
		/// <para>リソースの開放可能性を判定する</para>
		/// <para>開放可能条件は以下の通り</para>
		/// <para>デバイス監視スレッドの終了を通知するイベントの受信が完了</para>
		/// <para>XPSデータ生成スレッドの終了を通知するイベントの受信が完了</para>
		/// <para>XPSフィルターパイプラインの終了を通知するイベントの受信が完了</para>
		/// <para>XPSフィルターパイプラインの印刷ジョブ終了通知イベントハンドラーが完了</para>
		/// </summary>
		private void TryReleaseResources()
		{
			// リソースの開放可能
			if (isXpsDataGeneratorFinished && isFilterPipelineFinished && isDeviceFinished && isEndNotified)
			{
				// Dispose is guarded by its own lock and flag, so reaching this point from several
				// handlers disposes only once.
				this.Dispose();
			}
		}

		private void OnSheetCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			int sheetCount = 0;
			// Each added item counts itself plus every sheet down its ChildSheet chain. One sheet
			// with one child adds 2 to SheetCount.
			foreach (object item in e.NewItems)
			{
				for (IPreviewDocumentSheet tmpSheet = item as IPreviewDocumentSheet; null != tmpSheet; tmpSheet = tmpSheet.ChildSheet)
				{
					sheetCount++;
				}
			}
			if (null != this.jobSummary)
			{
				this.jobSummary.SheetCount += sheetCount;
			}
		}

		private void OnNewPage(object sender, NewPageEventArgs e)
		{
			lock (this.newPageQueue)
			{
				this.newPageQueue.Enqueue(e);
			}
			// スレッドの起動
			this.newPageSignal.Set();
		}

		private void OnFilterPipelineFinished(object sender, JobFinishedEventArgs e)
		{
			Console.WriteLine(Localization.StringResources.bgn());
			lock (this.newPageQueue)
			{
				// The null sentinel makes the worker stop after the pages already queued.
				this.newPageQueue.Enqueue(null);
			}
			this.isFilterPipelineFinished = true;
			this.TryReleaseResources();
		}

		private void OnFilterPipelineCancelled(object sender, JobCancelledEventArgs e)
		{
			Console.WriteLine(Localization.StringResources.bgm());
			lock (this.newPageQueue)
			{
				this.newPageQueue.Enqueue(null);
			}
			this.isFilterPipelineFinished = true;
			// Any e.Error other than USERCANCELLED is handled as an error shutdown.
			if (e.Error == EPipelineStatus.USERCANCELLED)
			{
				this.UserShutdown();
			}
			else
			{
				this.ErrorShutdown();
			}
			this.TryReleaseResources();
		}

		private void ProcessNewPages(object state)
		{
			while (true)
			{
				// キューが空かつ、正常終了と異常終了のどちらの終了通知も行われていない場合
				// →スレッドの一次停止を要求し、終了条件を再確認する
				while ((0 == this.newPageQueue.Count) && (!this.isDeviceFinished && EPipelineStatus.ERROR != this.pipelineStatus))
				{
					// The one-second timeout lets the worker notice isDeviceFinished or an ERROR
					// status even when no signal arrives.
					this.newPageSignal.WaitOne(1000, false);
				}
				// 終了通知を受けた場合
				if (this.isDeviceFinished)
				{
					// Returning here skips NotifyEndXpsFixedPage and leaves any queued pages
					// unprocessed.
					return;
				}
				// エラー種終了を要求された場合
				if (EPipelineStatus.ERROR == this.pipelineStatus)
				{
					return;
				}
				NewPageEventArgs page;
				lock (this.newPageQueue)
				{
					page = this.newPageQueue.Dequeue();
				}
				// キューリストに終了通知が設定されていた場合
				if (null == page)
				{
					break;
				}
				// The first real page starts the device manager and sheet counting. A queue
				// holding only the sentinel never starts them.
				if (!this.isPageNotificationStarted)
				{
					// IPageCollectionViewModelのCollectionChangedイベント受信設定
					this.previewDocument.SheetCollection.CollectionChanged += this.OnSheetCollectionChanged;
					// IPageCollectionViewModel に、データの更新開始を指示する
					this.isPageNotificationStarted = true;
					// D.E.M.への通知開始を指示
					this.deviceManager.Start();
				}
				// ページデータをD.E.M.に通知
				if (null != this.deviceManager)
				{
					this.deviceManager.AddXpsFixedPage(page.PageNumber, page.FixedDocumentSequenceUri, page.FixedDocumentUri, page.FixedPageUri);
				}
			}
			// D.E.M.への通知終了を指示
			this.deviceManager.NotifyEndXpsFixedPage();
			// Reached only when the sentinel came first. The device never ran, so this thread
			// shuts it down and reports a normal finish itself.
			if (!this.isPageNotificationStarted)
			{
				// D.E.M.終了要求を行う
				this.deviceManager.Shutdown();
				// 終了ステータスを「正常終了」に設定する
				this.SetPipelineStatus(EPipelineStatus.FINISHED);
				// スレッドの終了通知を発行する
				this.isDeviceFinished = true;
				// 終了通知イベントを発行する
				this.NotifyEnd(new PrintPreviewJobControllerEndEventArgs(this.pipelineStatus, this.errorMessageDisplayed));
			}
		}

		private void OnDeviceShutdown(object sender, WELTAREL.DeviceSimulation.PrinterDeviceShutdownEventArgs e)
		{
			// Only JOB_FINISHED counts as a normal finish; any other reason goes through the error
			// shutdown before the end is reported.
			if (e.Reason == WELTAREL.DeviceSimulation.PrinterDeviceShutdownReason.JOB_FINISHED)
			{
				this.SetPipelineStatus(EPipelineStatus.FINISHED);
			}
			else
			{
				this.ErrorShutdown();
			}
			// スレッドの終了通知を発行する
			this.isDeviceFinished = true;
			// ページ処理スレッドに終了通知を発行
			this.newPageSignal.Set();
			// 終了通知イベントを発行する
			this.NotifyEnd(new PrintPreviewJobControllerEndEventArgs(this.pipelineStatus, this.errorMessageDisplayed));
			// リソースの開放可能性を判定する
			this.TryReleaseResources();
		}

		private void OnXpsDataGeneratorCancelled(object sender, XpsDataGeneratorCancelledEventArgs e)
		{
			// 出力帳票ファイル生成をキャンセルする
			if (null != this.xpsDataGenerator)
			{
				// イベントハンドラーを解除する
				this.xpsDataGenerator.CompletedEvent -= this.OnXpsDataGeneratorCompleted;
				this.xpsDataGenerator.CancelledEvent -= this.OnXpsDataGeneratorCancelled;
				// This value is passed on in every later end event; a null argument counts as
				// false.
				this.errorMessageDisplayed = (null != e) && (e.ErrorMessageDisplayed);
			}
			this.xpsDataGenerator = null;
			// キャンセル処理済みフラグをON
			this.isXpsDataGeneratorFinished = true;
			// 出力帳票ファイル生成スレッド管理用イベントへ通知
			this.xpsDataGeneratorDone.Set();
			// The done event is set before this call because ErrorShutdown waits on it on this
			// same thread. In the other order the wait would block forever.
			this.ErrorShutdown();
			// リソースの開放可能性を判定する
			this.TryReleaseResources();
		}

		private void OnXpsDataGeneratorCompleted(object sender, XpsDataGeneratorCompleteEventArgs e)
		{
			if (null != this.xpsDataGenerator)
			{
				// イベントハンドラーを解除する
				this.xpsDataGenerator.CompletedEvent -= this.OnXpsDataGeneratorCompleted;
				this.xpsDataGenerator.CancelledEvent -= this.OnXpsDataGeneratorCancelled;
			}
			// 出力帳票ファイル生成完了済みフラグをON
			this.isXpsDataGeneratorFinished = true;
			this.xpsDataGenerator = null;
			// 出力帳票ファイル生成スレッド管理用イベントへ通知
			this.xpsDataGeneratorDone.Set();
			// リソースの開放可能性を判定する
			this.TryReleaseResources();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Can run on whichever thread completes the last condition in TryReleaseResources,
			// including inside an event raised by the device manager or the pipeline.
			lock (this.disposeLock)
			{
				if (!this.disposed)
				{
					// マネージコードのリソース解放
					if (disposing)
					{
						// 出力帳票ファイル生成イベントのイベントハンドラーを削除
						if (null != this.xpsDataGenerator)
						{
							this.xpsDataGenerator.CompletedEvent -= this.OnXpsDataGeneratorCompleted;
							this.xpsDataGenerator.CancelledEvent -= this.OnXpsDataGeneratorCancelled;
						}
						// ページサムネイルリストの「CollectionChangedイベントハンドラー」を開放
						if ((null != this.previewDocument)
							&& (null != this.previewDocument.SheetCollection)
						)
						{
							this.previewDocument.SheetCollection.CollectionChanged -= this.OnSheetCollectionChanged;
						}
						// XPSフィルターパイプラインのイベントハンドラーを削除
						if (null != this.filterPipeline)
						{
							this.filterPipeline.NewPageEvent -= this.OnNewPage;
							this.filterPipeline.FinishedEvent -= this.OnFilterPipelineFinished;
							this.filterPipeline.CancelledEvent -= this.OnFilterPipelineCancelled;
						}
						// D.E.M. のイベントハンドラーを削除
						if (null != this.deviceManager)
						{
							this.deviceManager.OnShutdown -= this.OnDeviceShutdown;
							this.deviceManager.OnDevicePipelineEvent -= this.OnDevicePipelineEvent;
						}
						// プロパティを開放
						printerInfo = null;
						jobSummary = null;
						xpsData = null;
						xpsDataGenerator = null;
						// Requires Start to have run after the first constructor, because the
						// reader, pipeline and device manager are used here without null checks.
						spoolReader.CloseReader();
						spoolReader = null;
						((IDisposable)filterPipeline).Dispose();
						filterPipeline = null;
						deviceManager.Dispose();
						deviceManager = null;
						previewDocument = null;
						previewXpsData = null;
						// スレッドリソースの開放
						xpsDataGeneratorDone.Close();
						pageEditorIdle.Close();
						newPageSignal.Close();
						xpsDataGeneratorDone = null;
						pageEditorIdle = null;
						newPageSignal = null;
					}
					disposed = true;
				}
			}
		}
	}
}
