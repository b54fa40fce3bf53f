/*
 * XpsData wraps one reference-counted package and hands out readers, plus a writer when the
 * package reports no open write session. XpsDataMerger builds a new XpsData by opening a reader
 * from each source delegate and appending its pages through one writer. It raises the initialized
 * event first, then either the completed or the cancelled event at the end. Start merges on the
 * caller's thread. StartAsync returns the still-empty destination at once and merges on a pool
 * thread, or on a dedicated STA thread if queueing fails, so consumers must wait for the events
 * before reading the result.
 */
using System;
using System.Collections.Generic;
using System.IO.Packaging;
using System.Runtime.CompilerServices;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Printing;
using System.Windows;

using System.Threading;


using WELTAREL.XpsDocument;
using XpsInternal;

namespace WELTAREL.XpsDocument
{
    /// <summary>
    /// IXpsDataを実装する
    /// </summary>
    public class XpsData : IXpsData
    {
        /// <summary>
        /// Each constructor takes one reference on its package, and Dispose(true) gives that
        /// reference back.
        /// </summary>
        public XpsData()
        {
            this.spoolxpsdatainternal = new XpsPackage();
            this.spoolxpsdatainternal.AddRef();
        }

        public XpsData(string xpsFile)
        {
            this.spoolxpsdatainternal = new XpsPackage(xpsFile);
            this.spoolxpsdatainternal.AddRef();
        }

        /// <summary>
        /// Also returns a part writer bound to this same package.
        /// </summary>
        public XpsData(out IXpsPackagePartWriter xpsPartWriter)
        {
            this.spoolxpsdatainternal = new XpsPackage();
            this.spoolxpsdatainternal.AddRef();
            xpsPartWriter = new XpsPackagePartWriter(this.spoolxpsdatainternal);
        }

        /// <summary>
        /// The first reader seeds the package. Each later reader has all its fixed pages appended
        /// with MinimumFixedPagePT. With an empty sequence no package is created and
        /// spoolxpsdatainternal stays null.
        /// </summary>
        public XpsData(IEnumerable<IXpsPackageReader> xpsPackageReaders)
        {
            this.spoolxpsdatainternal = null;
            foreach (IXpsPackageReader currentReader in xpsPackageReaders)
            {
                if (this.spoolxpsdatainternal == null)
                {
                    this.spoolxpsdatainternal = new XpsPackage(currentReader);
                    this.spoolxpsdatainternal.AddRef();
                }
                else
                {
                    // A short-lived writer for each extra source, closed before the next source is
                    // read.
                    IXpsPackageWriter xpspackagewriter = new XpsPackageWriter(spoolxpsdatainternal);
                    xpspackagewriter.AddXpsPackageAllFixedPages(currentReader, EPTMergeMode.MinimumFixedPagePT);
                    xpspackagewriter.CloseWriter();
                }
            }
        }

        /// <summary>
        /// Returns null once the package is released. Otherwise it returns a new adapter on every
        /// call.
        /// </summary>
        public IXpsPackageReader GetXpsPackageReader()
        {
            return this.spoolxpsdatainternal.IsReleased ? null : new XpsPackageReaderAdapter(this.spoolxpsdatainternal);
        }

        public IXpsPackageWriter GetXpsPackageWriter()
        {
            return this.spoolxpsdatainternal.IsReleased ? null : PrepareWriter();
        }

        /// <summary>
        /// The lock makes checking IsWriteSessionExist and constructing the writer one step, so two
        /// callers cannot interleave between them.
        /// </summary>
        private IXpsPackageWriter PrepareWriter()
        {
            lock(lockWriter)
            {
                return this.spoolxpsdatainternal.IsWriteSessionExist ? null : new XpsPackageWriter(this.spoolxpsdatainternal);
            }
        }

        /// <summary>
        /// The finalizer passes false, so it never touches the package. Only an explicit Dispose
        /// releases the reference.
        /// </summary>
        ~XpsData() { Dispose(false); }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // IsDisposed makes repeat calls do nothing, so the reference is released at most once.
            if (!IsDisposed)
            {
                if (disposing && this.spoolxpsdatainternal != null)
                {
                    this.spoolxpsdatainternal.Release();
                }

                IsDisposed = true;
            }
        }

        private IXpsPackage spoolxpsdatainternal = null;
        private Boolean IsDisposed = false;

