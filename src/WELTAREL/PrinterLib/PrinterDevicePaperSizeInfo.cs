namespace WELTAREL.PrinterLib
{
    /// <summary>
    /// DLL 用紙サイズ情報を保持する
    /// </summary>
    public class PrinterDevicePaperSizeInfo
    {
        /// <summary>
        /// 名前空間
        /// </summary>
        private string mNamespace;

        /// <summary>
        /// 用紙サイズ名
        /// </summary>
        private string mPaperSizeName;

        /// <summary>
        /// 用紙の幅(μm単位)
        /// </summary>
        private int mWidth;

        /// <summary>
        /// 用紙の高さ(μm単位)
        /// </summary>
        private int mHeight;

        /// <summary>
        /// 本クラスの各プロパティを0で初期化する。
        /// </summary>
        public PrinterDevicePaperSizeInfo() { }

        /// <summary>
        /// 名前空間を取得/設定する
        /// </summary>
        public string Namespace
        {
            get { return mNamespace; }
            set { mNamespace = value; }
        }

        /// <summary>
        /// 用紙サイズ名を取得/設定する
        /// </summary>
        public string PaperSizeName
        {
            get { return mPaperSizeName; }
            set { mPaperSizeName = value; }
        }

        /// <summary>
        /// 用紙の幅を取得/設定する(μm単位)
        /// </summary>
        public int Width
        {
            // Width in microns. For example, a sheet 210 mm wide is stored as 210000.
            get { return mWidth; }
            set { mWidth = value; }
        }

        /// <summary>
        /// 用紙の高さを取得/設定する(μm単位)
        /// </summary>
        public int Height
        {
            // Height in microns, in the same unit as Width.
            get { return mHeight; }
            set { mHeight = value; }
        }
    }
}
