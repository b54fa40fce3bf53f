namespace WELTAREL.PrinterLib.DeviceOptions.Punch
{
    /// <summary>
    /// パンチフィニッシャーオプションのパンチ位置を表すクラス
    /// </summary>
    public class PunchHolePosition
    {
        /// <summary>
        /// パンチ位置計算式
        /// </summary>
        private string mPositionExpression;

        /// <summary>
        /// パンチ位置
        /// </summary>
        private double mPosition;

        /// <summary>
        /// パンチ時の位置ズレ
        /// </summary>
        private ulong mPositionErrorMargin;

        /// <summary>
        /// 各プロパティを0で初期化する
        /// </summary>
        public PunchHolePosition()
        {
        }

        /// <summary>
        /// パンチ位置計算式を取得/設定する
        /// </summary>
        public string PositionExpression
        {
            // The expression is kept as text. Position holds its evaluated result separately, and
            // nothing here keeps the two in sync.
            get { return mPositionExpression; }
            set { mPositionExpression = value; }
        }

        /// <summary>
        /// パンチ位置を取得/設定する
        /// </summary>
        public double Position
        {
            get { return mPosition; }
            set { mPosition = value; }
        }

        /// <summary>
        /// パンチ時の位置ズレを取得/設定する
        /// </summary>
        public ulong PositionErrorMargin
        {
            // Unsigned, so a negative margin cannot be stored.
            get { return mPositionErrorMargin; }
            set { mPositionErrorMargin = value; }
        }
    }
}
