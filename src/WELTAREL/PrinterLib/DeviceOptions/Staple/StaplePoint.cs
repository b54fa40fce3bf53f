namespace WELTAREL.PrinterLib.DeviceOptions.Staple
{
    /// <summary>
    /// ステープル・中綴じ・クランプフィニッシャーオプションで使用する値クラス
    /// </summary>
    public class StaplePoint
    {
        /// <summary>
        /// 位置・長さ
        /// </summary>
        private double mValue;

        /// <summary>
        /// 位置ズレ
        /// </summary>
        private double mErrorMargin;

        /// <summary>
        /// 位置・長さを取得する
        /// </summary>
        public double Value
        {
            get { return mValue; }
        }

        /// <summary>
        /// 位置ズレを取得する
        /// </summary>
        public double ErrorMargin
        {
            get { return mErrorMargin; }
        }

        /// <summary>
        /// 指定する値、位置ズレでオブジェクトを初期化する
        /// </summary>
        /// <param name="value">位置・長さ</param>
        /// <param name="errorMargin">位置ズレ</param>
        public StaplePoint(double value, double errorMargin)
        {
            // Immutable once built. The value and margin can only be set through this constructor.
            mValue = value;
            mErrorMargin = errorMargin;
        }
    }
}
