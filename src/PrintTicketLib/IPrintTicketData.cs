using System.Xml;

namespace PrintTicketLib
{
    /// <summary>
    /// スコープの範囲
    /// </summary>
    public enum EPrintTicketScope : int
    {
        /// <summary>
        /// Members run from narrowest to widest scope, page then document then job, with values 0,
        /// 1 and 2.
        /// </summary>
        PageScope,
        DocumentScope,
        JobScope
    }

    /// <summary>
    /// エラーコード
    /// </summary>
    public enum EPrintTicketResult : int
    {
        /// <summary>
        /// Success is 0, so a zeroed or default result reads as success.
        /// </summary>
        Success,
        /// <summary>
        /// Reported when the element a setting needs is not found in the ticket.
        /// </summary>
        Error_MissingElement,
    }

    /// <summary>
    /// xmlpropetyの取得を行う。
    /// </summary>
    public interface IPrintTicketData
    {
        /// <summary>
        /// 印刷用データに保存されている固有データをPropetyへセットする。
        /// </summary>
        /// <returns>成功E:true,失敗時E:false</returns>
        bool RetrieveFrom(XmlDocument printTicket);
        /// <summary>
        /// 印刷用データに保存されている固有データをPropetyへセットする。
        /// </summary>
        /// <returns>成功E:true,失敗時E:false</returns>
        bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result);
        /// <summary>
        /// Propetyから印刷用コンテナ構造へ適用する
        /// </summary>
        /// <returns>成功E:true,失敗時E:false</returns>
        bool ApplyTo(XmlDocument printTicket);
        /// <summary>
        /// Propetyから印刷用コンテナ構造へ適用する
        /// </summary>
        /// <returns>成功E:true,失敗時E:false</returns>
        bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result);
        /// <summary>
        /// Propetyを印刷構造から取り除く
        /// </summary>
        bool RemoveFrom(XmlDocument printTicket);
        /// <summary>
        /// Propetyを印刷構造から取り除く
        /// </summary>
        bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result);
    }
}
