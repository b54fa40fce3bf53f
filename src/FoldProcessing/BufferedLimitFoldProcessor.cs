/*
 * Applies fold processing to a stream of preview sheets and enforces a sheet-count limit taken
 * from the finisher's fold limitation. Each sheet arrives through ProcessDocumentPart, which sets
 * up document state once, on the first sheet, and forwards whatever GetProcessedDocumentSheet
 * returns. CheckIfValidForFoldProcess throws a FoldException for the first failed condition and
 * keeps the smallest sheet-count limit seen in minSheetCountLimit. For page-unit folding,
 * FinalizeDocument groups the buffered sheets, processes them in two passes and sends exactly one
 * of the two resulting sequences to the consumer.
 */
#region Using directives

using System.Collections.ObjectModel;
using WELTAREL.DeviceSimulation.Operators.PrinterFinisher;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib;
using WELTAREL.PrinterLib.DeviceOptions.Fold;
using WELTAREL.XpsDocument;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;
using EJobFoldingOption = PrintTicketLib.Device.PrintTicketSchema.JobFoldingSchema.EJobFoldingOption;
using EJobFoldingTypeOption = PrintTicketLib.Device.PrintTicketSchema.JobFoldingSchema.EJobFoldingTypeOption;
#endregion

namespace FoldProcessing {
	internal partial class BufferedLimitFoldProcessor : FoldProcessorBase {
		private bool isFoldPending;
		private bool isFirstSheet = true;
		/// <summary>
		/// Zero means no limit recorded yet; each lookup lowers it to the smallest nonzero limit,
		/// e.g. limits 50 then 30 leave 30, and a later 40 keeps 30.
		/// </summary>
		private ulong minSheetCountLimit;
		private FoldLimitSetting foldLimitSetting;
		/// <summary>
		/// Sheet groups built by PageGrouper in FinalizeDocument, replayed group by group in the
		/// second pass.
		/// </summary>
		private Collection<Collection<IWritablePreviewDocumentSheet>> foldedSheetGroups;
		private bool hasGroupedPages;
		/// <summary>
		/// True only during FinalizeDocument's first pass over all buffered sheets; cleared before
		/// the grouped pass runs.
		/// </summary>
		private bool isSendingGroupedPages;
		private MediaSizeSetting sheetMediaSizeSetting;

		/// <summary>
		/// Source list for FinalizeDocument's grouping and its first pass.
		/// </summary>
		private Collection<IWritablePreviewDocumentSheet> allDocumentSheets = new Collection<IWritablePreviewDocumentSheet>();
		public BufferedLimitFoldProcessor(IDeviceDocumentConsumer consumer, IXpsDocumentModel xpsDocumentModel, IPrinterDeviceInfo printerDeviceInfo, IPrinterDevicePipelineWarnings printerDeviceWarnings)
			: base(consumer, xpsDocumentModel, printerDeviceInfo, printerDeviceWarnings)
		{
			foldLimitSetting = new FoldLimitSetting(false);
		}

		protected override System.Collections.Generic.List<FoldTypeEnum> GetFoldTypeMap(EFoldMode foldMode)
		{
			return BasicFoldMaps.GetFoldTypeMap(foldMode);
		}

		public override void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
		{
			// Set-up needs the first sheet's data, so it runs once and later sheets skip it.
			if (isFirstSheet) {
				InitializeDocument();
				InitializeFromFirstSheet(documentSheet);
				isFirstSheet = false;
			}
			bool foldWarning;
			IWritablePreviewDocumentSheet processedDocumentSheet = GetProcessedDocumentSheet(documentSheet, out foldWarning);
			// The fold warning flag is not used here; only a non-null processed sheet is
			// forwarded.
			if (processedDocumentSheet != null) {
				documentConsumer.SendDocumentSheet(processedDocumentSheet);
			}
		}

		protected override void CheckIfValidForFoldProcess(EFoldMode foldMode, EFoldModeType foldModeType, EPrintMode printMode, PageMediaTypeData mediaType, JobMediaWeightData mediaWeight, MediaSizeSetting sheetMediaSize, BindingPositionEnum bindingPos, EPaperFeedDirection paperFeedEdge)
		{
			ulong sizeLimit = 0uL;
			// Checks run in a fixed order and the first failure throws, so a sheet with both a bad
			// size and a bad type reports the size.
			if (foldInfo == null) {
				throw new FoldException(FoldException.EFoldOptionWarning.FinisherNotAvailable, "");
			}
			bool valueOrDefault = foldInfo.IsValidFoldMode(foldMode);
			
			if (!valueOrDefault) {
				throw new FoldException(FoldException.EFoldOptionWarning.FoldModeNotSupported, null);
			}
			if (!IsLocalSheetValidMediaSize(sheetMediaSize)) {
				// A sheet size that fails the local check is rejected only for folds of all pages or
				// of page units or when more than one page is folded; other cases go on to the
				// finisher check.
				if (foldModeType == EFoldModeType.AllPage || foldModeType == EFoldModeType.PageUnit || foldingData.JobFoldingPages > 1uL) {
					throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSize, null);
				}
			}
			// The finisher's own size check applies in every case, including when a local size
			// failure was let through.
			valueOrDefault = foldInfo.IsValidMediaSize(foldMode, printMode, sheetMediaSize, paperFeedEdge, foldFlag);
			
