/*
 * Runs the print preview as one instance per printer: the first process for a printer owns a
 * global mutex, serves a named pipe and shows the preview, while each later process sends its
 * settings file path through that pipe and then ends. Main loads localization, capability, option
 * and help data from the file named in the first argument, and builds a per-printer name from the
 * server and printer names; that name is used for the mutex, the pipe and a named manual-reset
 * event. In the owning process a background thread waits for clients, reads each message into a
 * fixed buffer and passes the path to the preview on the UI thread. Main's finally block stops
 * that thread through the shared pipeConnected flag and the event, then waits on run_completed
 * before closing the pipe. Pipe I/O in both roles is overlapped and completes through the event
 * whose handle InitSetting stores in a pinned NativeOverlapped, so InitSetting must run after the
 * event exists and ReleaseEvent after the last I/O.
 */
using System;
using System.IO;
using System.IO.Pipes;
using WELTAREL.PrintPreview.Localization;
using WELTAREL.XpsFilterPipeline;
using System.Security.Principal;
using System.Windows;
using System.Windows.Threading;
using WELTAREL.PrinterLib.Customize;
using System.Net.NetworkInformation;
using System.Threading;
using System.Runtime.InteropServices;
using WELTAREL.PrintPreview.ViewModel;
using WELTAREL.PrintPreview.Localization.Help;
using WELTAREL.PrinterLib;
using WELTAREL.PrintPreviewApp.Model;
using System.Diagnostics;

namespace WELTAREL.PrintPreviewApp
{
    public class EntryPoint
    {
        static string mutexname = "Mtx-AuthUserIfMulti";
        static string mutexloc = "Global\\AuthUserIfMulti"; 
        
        static SingleInstanceApplication _preview = null;
        private static Mutex mutex = null;

        /// <summary>
        /// Pipe buffer and read buffer size in bytes; with two bytes per character, a message holds
        /// at most 310 characters.
        /// </summary>
        private const int BUFFER_SIZE = 620;
        /// <summary>
        /// Value returned by WaitForSingleObject when the wait times out, compared against
        /// checkResult's result.
        /// </summary>
        private const int WAIT_TIMEOUT = 258;

        /// <summary>
        /// Per-printer name shared by the mutex, the pipe and the event; it stays null unless
        /// args[0] names an existing file, and then Main does nothing after loading data.
        /// </summary>
        private static string uniqueName;
        /// <summary>
        /// Cleared by Main's finally to make the receiving thread and Read stop looping.
        /// </summary>
        private static bool pipeConnected = false;
        /// <summary>
        /// False only while the receiving thread runs; Main polls it before closing the pipe.
        /// </summary>
        private static bool run_completed = true;
        /// <summary>
        /// The server end in the owning process, the client end in a process that calls Activate.
        /// </summary>
        private static IntPtr pipeHandle;
        private static GCHandle pHandle;
        /// <summary>
        /// Template for the overlapped structure; InitSetting pins a boxed copy of it, and
        /// lpOverlapped points to that copy.
        /// </summary>
        private static NativeOverlapped overlapped;
        private static GCHandle gHandle;
        private static IntPtr securityAttributesPtr;
        private static IntPtr lpOverlapped;
        /// <summary>
        /// Named manual-reset event signalled when overlapped pipe I/O completes, and set by Main
        /// to wake the receiving thread.
        /// </summary>
        private static EventWaitHandle waitHandle;
        private static byte[] readBuffer;
        private static GCHandle gcHandle;
        /// <summary>
        /// Unmanaged buffer address shared by Write and Read; the client process only writes and
        /// the owning process only reads.
        /// </summary>
        private static IntPtr IP_data;

