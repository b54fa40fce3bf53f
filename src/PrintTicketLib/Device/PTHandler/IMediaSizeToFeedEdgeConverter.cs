using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketLib.Device.PTHandler
{
    /// <summary>
    /// 中とじ給紙方法予測インターフェース
    /// </summary>
    public interface IMediaSizeToFeedEdgeConverter
    {
        /// <summary>
        /// 給紙方法判定
        /// </summary>
        /// <param name="mediaSizeName">用紙サイズ名</param>
        /// <param name="mediaSizeNamespace">用紙サイズ名前空間</param>
        /// <returns>ファームウェア用給紙方法</returns>
        JobFeedDirectionSchema.EJobFeedDirectionOption GetFeedEdge(string mediaSizeName, string mediaSizeNamespace);
    }
}
