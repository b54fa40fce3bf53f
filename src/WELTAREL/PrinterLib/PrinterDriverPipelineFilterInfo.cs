/*
 * Holds one pipeline filter entry read from the driver's configuration: the plug-in DLL name, the
 * driver directory it sits in, the filter name, and the filter, input and output type GUIDs. The
 * constructor sets every value once and the properties expose them read-only. The DLL's full path
 * is built on demand from the directory and the file name.
 */
using System;
using System.Runtime.InteropServices;

namespace WELTAREL.PrinterLib
{
    /// <summary>
    /// Pipelineフィルター情報を保持する
    /// </summary>
    public class PrinterDriverPipelineFilterInfo
    {
        //-----------------------------
        // メンバフィールド
        //-----------------------------
        // ドライバ上のDLLファイル名
        private string mDllFileName;
        
        // プリンタドライバーパス
        private string mPrinterDriverPath;

        // フィルター名
        private string mFilterName;

        // フィルター固有のGUID
        private Guid mFilterGuid;

        // 入力タイプ
        private Guid mInputTypeGuid;

        // 処理後タイプ
        private Guid mOutputTypeGuid;

        //-----------------------------
        // プロパティ
        //-----------------------------
        /// <summary>
        /// フィルター名を表す文字列
        /// </summary>
        public string FilterName
        {
            get { return mFilterName; }
        }

        /// <summary>
        /// プリンタドライバ上のDLLファイル名
        /// </summary>
        public string DllFileName
        {
            get { return mDllFileName; }
        }

        /// <summary>
        /// プリンタドライバに含まれるフィルタプラグインDLLのファイルパス
        /// </summary>
        public string DllFilePath
        {
            // Rebuilt on each read with the same FORMAT_DRIVER_FILEPATH pattern that
            // PrinterDriverInfo uses for the configuration file, so both paths resolve against the
            // same driver directory.
            get { return string.Format(WELTAREL.PrinterLib.Properties.Resources.FORMAT_DRIVER_FILEPATH, mPrinterDriverPath, mDllFileName); }
        }

        /// <summary>
        /// フィルター固有のGUIDの値
        /// </summary>
        public Guid FilterGuid
        {
            get { return mFilterGuid; }
        }

        /// <summary>
        /// 入力タイプを表すGUIDの値
        /// </summary>
        public Guid InputTypeGuid
        {
            get { return mInputTypeGuid; }
        }

        /// <summary>
        /// 処理後タイプを表すGUIDの値
        /// </summary>
        public Guid OutputTypeGuid
        {
            get { return mOutputTypeGuid; }
        }

        //--------------------
        // コンストラクタ
        //--------------------
        /// <summary>
        /// filterプロパティを指定して
        /// 指定したPipelineフィルタ情報を保持するインスタンスを初期化します。
        /// </summary>
        /// <param name="dllname">フィルターのファイル名</param>
        /// <param name="driverpath">フィルターのディレクトリパス</param>
        /// <param name="filtername">フィルター名</param>
        /// <param name="guid">フィルター固有のGUID</param>
        /// <param name="inputtypeguid">入力タイプのGUID</param>
        /// <param name="outputtypeguid">処理後タイプのGUID</param>
        public PrinterDriverPipelineFilterInfo(string dllname, string driverpath, string filtername, Guid guid, Guid inputtypeguid, Guid outputtypeguid)
        {
            // Values are stored as given, with no checks. The input and output GUIDs are
            // Guid.Empty when the configuration had no matching child element. The strings are
            // null when ExtractListFromXml found the attribute missing.
            mDllFileName = dllname;
            mPrinterDriverPath = driverpath;
            mFilterName = filtername;
            mFilterGuid = guid;
            mInputTypeGuid = inputtypeguid;
            mOutputTypeGuid = outputtypeguid;
        }
    }
}