        [STAThread]
        public static void Main(string[] args)
        {
            #region オーナープロセスとして起動
            // 秘匿設定データが入れば、秘匿設定データから情報を読み込む
            if (args.Length > 0)
            {
                // Any argument is treated as the settings file, and the data it names is loaded
                // before either role is chosen.
                var systemInfo = new SystemPrintJobInformation();
                systemInfo.FromFile(args[0]);
                LocalizationData.InitializeLocalizationData(systemInfo.LocalizationFile);
                PrvCapFactory.InitializePrvCapData(systemInfo.CapabilitiesFile);
                PrvCstFactory.InitializePrvCstData(systemInfo.CstFile);
                PrvVersionFactory.InitializePrvVersionData(systemInfo.VersionFile);
                PrvOptionFactory.InitializePrvOptionData(systemInfo.DeviceOptionsFile);
                HelpData.InitializeHelpData(systemInfo.HelpFile);
                KMPreviewInterfaceDataLoader.LibraryPath = systemInfo.DriverIFFile;
            }
            #endregion
            #region 子プロセスとして起動
            // The file is read again here for the printer identity; only this block sets
            // uniqueName, so a missing file ends Main after loading.
            if (args.Length > 0 && File.Exists(args[0]))
            {
                var systemInfo = new SystemPrintJobInformation();
                systemInfo.FromFile(args[0]);

                var printerName = systemInfo.PrinterInfo.PrinterName;
                // With server "srv" and printer "P1" the name becomes "srv/P1", and uniqueName
                // becomes "Global\KM-BT Preview:srv/P1".
                if (systemInfo.PrinterInfo.ServerName != null && systemInfo.PrinterInfo.ServerName.Length > 0)
                    printerName = systemInfo.PrinterInfo.ServerName + (@"/" + printerName);

                uniqueName = @"Global\KM-BT Preview:" + printerName;    //Appended the "/" for concatenating the server name and the printer name..

                // リソース情報のロード
                LocalizationData.InitializeDriverInterfaceLocalizationData(systemInfo.PrinterInfo.CompletePrinterName);
                // Assign the printer to this preview
                PrintPreviewController.Printer = systemInfo.PrinterInfo;
            }
            #endregion

            #region アプリケーション起動判定（多重起動チェック）
            if (uniqueName != null)
            {
                // The Global\ prefix makes the mutex visible across all sessions, so one preview
                // runs per printer on the machine.
                mutex = new Mutex(true, uniqueName);

                // The zero-length wait succeeds in the process that owns the mutex and fails at
                // once when another process holds it.
                if (mutex.WaitOne(TimeSpan.Zero, true))
                {
                    #region アプリケーションケーション起動実行処理
                    #region パイプの作成
                    try
                    {
                        #region 低整合性レベルのユーザからのアクセスを許容する為のWindowsセキュリティ属性の作成
                        // 低整合性レベルのユーザからのアクセスを許容する為のWindowsセキュリティ属性の作成
                        uint securityDescriptorLength = 0;

                        // 整合性レベルを無視するWindowsセキュリティ属性の文字列形式
                        const string securityDescriptor = "S:(ML;;NW;;;LW)";
                        // Builds attributes whose descriptor carries a low mandatory label with
                        // no-write-up, so low-integrity clients can open the pipe.
                        NativeMethods.SECURITY_ATTRIBUTES securityAttributes = new NativeMethods.SECURITY_ATTRIBUTES();

                        // このセキュリティ属性はパイプの作成者に対してのみ適用されるため、
                        // ハンドルを子プロセスに渡すようには作成しない
                        securityAttributes.bInheritHandle = 0;
                        // The native side reads nLength as the structure size, so it has to be set
                        // before the structure is pinned.
                        securityAttributes.nLength = Marshal.SizeOf(securityAttributes);
                        NativeMethods.ConvertStringSecurityDescriptorToSecurityDescriptor(securityDescriptor, 1, ref securityAttributes.lpSecurityDescriptor, ref securityDescriptorLength);

                        // Alloc pins a boxed copy, so every field, including the converted
                        // descriptor, is set before this call.
                        gHandle = GCHandle.Alloc(securityAttributes, GCHandleType.Pinned);
                        securityAttributesPtr = gHandle.AddrOfPinnedObject();
                        #endregion
                             
                        // read-only pipeを作る オーナー スレッドとプロセスはサーバー
                        pipeHandle = NativeMethods.CreateNamedPipe(fixedName(uniqueName),
                            NativeMethods.PIPE_ACCESS_INBOUND | NativeMethods.FILE_FLAG_OVERLAPPED | NativeMethods.WRITE_OWNER, // read-onlyにして同期書き込みを行う
                            NativeMethods.PIPE_WAIT, // byte type, byte read mode
                            1, // one max instance
                            BUFFER_SIZE, BUFFER_SIZE, // input & output buffer sizes
                            300000, // 300秒に1回タイムアウトとする
                            securityAttributesPtr);

                        // Both flags are set before the thread starts, so its loop runs and the
                        // finally block knows it must wait for the thread.
                        if (pipeHandle != IntPtr.Zero)
                        {
                            pipeConnected = true;
                            run_completed = false;

                            // メッセージ受信スレッドを起動する
                            new Thread(new ThreadStart(StartMessageReceivingThread))
                            {
                                Name = "PipeMessageReceivingThread",
                            }.Start();

                            _preview = new SingleInstanceApplication();
                            // Run blocks until the preview application ends; cleanup then happens
                            // in the finally block.
                            _preview.Run();
                        }
                    }
                    #region エラー処理
                    catch (Exception ex)
                    {
                        // Failures while creating the pipe or running the preview are written to
                        // the console in full and then reported with a localized message box.
                        Console.WriteLine("Exception:" + ex.Message);
                        Console.WriteLine("Source:" + ex.Source);
                        Console.WriteLine("TargetSite:" + ex.TargetSite);
                        Console.WriteLine("StackTrace:" + ex.StackTrace + Environment.NewLine);
                        if (ex.InnerException != null)
                        {
                            Console.WriteLine();
                            Console.WriteLine("InnerException:");
                            Console.WriteLine("Message:" + ex.InnerException.Message);
                            Console.WriteLine("Source:" + ex.InnerException.Source);
                            Console.WriteLine("StackTrace:" + ex.InnerException.StackTrace);
                            Console.WriteLine("TargetSite:" + ex.InnerException.TargetSite);
                            Console.WriteLine(            "");
                        }

                        Console.WriteLine();
                        Console.WriteLine(ex.ToString());
                        System.Windows.MessageBox.Show(LocalizationData.Query("Customize_UnexpectedError"),
                                                   LocalizationData.Query("IDS_error_caption_warning"),
                                                   MessageBoxButton.OK,
                                                   MessageBoxImage.Hand);
                    }
                    finally
                    {
                        // Clearing the flag and setting the event wakes the receiving thread from
                        // its up to 300 second wait so it can exit; the loop then polls every 100
                        // ms until that thread sets run_completed, so the pipe is not closed under
                        // a pending read.
                        pipeConnected = false;
                        if (!run_completed)
                        {
                            waitHandle.Set();
                            while (!run_completed) 
                            {
                                Thread.Sleep(100);
                            };
                        }
                        if (pipeHandle != IntPtr.Zero)
                        {
                            NativeMethods.DisconnectNamedPipe(pipeHandle);
                            NativeMethods.CloseHandle(pipeHandle);
                        }
                        if (securityAttributesPtr != IntPtr.Zero)
                        {
                            gHandle.Free();
                            securityAttributesPtr = IntPtr.Zero;
                        }
                        // Releasing ownership lets the next launch for this printer become the
                        // owning process.
                        mutex.ReleaseMutex();
                    }
                }
                    #endregion
                    #endregion
                else
                {
                    // Another process owns the preview for this printer, so this process only
                    // hands the settings path to it.
                    Activate(args[0]);
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// For uniqueName "Global\KM-BT Preview:srv/P1" this returns "\\.\pipe\Global\KM-BT
        /// Preview:srv/P1Pipe", the same name used by server and client.
        /// </summary>
        private static string fixedName(string uniquename)
        {
            return @"\\.\pipe\" + uniquename + "Pipe";
        }

        /// <summary>
        /// Sends a string over the client pipe handle as UTF-16, so "C:\a.ini" (8 characters) is
        /// written as 16 bytes; a pending write is waited on for up to 300 seconds, and the
        /// unmanaged copy is always freed.
        /// </summary>
        private static void Write(string str)
        {
            try
            {
                waitHandle.Reset();

                IP_data = Marshal.StringToHGlobalAuto(str);

                UInt32 read = 0;
                var ret = NativeMethods.WriteFile(pipeHandle, IP_data, (uint)str.Length * 2, ref read, lpOverlapped);
                var lastError = Marshal.GetLastWin32Error();
                if (!ret && lastError == NativeMethods.ERROR_IO_PENDING)
                {
                    checkResult(waitHandle.SafeWaitHandle.DangerousGetHandle());
                }
            }
            finally
            {
                if (IP_data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(IP_data);
                    IP_data = IntPtr.Zero;
                }
            }
        }


        /// <summary>
        /// Client side: opens the owner's named event, pins the overlapped structure, connects to
        /// the owner's pipe and writes the path. Integer division gives 258 / 100 = 2 attempts, 100
        /// ms apart, and only a false WaitNamedPipe leads to another attempt. If opening fails with
        /// error 5 in a low-integrity process, the user is warned and the print job named in the
        /// settings file is cancelled. The finally block closes the handle, unpins the overlapped
        /// structure and closes the event in every case.
        /// </summary>
        private static void Activate(string path)
        {
            try
            {
              
                waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, uniqueName + "SignalName");

                InitSetting();


                int timeout = 100;  // postサーバでBlockingを行えない為、1秒間で10回リトライ
                int retryTimes = 258 / timeout;
                var pipeName = fixedName(uniqueName);
                for (int i = 0; i < retryTimes; i++)
                {
                    // pipeの接続の試み
                    if (NativeMethods.WaitNamedPipe(pipeName, uint.MaxValue))    //timeout =  uint.MaxValue
                    {
                        // listenerと繋がる
                        pipeHandle = NativeMethods.CreateFile(
                          pipeName,
                          NativeMethods.GENERIC_WRITE,
                          0,
                          IntPtr.Zero,
                          NativeMethods.OPEN_EXISTING,
                          NativeMethods.GENERIC_WRITE,
                          IntPtr.Zero);

                        // NamedPipeへの接続に成功した場合
                        if (pipeHandle != NativeMethods.INVALID_HANDLE_VALUE)
                        {
                            Write(path);
                            break;
                        }
                        else
                        {
                            System.ComponentModel.Win32Exception ex = new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                            if (ex.NativeErrorCode == 5 && CSUACSelfElevation.NativeMethod.IsProcessLowIntegrityLevel())
                            {
                                System.Windows.MessageBox.Show(LocalizationData.Query("IDS_WARNING_8620"),
                                                                        LocalizationData.Query("IDS_error_caption_warning"),
                                                                        MessageBoxButton.OK,
                                                                        MessageBoxImage.Hand);
                                var systemInfo = new SystemPrintJobInformation();
                                systemInfo.FromFile(path);
                                var printerJobInfo = new PrinterJobInfo(systemInfo.PrinterInfo, int.Parse(systemInfo.JobId));//安全モード有効時、応答のないプレビュー画面立ち上げ時の対策サブ
                                printerJobInfo.CancelJob();
                                break;
                            }
                            break;
                        }
                    }
                    Thread.Sleep(timeout);
                }
            }
            finally
            {
                if (pipeHandle != System.IntPtr.Zero)
                {
                    NativeMethods.CloseHandle(pipeHandle);
                    pipeHandle = System.IntPtr.Zero;
                }

                ReleaseEvent();
                waitHandle.Close();
                waitHandle = null;
            }
        }

        /// <summary>
        /// Called on the receiving thread, so activation is queued to the WPF dispatcher, which
        /// runs it on the UI thread that owns _preview.
        /// </summary>
        static void ReceiveMessage(string value)
        {
            string iniFileName = value;

            /* アクティベート処理 */
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
            {
                _preview.Activate(iniFileName);
            });
        }
        /// <summary>
        /// Sets run_completed, the flag Main's finally block polls before closing the pipe.
        /// </summary>
        static void ReceiveMessage_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            run_completed = true;
        }

