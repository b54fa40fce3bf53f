/*
 * Turns one feature name and value into an update of a print ticket. The constructor strips any
 * namespace prefix from both strings and keeps the ticket, and SetPTValue picks the settings data
 * object that matches the feature name and passes it to ApplyValue. The match is plain string
 * equality tried in a fixed order, so the first equal branch wins, and a name that matches no
 * branch changes nothing.
 */
using System.Xml;
using PrintTicketLib.Device;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;

namespace DeviceWarnings
{
	partial class FeatureValueApplier
	{
		/// <summary>
		/// featureName and featureValue hold the results of TokenParser.StripNamespace, which is
		/// what SetPTValue compares against the schema constants; printTicket is the XmlDocument
		/// reference passed to the constructor.
		/// </summary>
		string featureName, featureValue; XmlDocument printTicket;
		public FeatureValueApplier(string feature, string value, XmlDocument pt) { featureName = TokenParser.StripNamespace(feature); featureValue = TokenParser.StripNamespace(value); printTicket = pt; }
		/// <summary>
		/// A fresh data object is created on every call, so repeated calls share no state through
		/// this method.
		/// </summary>
		public void SetPTValue()
		{
			// Order matters: JOBFRONTCOVERMODE_FEATURE is tested here and again in the later
			// front-cover pair, so that later branch is reached only for
			// JOBFRONTCOVERTRAY_FEATURE, and both lead to JobFrontCoverData. Several entries
			// accept two names for one data type: back-cover mode and tray, the two OHP names, the
			// two two-color names, and the X and Y resolution properties, which are property
			// constants rather than feature constants.
			if (featureName == JobFoldingSchema.JOBFOLDING_FEATURE) ApplyValue(new JobFoldingData());
			else if (featureName == JobLayoutSchema.JOBLAYOUT_FEATURE) ApplyValue(new JobLayoutData());
			else if (featureName == JobCoverSchema.JOBFRONTCOVERMODE_FEATURE) ApplyValue(new JobFrontCoverData());
			else if (featureName == JobFinishSchema.JOBFINISH_FEATURE) ApplyValue(new JobFinishData());
			else if (featureName == JobPunchSchema.JOBPUNCH_FEATURE) ApplyValue(new JobPunchData());
			else if (featureName == JobPICoverSchema.JOBPIFRONTCOVER_FEATURE) ApplyValue(new JobPIFrontCoverData());
			else if (featureName == JobPICoverSchema.JOBPIBACKCOVER_FEATURE) ApplyValue(new JobPIBackCoverData());
			else if (featureName == PageCopiesSchema.PAGECOPIES_FEATURE) ApplyValue(new PageCopiesData());
			else if (featureName == DocumentBindingEdgeSchema.DOCUMENTBINDING_FEATURE) ApplyValue(new DocumentBindingEdgeData());
			else if (featureName == DocumentCollateSchema.DOCUMENTCOLLATE_FEATURE) ApplyValue(new DocumentCollateData());
			else if (featureName == JobCoverSchema.JOBBACKCOVERMODE_FEATURE
				|| featureName == JobCoverSchema.JOBBACKCOVERTRAY_FEATURE) ApplyValue(new JobBackCoverData());
			else if (featureName == JobCoverSchema.JOBFRONTCOVERMODE_FEATURE
				|| featureName == JobCoverSchema.JOBFRONTCOVERTRAY_FEATURE) ApplyValue(new JobFrontCoverData());
			else if (featureName == JobCenterEraseSchema.JOBCENTERERASE_FEATURE) ApplyValue(new JobCenterEraseData());
			else if (featureName == JobChapterSchema.JOBCHAPTER_FEATURE) ApplyValue(new JobChapterData());
			else if (featureName == JobDriverColorSelectSchema.JOBDRIVERCOLORSELECT_FEATURE) ApplyValue(new JobDriverColorSelectData());
			else if (featureName == JobFeedDirectionSchema.JOBFEEDDIRECTION_FEATURE) ApplyValue(new JobFeedDirectionData());
			else if (featureName == JobImageShiftSchema.JOBIMAGESHIFT_FEATURE) ApplyValue(new JobImageShiftData());
			else if (featureName == JobMediaColorSchema.JOBMEDIACOLOR_FEATURE) ApplyValue(new JobMediaColorData());
			else if (featureName == JobMediaPrePunchedSchema.JOBMEDIAPREPUNCHED_FEATURE) ApplyValue(new JobMediaPrePunchedData());
			else if (featureName == JobOHPSchema.JOBOHPINTERLEAVE_FEATURE
				|| featureName == JobOHPSchema.JOBOHPOPTRAY_FEATURE) ApplyValue(new JobOHPData());
			else if (featureName == JobTonerSaveSchema.JOBTONERSAVE_FEATURE) ApplyValue(new JobTonerSaveData());
			else if (featureName == JobTwoColorSchema.JOBTWOCOLOR_FEATURE
				|| featureName == JobTwoColorSchema.JOBTWOCOLORCOLOR_FEATURE) ApplyValue(new JobTwoColorData());
			else if (featureName == PageDuplexSchema.PAGEDUPLEX_FEATURE) ApplyValue(new PageDuplexData());
			else if (featureName == PageForceFrontSideSchema.PAGEFORCEFRONTSIDE_FEATURE) ApplyValue(new PageForceFrontSideData());
			else if (featureName == PageMediaTypeSchema.PAGEMEDIATYPE_FEATURE) ApplyValue(new PageMediaTypeData());
			else if (featureName == PageOrientationDataSchema.ORIENTATION_FEATURE) ApplyValue(new PageOrientationData());
			else if (featureName == PageOutputBinSchema.PAGEOUPUTBIN_FEATURE) ApplyValue(new PageOutputBinData());
			else if (featureName == PageOutputColorSchema.PAGEOUTPUTCOLOR_FEATURE) ApplyValue(new PageOutputColorData());
			else if (featureName == PageResolutionSchema.PAGERESOLUTION_RESOLUTIONX_PROPERTY
				|| featureName == PageResolutionSchema.PAGERESOLUTION_RESOLUTIONY_PROPERTY) ApplyValue(new PageResolutionData());
			else if (featureName == PageInputBinSchema.PAGEINPUTBIN_FEATURE) ApplyValue(new PageInputBinData());
			else if (featureName == JobNameSchema.JOBNAME_FEATURE) ApplyValue(new JobNameData());
			else if (featureName == PageMediaSizeSchema.PAGEMEDIASIZE_FEATURE) ApplyValue(new PageMediaSizeData());
			else if (featureName == JobMediaWeightSchema.JOBMEDIAWEIGHT_FEATURE) ApplyValue(new JobMediaWeightData());
		}
	}
}
