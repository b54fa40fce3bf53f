/*
 * Decides whether one PrintTicket setting meets a constraint made of a feature name, a value and a
 * logical operator. The constructor strips any namespace from the feature and the value with
 * TokenParser.StripNamespace, then stores them with the operator and the page print settings.
 * CheckPTValue matches the stripped feature against schema constants in a fixed order. For the
 * first match it builds a new settings-data object for that feature and passes it to
 * CompareConditions, whose result it returns. Nothing is cached between calls, so each check
 * starts from a new data object.
 */
using WELTAREL.DeviceSimulation.PrvCstChecker;
using WELTAREL.PrintTicketLib.Settings;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;

namespace DeviceWarnings
{
    // Checks whether a feature in the PrintTicket matches the constraint
    internal partial class PrintTicketValueChecker
    {
        /// <summary>
        /// Held without its namespace prefix and matched with C# string ==, which is ordinal and
        /// case-sensitive, so only an exact spelling selects a branch.
        /// </summary>
        private string feature;
        /// <summary>
        /// Stripped the same way as the feature, so the value is held in the same unprefixed form.
        /// </summary>
        private string value;
        /// <summary>
        /// Stored exactly as passed in; unlike the two strings, it gets no namespace handling.
        /// </summary>
        private TokenTypes logicalOperator;

        // this is passed to check if the PrintTicket has a feature
        // set to a designated value
        private WELTAREL.PrintTicketLib.Settings.IXpsPrintSettings pagePrintSettings;

        /// <summary>
        /// All four arguments are kept in fields; the constructor does no matching, so an unknown
        /// feature is not reported until CheckPTValue runs.
        /// </summary>
        public PrintTicketValueChecker(string feature, string value, TokenTypes logicalOperator, WELTAREL.PrintTicketLib.Settings.IXpsPrintSettings pagePrintSettings)
        {
            // The namespace is removed once here, so each comparison in CheckPTValue works on the
            // stripped name rather than on what the caller passed.
            this.feature = TokenParser.StripNamespace(feature);
            this.value = TokenParser.StripNamespace(value);
            this.logicalOperator = logicalOperator;
            // Only the interface reference is stored, so later changes to the settings object are
            // seen by later checks.
            this.pagePrintSettings = pagePrintSettings;
        }

