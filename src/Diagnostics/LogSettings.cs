namespace Diagnostics
{
    /// <summary>
    /// ログ出力の設定
    /// </summary>
    internal sealed class LogSettings
    {
        public LogSettings()
        {
        }

        /// <summary>
        /// ログの出力レベル
        /// </summary>
        private static LogSeverity logLevel = LogSeverity.INFO;

        /// <summary>
        /// 排他制御用オブジェクト
        /// </summary>
        private static object lockObject = new object();
    }
}
