using System;
using PrintTicketLib;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;

namespace DeviceWarnings
{
	// ApplyValue: the argument picks the feature's settings data; its current values are read from
	// the ticket, the value the feature names is set to featureValue and the data is written back.
	// An option is found by its enum member's name; a value that names no option, or no number
	// where one is needed, leaves the ticket unchanged.
	partial class FeatureValueApplier
	{
		void ApplyValue(JobFoldingData data) { ApplyOption<JobFoldingSchema.EJobFoldingOption>(data, o => data.JobFolding = o); }
		void ApplyValue(JobLayoutData data) { ApplyOption<JobLayoutSchema.EJobLayoutOption>(data, o => data.JobLayout = o); }
		void ApplyValue(JobFrontCoverData data) { if (featureName == JobCoverSchema.JOBFRONTCOVERTRAY_FEATURE) Apply(data, () => data.JobFrontCoverTray = featureValue); else ApplyOption<JobCoverSchema.EJobCoverModeOption>(data, o => data.JobFrontCoverMode = o); }
		void ApplyValue(JobBackCoverData data) { if (featureName == JobCoverSchema.JOBBACKCOVERTRAY_FEATURE) Apply(data, () => data.JobBackCoverTray = featureValue); else ApplyOption<JobCoverSchema.EJobCoverModeOption>(data, o => data.JobBackCoverMode = o); }
		void ApplyValue(JobFinishData data) { ApplyOption<JobFinishSchema.EJobFinishOption>(data, o => data.JobFinish = o); }
		void ApplyValue(JobPunchData data) { ApplyOption<JobPunchSchema.EJobPunchOption>(data, o => data.JobPunch = o); }
		void ApplyValue(JobPIFrontCoverData data) { ApplyOption<JobPICoverSchema.EJobPICoverModeOption>(data, o => data.JobPIFrontCoverMode = o); }
		void ApplyValue(JobPIBackCoverData data) { ApplyOption<JobPICoverSchema.EJobPICoverModeOption>(data, o => data.JobPIBackCoverMode = o); }
		void ApplyValue(PageCopiesData data) { int n; if (int.TryParse(featureValue, out n)) Apply(data, () => data.PageCopies = n); }
		void ApplyValue(DocumentBindingEdgeData data) { ApplyOption<DocumentBindingEdgeSchema.EDocumentBindingOption>(data, o => data.BindingEdge = o); }
		void ApplyValue(DocumentCollateData data) { ApplyOption<DocumentCollateSchema.EDocumentCollateOption>(data, o => data.DocumentCollate = o); }
		void ApplyValue(JobCenterEraseData data) { ApplyOption<JobCenterEraseSchema.EJobCenterEraseOption>(data, o => data.JobCenterErase = o); }
		void ApplyValue(JobChapterData data) { ApplyOption<JobChapterSchema.EJobChapterOption>(data, o => data.ChapterMode = o); }
		void ApplyValue(JobDriverColorSelectData data) { ApplyOption<JobDriverColorSelectSchema.EJobDriverColorSelectOption>(data, o => data.JobDriverColor = o); }
		void ApplyValue(JobFeedDirectionData data) { ApplyOption<JobFeedDirectionSchema.EJobFeedDirectionOption>(data, o => data.JobFeedDirectionMode = o); }
		void ApplyValue(JobImageShiftData data) { ApplyOption<JobImageShiftSchema.EJobImageShiftOption>(data, o => data.JobImageShift = o); }
		void ApplyValue(JobMediaColorData data) { Apply(data, () => data.JobMediaColor = featureValue); }
		void ApplyValue(JobMediaPrePunchedData data) { ApplyOption<JobMediaPrePunchedSchema.EJobMediaPrePunchedOption>(data, o => data.JobMediaPrePunchedMode = o); }
		void ApplyValue(JobOHPData data) { if (featureName == JobOHPSchema.JOBOHPOPTRAY_FEATURE) Apply(data, () => data.OHPInterleaveTray = featureValue); else ApplyOption<JobOHPSchema.EJobOHPInterleaveOption>(data, o => data.OHPInterleave = o); }
		void ApplyValue(JobTonerSaveData data) { ApplyOption<JobTonerSaveSchema.EJobTonerSaveOption>(data, o => data.JobTonerSave = o); }
		void ApplyValue(JobTwoColorData data) { if (featureName == JobTwoColorSchema.JOBTWOCOLORCOLOR_FEATURE) ApplyOption<JobTwoColorSchema.EJobTwoColorColorOption>(data, o => data.TwoColorColor = o); else ApplyOption<JobTwoColorSchema.EJobTwoColorOption>(data, o => data.TwoColor = o); }
		void ApplyValue(PageDuplexData data) { ApplyOption<PageDuplexSchema.EPageDuplexOption>(data, o => data.PageDuplex = o); }
		void ApplyValue(PageForceFrontSideData data) { ApplyOption<PageForceFrontSideSchema.EPageForceFrontSideOption>(data, o => data.PageForceFrontSide = o); }
		void ApplyValue(PageMediaTypeData data) { Apply(data, () => data.PageMediaType = featureValue); }
		void ApplyValue(PageOrientationData data) { ApplyOption<PageOrientationDataSchema.EOrientationOption>(data, o => data.Orientation = o); }
		void ApplyValue(PageOutputBinData data) { Apply(data, () => data.PageOutputBin = featureValue); }
		void ApplyValue(PageOutputColorData data) { ApplyOption<PageOutputColorSchema.EPageOutputColorOption>(data, o => data.PageOutputColor = o); }
		void ApplyValue(PageResolutionData data) { int n; if (int.TryParse(featureValue, out n)) Apply(data, () => { if (featureName == PageResolutionSchema.PAGERESOLUTION_RESOLUTIONY_PROPERTY) data.PageResolutionY = n; else data.PageResolutionX = n; }); }
		void ApplyValue(PageInputBinData data) { Apply(data, () => data.PageInputBin = featureValue); }
		void ApplyValue(JobNameData data) { Apply(data, () => data.JobName = featureValue); }
		void ApplyValue(PageMediaSizeData data) { Apply(data, () => data.PageMediaSize = featureValue); }
		void ApplyValue(JobMediaWeightData data) { Apply(data, () => data.JobMediaWeight = featureValue); }

		void ApplyOption<TOption>(IPrintTicketData data, Action<TOption> set) where TOption : struct { TOption option; if (Enum.TryParse(featureValue, out option)) Apply(data, () => set(option)); }
		void Apply(IPrintTicketData data, Action set) { data.RetrieveFrom(printTicket); set(); data.ApplyTo(printTicket); }
	}
}