        /// <summary>
        /// These read the package directly and do not check IsReleased first.
        /// </summary>
        public Boolean IsEmpty { get { return this.spoolxpsdatainternal.IsEmpty; } }
        public Boolean IsLockedReadOnly { get { return this.spoolxpsdatainternal.IsLockedReadOnly; } }
        public Boolean IsWriteSessionAvailable { get { return this.spoolxpsdatainternal.IsWriteSessionAvailable; } } 

        private object lockWriter = new object();
    }

    /// <summary>
    /// 複数のXpsPackageをマージしてXpsDataを作成する
    /// </summary>
    public class XpsDataMerger : IXpsDataGenerator
    {
        /// <summary>
        /// Each call to Start or StartAsync replaces this with a new XpsData before merging.
        /// </summary>
        private IXpsData destXpsData = null;

        /// <summary>
        /// マージ元のreaderを取得するdelegateのリスト
        /// </summary>
        private IEnumerable<GetXpsPackageReaderDelegate> getXpsPackageReaderDelegateList;

        /// <summary>
        /// Backing delegates for the events below. The Synchronized accessors lock the instance
        /// while handlers are added or removed.
        /// </summary>
        private EventHandler<XpsDataGeneratorInitializeEventArgs> initilizeEvent;
        private EventHandler<XpsDataGeneratorCancelledEventArgs> cancelledEvent;
        private EventHandler<XpsDataGeneratorCompleteEventArgs> completedEvent;

        /// <summary>
        /// スプールファイルの準備完了イベント
        /// </summary>
        public event EventHandler<XpsDataGeneratorInitializeEventArgs> InitializedEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.initilizeEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.initilizeEvent -= value; }
        }

        /// <summary>
        /// 作成を中止したというイベント
        /// </summary>
        public event EventHandler<XpsDataGeneratorCancelledEventArgs> CancelledEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.cancelledEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.cancelledEvent -= value; }
        }

        /// <summary>
        /// 作成を完了したというイベント
        /// </summary>
        public event EventHandler<XpsDataGeneratorCompleteEventArgs> CompletedEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.completedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.completedEvent -= value; }
        }


        /// <summary>
        /// すでにXpsDataがあるものから
        /// コンストラクタ
        /// </summary>
        public XpsDataMerger(IEnumerable<IXpsData> xpsDataList)
        {
            // The list is stored before it is filled. Each delegate binds a source's
            // GetXpsPackageReader, so readers are opened only when the merge runs.
            List<GetXpsPackageReaderDelegate> delegateList = new List<GetXpsPackageReaderDelegate>();
            this.getXpsPackageReaderDelegateList = delegateList;
            foreach (IXpsData currentData in xpsDataList)
            {
                delegateList.Add(new GetXpsPackageReaderDelegate(currentData.GetXpsPackageReader));
            }
        }

        /// <summary>
        /// reader取得デリゲートのListから
        /// コンストラクタ
        /// </summary>
        public XpsDataMerger(IEnumerable<GetXpsPackageReaderDelegate> getXpsPackageReaderDelegateList)
        {
            // The sequence is kept as given and enumerated only when the merge runs.
            this.getXpsPackageReaderDelegateList = getXpsPackageReaderDelegateList;
        }

        /// <summary>
        /// 同期版
        /// </summary>
        public IXpsData Start()
        {
            // The merge runs on the calling thread, so every event has fired before Start returns.
            this.destXpsData = new XpsData();
            XpsDataMergerCore();
            return this.destXpsData;
        }

        /// <summary>
        /// 非同期版
        /// </summary>
        public IXpsData StartAsync()
        {
            // The returned object is filled later. Wait for CompletedEvent or CancelledEvent
            // before relying on its contents.
            this.destXpsData = new XpsData();
            //threadpoolスレッドを取得
            if (ThreadPool.QueueUserWorkItem((param) => { XpsDataMergerCoreBackground(); }) == false)
            {
                //ユーザスレッド生成を起動
                Thread winthread = new Thread(new ThreadStart(XpsDataMergerCoreBackground));
                // Fallback used only when the thread pool refuses the work item.
                winthread.Priority = ThreadPriority.Normal;
                winthread.SetApartmentState(ApartmentState.STA);
                winthread.Name = "XpsDataGeneratorThread";
                winthread.Start();
            }
            return this.destXpsData;
        }

        /// <summary>
        /// Runs the merge on a background thread. The outcome is reported through the events, so
        /// exceptions are not rethrown on that thread.
        /// </summary>
        private void XpsDataMergerCoreBackground()
        {
            try
            {
                XpsDataMergerCore();
            }
            catch (Exception)
            {
                // The completed or cancelled event has already reported the outcome.
            }
        }

        private void XpsDataMergerCore()
        {
            IXpsPackageWriter spoolWriter = null;
            // complete becomes true only after every source is copied, and it decides which event
            // the finally block raises.
            bool complete = false;
            try
            {
                // 初期化完了イベントを投げる。
                OnInitialized(new XpsDataGeneratorInitializeEventArgs(this.destXpsData.GetXpsPackageReader));

                //合成先の書き込み用XpsPackageの準備
                spoolWriter = this.destXpsData.GetXpsPackageWriter();
                // Sources are copied in enumeration order, so the first source's pages come first.
                foreach (GetXpsPackageReaderDelegate getReaderDelegate in this.getXpsPackageReaderDelegateList)
                {
                    IXpsPackageReader sourceXpsReader = getReaderDelegate();
                    // The source that finds the destination empty supplies its first FixedDocument
                    // and keeps full page print tickets (FixedPagePT). Later sources merge with
                    // MinimumFixedPagePT.
                    try
                    {
                        //XpsDataが空であった場合は、
                        if (this.destXpsData.IsEmpty)
                        {
                            //書き込み先のスプールに最初のFixedDocumentを追加
                            spoolWriter.AddXpsPackageFixedDocument(sourceXpsReader, sourceXpsReader.GetFixedDocumentUriList()[0]);
                            //書き込み先のスプールに全ページを追加
                            spoolWriter.AddXpsPackageAllFixedPages(sourceXpsReader, EPTMergeMode.FixedPagePT);
                        }
                        else
                        {
                            //書き込み先のスプールに全ページを追加
                            spoolWriter.AddXpsPackageAllFixedPages(sourceXpsReader, EPTMergeMode.MinimumFixedPagePT);
                        }
                    }
                    finally
                    {
                        // Each reader opened by a delegate is closed here even when copying fails.
                        sourceXpsReader.CloseReader();
                    }
                }
                complete = true;
            }
            finally
            {
                // The writer is closed before any event fires, so handlers get a reader over
                // finished data.
                if (spoolWriter != null)
                {
                    spoolWriter.CloseWriter();
                }

                // On any exception complete stays false, so CancelledEvent fires with false and
                // the exception keeps propagating. Start rethrows it to its caller, while the
                // background wrapper swallows it.
                if (complete)
                {
                    // 作成完了イベントを投げる。
                    OnXpsDataGeneratorComplete(new XpsDataGeneratorCompleteEventArgs(
                        null, this.destXpsData.GetXpsPackageReader));
                }
                else
                {
                    // 作成キャンセルイベントを投げる。
                    OnXpsDataGeneratorCanceled(new XpsDataGeneratorCancelledEventArgs(false));
                }
            }
        }


        #region Private Method


        /// <summary>
        /// 初期化完了を通知するイベントを発行します。
        /// </summary>
        private void OnInitialized(XpsDataGeneratorInitializeEventArgs e)
        {
            // Handlers run on the merging thread, which is a background thread when StartAsync is
            // used.
            if (this.initilizeEvent != null)
            {
                this.initilizeEvent(this, e);
            }
        }

        /// <summary>
        /// 作成中止イベントを発行します。
        /// </summary>
        private void OnXpsDataGeneratorCanceled(XpsDataGeneratorCancelledEventArgs e)
        {
            if (this.cancelledEvent != null)
            {
                this.cancelledEvent(this, e);
            }
        }

        /// <summary>
        /// 作成完了イベントを発行します。
        /// </summary>
        private void OnXpsDataGeneratorComplete(XpsDataGeneratorCompleteEventArgs e)
        {
            if (this.completedEvent != null)
            {
                this.completedEvent(this, e);
            }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// XpsData作成を停止する
        /// </summary>
        public void Cancel()
        {
            //このライブラリでは現在動いている処理を停止できません。
        }

        #endregion
    }
}