        /// <summary>
        /// This method takes the feature stored in this class 
        /// and uses that to pick the settings data for that feature.
        /// 
        /// The value of the feature is then compared to the value
        /// stored in this class and a bool is returned based on
        /// whether the comparison evaluates to true or false.
        /// 
        /// An unknown feature returns false.
        /// </summary>
        public bool CheckPTValue()
        {
            // Only one branch in the chain can run; the first constant that equals the feature
            // decides which data class is used.
            bool returnValue = false;

            if (this.feature == JobFoldingSchema.JOBFOLDING_FEATURE) 
             {
                // Each branch builds a new data object on every call; no data object is kept in a
                // field or reused.
                returnValue = CompareConditions(new JobFoldingData());
             }
            else if (this.feature == JobPICoverSchema.JOBPIFRONTCOVER_FEATURE) 
            {
                returnValue = CompareConditions(new JobPIFrontCoverData());
             }
             else if (this.feature == JobPICoverSchema.JOBPIBACKCOVER_FEATURE) 
             {
                returnValue = CompareConditions(new JobPIBackCoverData());
             }
            else if (this.feature == JobLayoutSchema.JOBLAYOUT_FEATURE) 
            {
                returnValue = CompareConditions(new JobLayoutData());
             }
             else if (this.feature == JobCoverSchema.JOBFRONTCOVERMODE_FEATURE
                 || this.feature == JobCoverSchema.JOBFRONTCOVERTRAY_FEATURE) 
             {
                // The mode feature and the tray feature share one data class, so a constraint on
                // either one goes through the same JobFrontCoverData comparison.
                returnValue = CompareConditions(new JobFrontCoverData());
             }
             else if (this.feature == PageMediaSizeSchema.PAGEMEDIASIZE_FEATURE) 
             {
                returnValue = CompareConditions(new PageMediaSizeData());
             }
             else if (this.feature == PageInputBinSchema.PAGEINPUTBIN_FEATURE) 
             {
                returnValue = CompareConditions(new PageInputBinData());
             }
             else if (this.feature == PageCopiesSchema.PAGECOPIES_FEATURE)
             {
                 returnValue = CompareConditions(new PageCopiesData());
             }
             else if (this.feature == JobFinishSchema.JOBFINISH_FEATURE) 
             {
                returnValue = CompareConditions(new JobFinishData());
             }
            else if (this.feature == JobPunchSchema.JOBPUNCH_FEATURE) 
            {
                returnValue = CompareConditions(new JobPunchData());
            }
            else if (this.feature == JobNameSchema.JOBNAME_FEATURE) 
            {
                returnValue = CompareConditions(new JobNameData());
            }
             else if (this.feature == DocumentCollateSchema.DOCUMENTCOLLATE_FEATURE) 
             {
                returnValue = CompareConditions(new DocumentCollateData());
             }
             else if (this.feature == JobCoverSchema.JOBBACKCOVERMODE_FEATURE
                 || this.feature == JobCoverSchema.JOBBACKCOVERTRAY_FEATURE) 
             {
                // As with the front cover, both the back cover mode and the back cover tray lead
                // to JobBackCoverData.
                returnValue = CompareConditions(new JobBackCoverData());
             }
             else if (this.feature == JobOHPSchema.JOBOHPINTERLEAVE_FEATURE
                 || this.feature == JobOHPSchema.JOBOHPOPTRAY_FEATURE) 
             {
                // Both the interleave feature and the tray feature use one JobOHPData object.
                returnValue = CompareConditions(new JobOHPData());
             }
             else if (this.feature == PageDuplexSchema.PAGEDUPLEX_FEATURE) 
             {
                returnValue = CompareConditions(new PageDuplexData());
             }
             else if (this.feature == PageOrientationDataSchema.ORIENTATION_FEATURE) 
             {
                returnValue = CompareConditions(new PageOrientationData());
             }
             else if (this.feature == PageMediaTypeSchema.PAGEMEDIATYPE_FEATURE) 
             {
                returnValue = CompareConditions(new PageMediaTypeData());
             }
             else if (this.feature == PageOutputBinSchema.PAGEOUPUTBIN_FEATURE) 
             {
                returnValue = CompareConditions(new PageOutputBinData());
            }
            else if (this.feature == DocumentBindingEdgeSchema.DOCUMENTBINDING_FEATURE) 
            {
                returnValue = CompareConditions(new DocumentBindingEdgeData());
            }
             else if (this.feature == JobCenterEraseSchema.JOBCENTERERASE_FEATURE) 
             {
                returnValue = CompareConditions(new JobCenterEraseData());
             }
             else if (this.feature == JobChapterSchema.JOBCHAPTER_FEATURE) 
             {
                returnValue = CompareConditions(new JobChapterData());
             }
             else if (this.feature == JobDriverColorSelectSchema.JOBDRIVERCOLORSELECT_FEATURE)
             {
                 returnValue = CompareConditions(new JobDriverColorSelectData());
             }
             else if (this.feature == JobFeedDirectionSchema.JOBFEEDDIRECTION_FEATURE) 
             {
                returnValue = CompareConditions(new JobFeedDirectionData());
             }
             else if (this.feature == JobImageShiftSchema.JOBIMAGESHIFT_FEATURE) 
             {
                returnValue = CompareConditions(new JobImageShiftData());
             }
             else if (this.feature == JobMediaPrePunchedSchema.JOBMEDIAPREPUNCHED_FEATURE) 
             {
                returnValue = CompareConditions(new JobMediaPrePunchedData());
             }
             else if (this.feature == JobTonerSaveSchema.JOBTONERSAVE_FEATURE) 
             {
                returnValue = CompareConditions(new JobTonerSaveData());
             }
            else if (this.feature == JobTwoColorSchema.JOBTWOCOLOR_FEATURE
                || this.feature == JobTwoColorSchema.JOBTWOCOLORCOLOR_FEATURE)
            {
                // The two-colour feature and its colour feature both reach JobTwoColorData.
                returnValue = CompareConditions(new JobTwoColorData());
            }
            else if (this.feature == PageForceFrontSideSchema.PAGEFORCEFRONTSIDE_FEATURE) 
            {
                returnValue = CompareConditions(new PageForceFrontSideData());
            }
            else if (this.feature == PageOutputColorSchema.PAGEOUTPUTCOLOR_FEATURE) 
            {
                returnValue = CompareConditions(new PageOutputColorData());
             }
             else if (this.feature == PageResolutionSchema.PAGERESOLUTION_RESOLUTIONX_PROPERTY ||
                 this.feature == PageResolutionSchema.PAGERESOLUTION_RESOLUTIONY_PROPERTY)
             {
                 // This branch matches on the two resolution property constants rather than a
                 // feature constant, so a constraint naming either the X or the Y resolution
                 // selects PageResolutionData.
                 returnValue = CompareConditions(new PageResolutionData());
             }
             else if (this.feature == JobMediaColorSchema.JOBMEDIACOLOR_FEATURE)
             {
                 returnValue = CompareConditions(new JobMediaColorData());
             }
             else if (this.feature == JobMediaWeightSchema.JOBMEDIAWEIGHT_FEATURE)
             {
                 returnValue = CompareConditions(new JobMediaWeightData());
             }
            
            // If no constant matched, returnValue still holds false and CompareConditions is never
            // called.
            return returnValue;
        }
    }
}
