/*
 * Declares a delegate that returns a print ticket as an XmlDocument, and an interface that reads
 * print settings into data structs through overloaded Get methods. Each overload is chosen by the
 * type of its out parameter, so a caller picks the setting group by declaring a variable of that
 * struct type. Every overload also returns a bool. Nothing in the interface refers to the
 * delegate.
 */
using PrintTicketLib.Device;
using PrintTicketLib.TalbeDex;
using PrintTicketLib.Device.PrintSettingsData;

namespace WELTAREL.PrintTicketLib.Settings
{
    /// <summary>
    /// ドライバからプリントチケットを取得するのに使用する
    /// </summary>
    public delegate System.Xml.XmlDocument GetPrintTicketDelegate();

    /// <summary>
    /// KMOIDにより取得できる項目をひとまとめにしてstructにて取得する。
    /// </summary>
    public interface IXpsPrintSettings
    {
        /// <summary>
        /// 表紙を印刷。
        /// </summary>
        bool Get(out JobFrontCoverData data);
        /// <summary>
        /// 裏表紙。
        /// </summary>
        bool Get(out JobBackCoverData data);
        /// <summary>
        /// Media colour, media weight and the PI front and back covers each have their own struct
        /// and overload.
        /// </summary>
        bool Get(out JobMediaColorData data);
        bool Get(out JobMediaWeightData data);
        bool Get(out JobPIFrontCoverData data);
        bool Get(out JobPIBackCoverData data);
        /// <summary>
        /// チャプターにより印刷.
        /// </summary>
        bool Get(out JobChapterData data);
        bool Get(out JobOHPData data);
        bool Get(out JobPerPageSetCollectionData data);
        bool Get(out JobFinishData data);
        bool Get(out JobFoldingData data);
        bool Get(out JobCenterEraseData data);
        bool Get(out JobPunchData data);
        bool Get(out JobTwoColorData data);
        bool Get(out JobLayoutData data);
        bool Get(out JobTonerSaveData data);
        bool Get(out JobImageShiftData data);
        bool Get(out JobMediaPrePunchedData data);
        bool Get(out JobFeedDirectionData data);
        /// <summary>
        /// Page-level and document-level structs sit beside the job-level ones, and the out type
        /// alone keeps them apart.
        /// </summary>
        bool Get(out PerPageData data);
        bool Get(out JobNameData data);
        bool Get(out JobDriverColorSelectData data);
        bool Get(out DocumentBindingEdgeData data);
        bool Get(out DocumentCollateData data);
        bool Get(out PageDuplexData data);
        bool Get(out PageForceFrontSideData data);
        bool Get(out PageInputBinData data);
        bool Get(out PageMediaSizeData data);
        bool Get(out PageCustomMediaSizeData data);
        bool Get(out PageMediaTypeData data);
        bool Get(out PageOrientationData data);
        bool Get(out PageOutputBinData data);
        bool Get(out PageOutputColorData data);
        bool Get(out PageCopiesData data);
        bool Get(out PageResolutionData data);
        /// <summary>
        /// SybeTecData is read through the same out-parameter pattern.
        /// </summary>
        bool Get(out SybeTecData data);
    }
}
