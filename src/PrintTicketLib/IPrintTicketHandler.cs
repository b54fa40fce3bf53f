namespace PrintTicketLib
{
    /// <summary>
    /// 印刷設定の取得を行う
    /// </summary>
    /// <typeparam name="T">Jobパラメータ</typeparam>
    public interface IPrintTicketHandler<T>
    {
        /// <summary>
        /// 印刷設定からオプションデータを取得する
        /// </summary>
        /// <param name="data">オプションデータ</param>
        void Get(ref T data);

        /// <summary>
        /// 印刷設定へオプションデータを設定する
        /// </summary>
        /// <param name="data">オプションデータ</param>
        void Set(ref T data);

        /// <summary>
        /// 印刷設定からオプションを削除する
        /// </summary>
        void Delete();
    }
}