        /// <summary>
        /// Waits up to 300 seconds on the given event handle and returns WAIT_OBJECT_0,
        /// WAIT_TIMEOUT or another wait result; the loop makes a single pass.
        /// </summary>
        private static int checkResult(IntPtr signale)
        {
            int result = -1;
            for (int i = 0; i < 1; i++)
            {
                result = NativeMethods.WaitForSingleObject(signale, 300000);
                if ((result == NativeMethods.WAIT_OBJECT_0) || (result != WAIT_TIMEOUT) ) 
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads one message into a pinned 620-byte buffer, appending at offset readSize each pass.
        /// A pending read is completed through GetOverlappedResult after the event fires. The loop
        /// ends when the buffer is full, pipeConnected is cleared, or a ReadFile fails, as when the
        /// client has closed its end. The byte count is halved to give characters: 16 bytes become
        /// 8 characters. The pin is always released.
        /// </summary>
        private static string Read()
        {
            string message = string.Empty;
            try { 
                UInt32 bytesRead = 0;
                UInt32 BUFFER_SIZE_TOTAL = BUFFER_SIZE;
                UInt32 readSize = 0;
                readBuffer = new byte[BUFFER_SIZE];
                gcHandle = GCHandle.Alloc(readBuffer, GCHandleType.Pinned);
                IP_data = gcHandle.AddrOfPinnedObject();
                do
                {
                    int result = 0;
                    waitHandle.Reset();
                    overlapped.InternalLow = IntPtr.Zero;
                    overlapped.InternalHigh = IntPtr.Zero;
                    overlapped.OffsetLow = 0;
                    overlapped.OffsetHigh = 0;
                    // asynchronous read
                    int rtnret = NativeMethods.ReadFile(pipeHandle, new IntPtr(IP_data.ToInt64() + Convert.ToInt64(readSize)), (BUFFER_SIZE_TOTAL - readSize), ref bytesRead, lpOverlapped);

                    int lastError = Marshal.GetLastWin32Error();
                    if (rtnret == 0 && lastError == NativeMethods.ERROR_IO_PENDING) // pending
                    {
                        result = checkResult(waitHandle.SafeWaitHandle.DangerousGetHandle());
                        if (result == NativeMethods.WAIT_OBJECT_0) 
                        {
                            // 0:正常終了
                            NativeMethods.GetOverlappedResult(pipeHandle, lpOverlapped, ref bytesRead, true);
                        }
                        else if (result == WAIT_TIMEOUT)
                        {
                            // 継続読み込みだが、現状、対応しない。
                        }
                        else
                        {
                            // 上記以外はエラーとする
                            break;
                        }
                    }
                    else if (rtnret == 0)
                    {
                        // 読み込み失敗（クライアント側切断を含む）
                        break;
                    }
                    // A read that completes at once fills bytesRead directly, while a pending one
                    // gets it from GetOverlappedResult.
                    readSize += bytesRead;
                } while (BUFFER_SIZE_TOTAL > readSize && pipeConnected);

                if (readSize > 0)
                {
                    message = Marshal.PtrToStringAuto(IP_data, Convert.ToInt32(readSize / 2));
                }
            }
            finally
            {
                if (IP_data != System.IntPtr.Zero)
                {
                    gcHandle.Free();
                    IP_data = System.IntPtr.Zero;
                }
            }
            return message;
        }

        /// <summary>
        /// Stores the event handle in the overlapped structure so that completion of any overlapped
        /// pipe call signals waitHandle; waitHandle must already exist.
        /// </summary>
        private static void InitSetting()
        {
            overlapped = new NativeOverlapped();

            overlapped.EventHandle = waitHandle.SafeWaitHandle.DangerousGetHandle();
        
            overlapped.InternalLow = IntPtr.Zero;
            overlapped.InternalHigh = IntPtr.Zero;
            overlapped.OffsetLow = 0;
            overlapped.OffsetHigh = 0;
            // The pinned copy stays at a fixed address while the native calls use lpOverlapped,
            // until ReleaseEvent frees it.
            pHandle = GCHandle.Alloc(overlapped, GCHandleType.Pinned);
            lpOverlapped = pHandle.AddrOfPinnedObject();
        
        }

        /// <summary>
        /// Unpins the overlapped structure at most once, because lpOverlapped is cleared after the
        /// free.
        /// </summary>
        private static void ReleaseEvent()
        {
            if (lpOverlapped != System.IntPtr.Zero)
            {
                pHandle.Free();
                lpOverlapped = System.IntPtr.Zero;
            }
        }

        /// <summary>
        /// Server loop of the owning process: it connects one client at a time, since the pipe
        /// allows only one instance. It reads that client's message, dispatches any non-empty text
        /// and disconnects so the next client can connect. A wait timeout keeps waiting, and any
        /// other wait result goes back to connecting. When Main clears pipeConnected and sets the
        /// event, both loops end, and the finally block releases the pipe state and sets
        /// run_completed last.
        /// </summary>
        private static void StartMessageReceivingThread()
        {
            try
            {
                // Same event name as in Activate, so client and server processes use one kernel
                // event.
                waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, uniqueName + "SignalName"); 
                InitSetting();
                int result = 0;
                while (pipeConnected)
                {
                    waitHandle.Reset();
                    // The connect is overlapped, so completion signals the named event set up in
                    // InitSetting. A pending result or error 0 leads to waiting for a client, and a
                    // client that is already connected signals the event at once; any other error
                    // retries the connect.
                    NativeMethods.ConnectNamedPipe(pipeHandle, lpOverlapped);
                    int lastError = Marshal.GetLastWin32Error();
                    if (lastError == 535) // ERROR_PIPE_CONNECTED
                    {
                        waitHandle.Set();
                    }
                    else if (lastError != NativeMethods.ERROR_IO_PENDING && lastError != 0)
                    {
                        // Error 232 means an earlier client left without a read; disconnecting
                        // resets the pipe before the connect is retried.
                        if (lastError == 232) // ERROR_NO_DATA
                        {
                            NativeMethods.DisconnectNamedPipe(pipeHandle);
                        }
                        continue;
                    }
                    while (pipeConnected)
                    {
                        result = 0;
                        result = checkResult(waitHandle.SafeWaitHandle.DangerousGetHandle());
                        if (result == NativeMethods.WAIT_OBJECT_0)
                        {
                            // The event also fires when Main is shutting down, so the flag is
                            // checked again before reading.
                            if (pipeConnected)
                            {
                                string strRtn = Read();
                                if (strRtn.Length > 0)
                                {
                                    ReceiveMessage(strRtn);
                                }
                                // Disconnecting frees the single pipe instance for the next
                                // launching process.
                                NativeMethods.DisconnectNamedPipe(pipeHandle); // disconnect
                            }
                            break;
                        }
                        else if (result != WAIT_TIMEOUT)
                        {
                            break;
                        }
                    }
                }
            }
            finally
            {
                NativeMethods.DisconnectNamedPipe(pipeHandle); // disconnect
                ReleaseEvent();
                waitHandle.Close();
                waitHandle = null;

                run_completed = true;
            }
        }
    }
}