			if (!valueOrDefault) {
				throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSize, null);
			}
			// Without a limitation object the type, weight and sheet-count checks are all skipped.
			IFoldDeviceLimitation limitation = foldInfo.GetFoldLimitation(foldMode);
			if (limitation != null) {
				if (!limitation.IsValidMediaType(mediaType, printMode)) {
					throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaType, null);
				}
				if (!limitation.IsValidSheetWeight(mediaWeight, printMode)) {
					throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaWeight, null);
				}
				if (foldModeType == EFoldModeType.AllPage || foldModeType == EFoldModeType.PageUnit || foldModeType == EFoldModeType.OnePage) {
					// The limit is always looked up for the Normal mode, whatever the actual
					// print mode.
					sizeLimit = limitation.GetSheetCountLimit(mediaType, EPrintMode.Normal);
					if (sizeLimit == 0) {
						throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaType, null);
					}
					if (minSheetCountLimit == 0 || sizeLimit < minSheetCountLimit) {
						minSheetCountLimit = sizeLimit;
					}
					// E.g. with a limit of 30 this throws once sheetsProcessed is 30 or more, and
					// the exception carries "30".
					if (sheetsProcessed >= minSheetCountLimit) {
						throw new FoldException(FoldException.EFoldOptionWarning.MaxSheetCountExceeded, minSheetCountLimit.ToString());
					}
				}
			}
		}

		public override void FinalizeDocument()
		{
			// Only enabled page-unit folding is handled; for any other job this method sends
			// nothing.
			if (foldingData != null && foldingData.JobFolding != EJobFoldingOption.Off && foldingData.JobFoldingType == EJobFoldingTypeOption.PageUnit) {
				EFoldMode eFoldMode = SettingsDataConvert.ToPreviewDocumentSetting(foldingData.JobFolding, feedDirectionData.JobFeedDirectionMode);
				// Grouping uses the folding page count and, when a finisher exists, the limitation
				// for the fold mode derived from folding and feed direction.
				foldedSheetGroups = PageGrouper.GroupPagesForFoldPerPage(allDocumentSheets, foldingData.JobFoldingPages, foldInfo != null ? foldInfo.GetFoldLimitation(eFoldMode) : null, new PageMediaTypeSelector(SelectPageMediaType));
				hasGroupedPages = true;
				isSendingGroupedPages = true;
				bool isFolded = false;
				Collection<IWritablePreviewDocumentSheet> collection = new Collection<IWritablePreviewDocumentSheet>();
				IWritablePreviewDocumentSheet writablePreviewDocumentSheet;
				// First pass: every buffered sheet is processed and kept, noting whether any
				// reported a fold warning.
				foreach (IWritablePreviewDocumentSheet item in allDocumentSheets) {
					bool foldWarning = false;
					writablePreviewDocumentSheet = GetProcessedDocumentSheet(item, out foldWarning);
					collection.Add(writablePreviewDocumentSheet);
					if (foldWarning) {
						isFolded = true;
					}
				}
				if (!isFolded) {
					isSendingGroupedPages = false;
					Collection<IWritablePreviewDocumentSheet> collection2 = new Collection<IWritablePreviewDocumentSheet>();
					foreach (Collection<IWritablePreviewDocumentSheet> item2 in foldedSheetGroups) {
						// The count restarts at zero for each group, so each group is checked
						// against the sheet limit on its own; the inner loop stops at the first
						// warning.
						sheetsProcessed = 0uL;
						if (item2.Count > 0) {
							foreach (IWritablePreviewDocumentSheet item3 in item2) {
								bool foldWarning2;
								writablePreviewDocumentSheet = GetProcessedDocumentSheet(item3, out foldWarning2);
								collection2.Add(writablePreviewDocumentSheet);
								if (foldWarning2) {
									isFolded = true;
									break;
								}
							}
						}
					}
					if (!isFolded) {
						foreach (IWritablePreviewDocumentSheet item4 in collection2) {
							documentConsumer.SendDocumentSheet(item4);
						}
					}
				}
				// A warning in either pass sends the first-pass sheets instead of the grouped
				// ones.
				if (isFolded) {
					foreach (IWritablePreviewDocumentSheet item5 in collection) {
						documentConsumer.SendDocumentSheet(item5);
					}
				}
			}
		}
	}
}
