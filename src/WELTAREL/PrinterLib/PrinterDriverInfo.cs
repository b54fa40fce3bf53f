/*
 * Finds a printer's pipeline configuration file through the Windows spooler and reads the filter
 * entries from it. The constructor asks the spooler, through a replaceable IWinSpool, for the
 * driver's dependent files. It picks the file whose name ends with the configured module name and
 * splits that path into the driver directory and the file name. GetFilterInfoCollection then opens
 * that file, and ExtractListFromXml turns each filter element into a
 * PrinterDriverPipelineFilterInfo that shares the driver directory.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using WELTAREL.PrinterLib.Native;
using PrinterInterop;

namespace WELTAREL.PrinterLib
{
    /// <summary>
    /// プリンタドライバのパスやフィルタプラグを保持する。
    /// </summary>
    public class PrinterDriverInfo
    {
        //---------------------------
        // 定数
        //---------------------------
        // PipelineConfigファイル名
        private const string PIPELINECONFIGFILENAME = "PipelineConfig.xml";

        // filterタグ名
        private const string TAG_FILTER = "filter";
        // dllタグ名
        private const string TAG_DLL = "dll";
        // inputタグ名
        private const string TAG_INPUT = "input";
        // guidタグ名
        private const string TAG_GUID = "guid";
        // outタグ名
        private const string TAG_OUTPUT = "output";

        //---------------------------
        // メンバフィールド
        //---------------------------
        // 対象のプリンタのプリンタ情報
        private PrinterInfo mPrinterInfo;

        // プリンタドライバーパス
        private string mPrinterDriverPath;
        
        // PipelineConfigファイル名
        private string mPipelineConfigFileName;

        /// <summary>
        /// プリンタドライバーのパスを取得する
        /// </summary>
        public string PrinterDriverPath
        {
            get { return mPrinterDriverPath; }
        }

        /// <summary>
        /// Pipelineコンフィグファイル名を取得する
        /// </summary>
        public string PipelineConfigFileName
        {
            get { return mPipelineConfigFileName; }
        }

        /// <summary>
        /// Pipelineコンフィグファイルのパスを取得する
        /// </summary>
        public string PipelineConfigFilePath
        {
            // Rebuilt on every read from the two parts stored by the constructor, using the
            // FORMAT_DRIVER_FILEPATH resource pattern.
            get { return string.Format(Properties.Resources.FORMAT_DRIVER_FILEPATH, mPrinterDriverPath, mPipelineConfigFileName); }
        }

        /// <summary>
        /// WinSpoolImport
        /// </summary>
        public IWinSpool WinSpoolImport { set { this.mWinspoolImport = value; } }
        /// <summary>
        /// Field initializers run before the constructor body, so the constructor's lookup always
        /// uses WinSpoolFactory.Instance; a value set later through WinSpoolImport is seen only by
        /// later calls.
        /// </summary>
        IWinSpool mWinspoolImport = WinSpoolFactory.Instance;

        /// <summary>
        /// プリンタ情報を指定してプリンタドライバ情報を保持するインスタンスを初期化します。
        /// </summary>
        /// <param name="pinfo">プリンタ情報</param>
        public PrinterDriverInfo(PrinterInfo pinfo)
        {
            mPrinterInfo = pinfo;

            // PrinterInfoからPipelineConfigファイルのパスを取得する
            // 例:"C:\Windows\System32\spool\DRIVERS\x64\3\WELTAREL000004701106\PipelineConfig.xml"
            string paths = GetPipelineConfigurationModuleName(pinfo.CompletePrinterName);
            // Windowsのドライバーパス
            mPrinterDriverPath = paths.Substring(0, paths.LastIndexOf('\\'));
            // Both parts are split at the last backslash, which neither part keeps: for
            // D:\drv\x\PipelineConfig.xml the directory is D:\drv\x and the name is
            // PipelineConfig.xml. A path with no backslash makes LastIndexOf return -1, and the
            // Substring above then throws.
            mPipelineConfigFileName = paths.Substring(paths.LastIndexOf('\\') + 1);
        }

        /// <summary>
        /// 現在のプリンタドライバーに含まれるフィルタ情報をリストで返す
        /// </summary>
        /// <returns>フィルタ情報のリスト（Elementの順番通りに並ぶ）</returns>
        public PrinterDriverPipelineFilterInfo[] GetFilterInfoCollection()
        {
            XmlTextReader reader = new XmlTextReader(PipelineConfigFilePath);
            // With no resolver, external references in the file are not fetched;
            // ExtractListFromXml closes this reader when it finishes.
            reader.XmlResolver = null;
            return ExtractListFromXml(reader, PrinterDriverPath).ToArray();
        }

        public static List<PrinterDriverPipelineFilterInfo> ExtractListFromXml(XmlTextReader pipelineconfig, string printerDriverPath)
        {
            List<PrinterDriverPipelineFilterInfo> infos = new List<PrinterDriverPipelineFilterInfo>();

            // Reads forward through the whole document, so filters are returned in file order.
            while (pipelineconfig.Read())
            {
                // FilterタグをFilterタグを決定する 
                if (pipelineconfig.Name.Equals(TAG_FILTER, StringComparison.OrdinalIgnoreCase) && pipelineconfig.NodeType == XmlNodeType.Element)
                {
                    // 子タグの要素を抽出
                    string dllname = pipelineconfig[TAG_DLL];
                    // Attribute lookup by name is case-sensitive, unlike the element name test
                    // above. A missing guid attribute gives null and new Guid throws, as it does
                    // for a malformed value. The filter name comes from an attribute that is also
                    // called filter.
                    Guid guid = new Guid(pipelineconfig[TAG_GUID]);
                    string filtername = pipelineconfig[TAG_FILTER];
                    // Input and output stay Guid.Empty when the filter has no such child; when
                    // there are several, the last one read wins.
                    Guid inputguid = Guid.Empty;
                    Guid outputguid = Guid.Empty;

                    XmlReader subreader = pipelineconfig.ReadSubtree();
                    while (subreader.Read())
                    {
                        if (subreader.Name.Equals(TAG_INPUT, StringComparison.OrdinalIgnoreCase) && subreader.NodeType == XmlNodeType.Element)
                        {
                            inputguid = new Guid(subreader[TAG_GUID]);
                        }
                        else if (subreader.Name.Equals(TAG_OUTPUT, StringComparison.OrdinalIgnoreCase) && subreader.NodeType == XmlNodeType.Element)
                        {
                            outputguid = new Guid(subreader[TAG_GUID]);
                        }
                    }
                    infos.Add(new PrinterDriverPipelineFilterInfo(dllname, printerDriverPath, filtername, guid, inputguid, outputguid));
                    // Closing the subtree reader leaves the outer reader on the filter's end tag,
                    // so a filter element nested inside another filter is never reported
                    // separately.
                    subreader.Close();
                }
            }
            pipelineconfig.Close();
            return infos;
        }

        // WindowsAPI::PrinterGetDriverから
        // 対象のプリンタのPipelineConfigファイルパスを取得する
        private string GetPipelineConfigurationModuleName(string printername)
        {
            // プリンタハンドラ
            IntPtr hPrinter = IntPtr.Zero;
            // ドライバ情報格納アドレス
            IntPtr pDriverInfo = IntPtr.Zero;
            // ドライバ情報格納用構造体
            DRIVER_INFO_3 driver_info;
            // ドライバ情報格納用構造体配置アドレス
            IntPtr pAddress;
            // 依存するプリンタファイル
            string dependence;
            // DLLファイルのパス
            string dllpath = null;

            try
            {
                // プリンタ名からハンドラを取得
                if (mWinspoolImport.OpenPrinter(printername, out hPrinter, IntPtr.Zero) != 0)
                {
                    // The first GetPrinterDriver call passes no buffer and a size of 0, so it only
                    // reports in cbNeeded the byte count needed for level 3 (DRIVER_INFO_3).
                    uint cbNeeded = 0u;         // 必要なバイト数
                    uint cbBuf = 0u;            // 構造体のサイズ

                    // ハンドルから必要なバイト数を取得
                    mWinspoolImport.GetPrinterDriver(hPrinter, null, 3, IntPtr.Zero, cbBuf, out cbNeeded);

                    cbBuf = cbNeeded;           // 必要なバイト数分の領域を用意
                    // 用意したバイト数をアンマネージドな変数にマッピング
                    pDriverInfo = Marshal.AllocHGlobal(Convert.ToInt32(cbBuf));

                    // The second call fills a buffer of that size; a nonzero result means success,
                    // and on failure dllpath stays null.
                    if (mWinspoolImport.GetPrinterDriver(hPrinter, null, 3, pDriverInfo, cbBuf, out cbNeeded) != 0)
                    {
                        // アンマネージドな変数を構造体にマッピング
                        driver_info = (DRIVER_INFO_3)Marshal.PtrToStructure(pDriverInfo, typeof(DRIVER_INFO_3));
                        
                        // 依存ファイル情報を格納した場所
                        pAddress = driver_info.pDependentFiles;
                        
                        // pDependentFiles points to a sequence of UTF-16 strings, each ending in a
                        // null character, with an empty string marking the end of the list.
                        while (true)
                        {
                            // 文字列にマッピング
                            dependence = Marshal.PtrToStringUni(pAddress);

                            // いずれかのファイルを格納しているフォルダを取得
                            if (dependence.EndsWith(WELTAREL.PrinterLib.Properties.Resources.PIPELINECONFIGurationModule, StringComparison.OrdinalIgnoreCase))
                            {
                                dllpath = dependence;
                                break;
                            }
                            // Reaching the empty terminating string means no dependent file
                            // matched the module name, and this is reported as an exception.
                            if (dependence.Length == 0)
                            {
                                throw new Exception(Properties.Resources.STR_ERROR_FILENOTFOUND_NAME);
                            }
                            // Steps past the string and its terminator at two bytes per character;
                            // for example, a 7-character name moves the pointer (7 + 1) * 2 = 16
                            // bytes.
                            pAddress = new IntPtr(pAddress.ToInt64() + (dependence.Length + 1) * 2);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // ドライバ格納用アドレスを開放
                if (pDriverInfo != IntPtr.Zero)
                {
                    // The finally block runs on success and on a throw, and releases the buffer
                    // and the printer handle only if they were obtained.
                    Marshal.FreeHGlobal(pDriverInfo);
                }
                // プリンタハンドルを開放
                if (hPrinter != IntPtr.Zero)
                {
                    mWinspoolImport.ClosePrinter(hPrinter);
                }
            }

            // Null when OpenPrinter or the second GetPrinterDriver call reports failure.
            return dllpath;
        }
    }
}
