/*
 * Lazily creates one Dispatcher on its own STA background thread and hands that same instance to
 * every later caller. The first GetDispatcher call, under a lock, starts the thread and blocks on
 * an AutoResetEvent. The wait ends once the thread's first queued operation has stored
 * Dispatcher.CurrentDispatcher in the static field and signalled.
 */
using System.Threading;
using System.Windows.Threading;
using Imaging;


namespace WELTAREL.Rasterizer.Rasterizers.Util
{
    public class DispatcherFactory
    {
        private static readonly AutoResetEvent _resetEvent = new AutoResetEvent(false);
        private static Dispatcher _dispatcher = null;
        private static object _lockObj = new object();

        /// <summary>
        /// DispatcherStart
        /// </summary>
        public static Dispatcher GetDispatcher()
        {
            lock (_lockObj)
            {
                // The lock stops two first callers from both starting a thread; later calls return
                // the cached dispatcher.
                return _dispatcher ?? DispatcherStart();
            }
        }

        /// <summary>
        /// 新しくスレッドを生成しDispatcherを起動する
        /// </summary>
        private static Dispatcher DispatcherStart()
        {
            var thread = new Thread(DispatcherWorkerThreadBody);
            thread.Name = StringTable.ResourceText11();
            thread.SetApartmentState(ApartmentState.STA);
            // As a background thread, the pumping thread does not keep the process alive.
            thread.IsBackground = true;
            thread.Start();
            _resetEvent.WaitOne(); //DispatcherWorkerThreadBodyで処理後リセットされるまで待機
            return _dispatcher;
        }

        private delegate void DispatcherAction();

        // ScrollViewerのResouceReferenceを回避
        // http://stackoverflow.com/questions/7640653/system-windows-markup-xamlparseexception-when-using-scrollviewers-inside-a-coll
        private static void DispatcherWorkerThreadBody()
        {
            var defaultResourceList1 = new System.Windows.Style();
            var dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;

            // The store and Set run only after Dispatcher.Run below starts pumping, so the waiting
            // caller receives a dispatcher whose loop is already running.
            dispatcher.BeginInvoke(
                DispatcherPriority.Normal
                , new DispatcherAction(
                    delegate
                    {
                        _dispatcher = Dispatcher.CurrentDispatcher;
                        _resetEvent.Set();
                    }
                )
            );

            Dispatcher.Run();
        }

    }

}
