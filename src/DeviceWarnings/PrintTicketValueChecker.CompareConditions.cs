using System.Globalization;
using WELTAREL.DeviceSimulation.PrvCstChecker;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;

namespace DeviceWarnings
{
    // CompareConditions: reads the feature's data from the page print settings (the argument only
    // picks the overload) and compares the value the feature names with the required one.
    internal partial class PrintTicketValueChecker
    {
        private bool CompareConditions(JobFoldingData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.JobFolding.ToString()); }
        private bool CompareConditions(JobPIFrontCoverData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.JobPIFrontCoverMode.ToString()); }
        private bool CompareConditions(JobPIBackCoverData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.JobPIBackCoverMode.ToString()); }
        private bool CompareConditions(JobLayoutData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.JobLayout.ToString()); }
        private bool CompareConditions(JobFrontCoverData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(feature == JobCoverSchema.JOBFRONTCOVERTRAY_FEATURE ? data.JobFrontCoverTray : data.JobFrontCoverMode.ToString()); }
        private bool CompareConditions(JobBackCoverData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(feature == JobCoverSchema.JOBBACKCOVERTRAY_FEATURE ? data.JobBackCoverTray : data.JobBackCoverMode.ToString()); }
        private bool CompareConditions(PageMediaSizeData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.PageMediaSize); }
        private bool CompareConditions(PageInputBinData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.PageInputBin); }
        private bool CompareConditions(PageCopiesData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.PageCopies.ToString(CultureInfo.InvariantCulture)); }
        private bool CompareConditions(JobFinishData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.JobFinish.ToString()); }
        private bool CompareConditions(JobPunchData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.JobPunch.ToString()); }
        private bool CompareConditions(JobNameData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.JobName); }
        private bool CompareConditions(DocumentCollateData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.DocumentCollate.ToString()); }
        private bool CompareConditions(JobOHPData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(feature == JobOHPSchema.JOBOHPOPTRAY_FEATURE ? data.OHPInterleaveTray : data.OHPInterleave.ToString()); }
        private bool CompareConditions(PageDuplexData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.PageDuplex.ToString()); }
        private bool CompareConditions(PageOrientationData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.Orientation.ToString()); }
        private bool CompareConditions(PageMediaTypeData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.PageMediaType); }
        private bool CompareConditions(PageOutputBinData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.PageOutputBin); }
        private bool CompareConditions(DocumentBindingEdgeData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.BindingEdge.ToString()); }
        private bool CompareConditions(JobCenterEraseData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.JobCenterErase.ToString()); }
        private bool CompareConditions(JobChapterData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.ChapterMode.ToString()); }
        private bool CompareConditions(JobDriverColorSelectData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.JobDriverColor.ToString()); }
        private bool CompareConditions(JobFeedDirectionData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.JobFeedDirectionMode.ToString()); }
        private bool CompareConditions(JobImageShiftData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.JobImageShift.ToString()); }
        private bool CompareConditions(JobMediaPrePunchedData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.JobMediaPrePunchedMode.ToString()); }
        private bool CompareConditions(JobTonerSaveData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.JobTonerSave.ToString()); }
        private bool CompareConditions(JobTwoColorData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(feature == JobTwoColorSchema.JOBTWOCOLORCOLOR_FEATURE ? data.TwoColorColor.ToString() : data.TwoColor.ToString()); }
        private bool CompareConditions(PageForceFrontSideData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.PageForceFrontSide.ToString()); }
        private bool CompareConditions(PageOutputColorData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.PageOutputColor.ToString()); }
        private bool CompareConditions(PageResolutionData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue((feature == PageResolutionSchema.PAGERESOLUTION_RESOLUTIONY_PROPERTY ? data.PageResolutionY : data.PageResolutionX).ToString(CultureInfo.InvariantCulture)); }
        private bool CompareConditions(JobMediaColorData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.JobMediaColor); }
        private bool CompareConditions(JobMediaWeightData data) { return pagePrintSettings.Get(out data) && data != null && CompareValue(data.JobMediaWeight); }

        /// <summary>
        /// Compares the ticket's value with the required value under the stored operator. Two
        /// numbers are compared as numbers, with every operator; other values only by Equals and
        /// NotEquals, as names. Any other operator gives false.
        /// </summary>
        private bool CompareValue(string ticketValue)
        {
            double ticketNumber = 0, requiredNumber = 0;
            bool numeric = double.TryParse(ticketValue, NumberStyles.Float, CultureInfo.InvariantCulture, out ticketNumber)
                && double.TryParse(this.value, NumberStyles.Float, CultureInfo.InvariantCulture, out requiredNumber);

            switch (this.logicalOperator)
            {
                case TokenTypes.Operator_Equals:
                    return numeric ? ticketNumber == requiredNumber : ticketValue == this.value;
                case TokenTypes.Operator_NotEquals:
                    return numeric ? ticketNumber != requiredNumber : ticketValue != this.value;
                case TokenTypes.Operator_LessThan:
                    return numeric && ticketNumber < requiredNumber;
                case TokenTypes.Operator_GreaterThan:
                    return numeric && ticketNumber > requiredNumber;
                case TokenTypes.Operator_LessThanOrEqual:
                case TokenTypes.Operator_EqualOrLessThan:
                    return numeric && ticketNumber <= requiredNumber;
                case TokenTypes.Operator_GreaterThanOrEqual:
                case TokenTypes.Operator_EqualOrGreaterThan:
                    return numeric && ticketNumber >= requiredNumber;
                default:
                    return false;
            }
        }
    }
}
