/*
 * Checks each sheet of a document against the fold finisher's rules and forwards the sheets that
 * come back from processing. ProcessDocumentPart initializes the document on the first sheet, then
 * hands each sheet to GetProcessedDocumentSheet. CheckIfValidForFoldProcess raises a FoldException
 * on the first rule a sheet breaks. The media-size fields carry state from sheet to sheet, so the
 * result for a sheet can depend on the sheets seen before it.
 */
using System;
using System.Collections.Generic;

using WELTAREL.PrinterLib;
using WELTAREL.PrinterLib.Customize;
using WELTAREL.PrinterLib.DeviceOptions;
using WELTAREL.PrinterLib.DeviceOptions.Fold;
using WELTAREL.XpsDocument;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.DeviceSimulation.Operators;
using WELTAREL.DeviceSimulation.Operators.PrinterFinisher;

namespace FoldProcessing
{
	partial class FoldValidator : FoldProcessorBase
	{
		FoldLimitSetting foldLimit;
		/// <summary>
		/// foldMediaSize is the first sheet size the finisher accepted. invalidMediaSize is a size
		/// seen while none was yet accepted that lies outside the mode's allowed list.
		/// mixedMediaSize is the first size that differs from an accepted paperSize7. None of them
		/// is reset to null in this class.
		/// </summary>
		MediaSizeSetting mixedMediaSize, foldMediaSize, invalidMediaSize;
		bool isFirstSheet = true;

		public FoldValidator(IDeviceDocumentConsumer consumer,
			IXpsDocumentModel xpsDocumentModel,
			IPrinterDeviceInfo printerDeviceInfo,
			IPrinterDevicePipelineWarnings printerDeviceWarnings)
			: base(consumer, xpsDocumentModel, printerDeviceInfo, printerDeviceWarnings)
		{ foldLimit = new FoldLimitSetting(false); }

        /// <summary>
        /// Returns a new list on every call; for the two three-fold modes the order is Tri, Z,
        /// Half.
        /// </summary>
        protected override List<FoldTypeEnum> GetFoldTypeMap(EFoldMode foldMode)
        {
            List<FoldTypeEnum> foldTypeList = new List<FoldTypeEnum>();
            EFoldMode ef = foldMode;
            // ThreeFoldIn and ThreeFoldOut give the same fold types. Any other mode returns an
            // empty list.
            if (ef == EFoldMode.ThreeFoldIn)
            {
                foldTypeList.Add(FoldTypeEnum.Tri);
                foldTypeList.Add(FoldTypeEnum.Z);
                foldTypeList.Add(FoldTypeEnum.Half);
            }
            else if (ef == EFoldMode.ThreeFoldOut)
            {
                foldTypeList.Add(FoldTypeEnum.Tri);
                foldTypeList.Add(FoldTypeEnum.Z);
                foldTypeList.Add(FoldTypeEnum.Half);
            }
            return foldTypeList;
        }

		public override void ProcessDocumentPart( IWritablePreviewDocumentSheet documentSheet )
		{
			// InitializeDocument runs once per instance, before the first sheet is processed.
			if (isFirstSheet)
			{
				InitializeDocument();
				isFirstSheet = false;
			}
			bool positionChanged;
			IWritablePreviewDocumentSheet processedSheet = GetProcessedDocumentSheet(documentSheet, out positionChanged);
			if (processedSheet != null)
				documentConsumer.SendDocumentSheet(processedSheet);
		}

		public override void FinalizeDocument()
		{ }

		protected override void CheckIfValidForFoldProcess(WELTAREL.PreviewDocument.Settings.EFoldMode foldMode,
			WELTAREL.PreviewDocument.Settings.EFoldModeType foldModeType,
			WELTAREL.PrinterLib.EPrintMode printMode,
			PrintTicketLib.Device.PrintSettingsData.PageMediaTypeData mediaType,
			PrintTicketLib.Device.PrintSettingsData.JobMediaWeightData mediaWeight,
			MediaSizeSetting sheetMediaSize,
			BindingPositionEnum bindingPos,
			EPaperFeedDirection paperFeedEdge)
		{
			// Checks go from broad to narrow: finisher missing, mode unsupported, size
			// combination, then media type and weight.
			if (foldInfo == null) throw new FoldException(FoldException.EFoldOptionWarning.FinisherNotAvailable, "");

			if (!foldInfo.IsValidFoldMode(foldMode))
				throw new FoldException(FoldException.EFoldOptionWarning.FoldModeNotSupported, null);

			if ((foldMode == EFoldMode.ThreeFoldIn) || (foldMode == EFoldMode.ThreeFoldOut))
			{
				// The nine names are looked up through GetPaperSizeFromName in the sizes the
				// device reports, and every size comparison below uses these results.
				PaperSize[] paperSizes = deviceInfo.GetSupportedPaperSizes();

				String paperSize1 = GetPaperSizeFromName(StringTable.μ(), paperSizes);
				String paperSize2 = GetPaperSizeFromName(StringTable.ν(), paperSizes);
				String paperSize3 = GetPaperSizeFromName(StringTable.ξ(), paperSizes);
				String paperSize4 = GetPaperSizeFromName(StringTable.ο(), paperSizes);
				String paperSize5 = GetPaperSizeFromName(StringTable.π(), paperSizes);
				String paperSize6 = GetPaperSizeFromName(StringTable.ρ(), paperSizes);
				String paperSize7 = GetPaperSizeFromName(StringTable.ς(), paperSizes);
				String paperSize8 = GetPaperSizeFromName(StringTable.σ(), paperSizes);
				String paperSize9 = GetPaperSizeFromName(StringTable.τ(), paperSizes);

				// The first sheet whose size the finisher accepts fixes foldMediaSize for the rest
				// of the document; later accepted sheets do not replace it.
				if ((foldInfo.IsValidMediaSize(foldMode, printMode, sheetMediaSize, paperFeedEdge, foldFlag)) && (foldMediaSize == null))
				{
					foldMediaSize = sheetMediaSize;
				}
				// While no size has been accepted, a sheet outside the allowed list is recorded.
				// For ThreeFoldIn, every named size except paperSize8 is allowed; for
				// ThreeFoldOut, only paperSize7 and paperSize8 are. Example: under ThreeFoldOut, a
				// first sheet of paperSize1 that the finisher rejects is stored, and the next
				// accepted sheet then throws below.
				if (foldMediaSize == null &&
					!((foldMode == EFoldMode.ThreeFoldIn) && ((sheetMediaSize.MediaSizeName == paperSize9) || (sheetMediaSize.MediaSizeName == paperSize1) ||
					(sheetMediaSize.MediaSizeName == paperSize2) || (sheetMediaSize.MediaSizeName == paperSize3) || (sheetMediaSize.MediaSizeName == paperSize4) ||
					(sheetMediaSize.MediaSizeName == paperSize5) || (sheetMediaSize.MediaSizeName == paperSize6) ||
					(sheetMediaSize.MediaSizeName == paperSize7))))
				{
					if (!((foldMode == EFoldMode.ThreeFoldOut) &&
							((sheetMediaSize.MediaSizeName == paperSize8) || (sheetMediaSize.MediaSizeName == paperSize7))))
						invalidMediaSize = sheetMediaSize;
				}
				if (foldMediaSize != null)
				{
					if (invalidMediaSize != null)
						throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSizeCombination, null);
					// Paired sizes must stay within their pair: paperSize1 with paperSize2, 3 with
					// 4, 5 with 6. An accepted paperSize8 or paperSize9 may mix only with
					// paperSize7.
					if (((foldMediaSize.MediaSizeName == paperSize1) || (foldMediaSize.MediaSizeName == paperSize2)))
					{
						if (!((sheetMediaSize.MediaSizeName == paperSize1) || (sheetMediaSize.MediaSizeName == paperSize2)))
							throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSizeCombination, null);
					}
					else if (((foldMediaSize.MediaSizeName == paperSize3) || (foldMediaSize.MediaSizeName == paperSize4)))
					{
						if (!((sheetMediaSize.MediaSizeName == paperSize3) || (sheetMediaSize.MediaSizeName == paperSize4)))
							throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSizeCombination, null);
					}
					else if (((foldMediaSize.MediaSizeName == paperSize5) || (foldMediaSize.MediaSizeName == paperSize6)))
					{
						if (!((sheetMediaSize.MediaSizeName == paperSize5) || (sheetMediaSize.MediaSizeName == paperSize6)))
							throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSizeCombination, null);
					}
					else if ((foldMediaSize.MediaSizeName == paperSize8))
					{
						if (!((sheetMediaSize.MediaSizeName == paperSize7) || (sheetMediaSize.MediaSizeName == paperSize8)))
							throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSizeCombination, null);
					}
					else if ((foldMediaSize.MediaSizeName == paperSize9))
					{
						if (!((sheetMediaSize.MediaSizeName == paperSize7) || (sheetMediaSize.MediaSizeName == paperSize9)))
							throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSizeCombination, null);
					}
					else if (foldMediaSize.MediaSizeName == paperSize7)
					{
						// For an accepted paperSize7, the first different size seen is remembered,
						// and afterwards each sheet must be paperSize7 or that size. Example:
						// sizes 7, 1, 1, 7 pass, but 7, 1, 3 throws on the third sheet.
						if (mixedMediaSize == null)
						{
							if (sheetMediaSize.MediaSizeName != foldMediaSize.MediaSizeName)
								mixedMediaSize = sheetMediaSize;
						}
						if ((mixedMediaSize != null))
						{
							if (!(mixedMediaSize.MediaSizeName == sheetMediaSize.MediaSizeName) &&
								(sheetMediaSize.MediaSizeName != paperSize7))
								throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSizeCombination, null);
						}
					}
					else if (foldMediaSize.MediaSizeName != sheetMediaSize.MediaSizeName)
					{
						// After any other accepted size, a different size is allowed only if it is
						// none of the nine named ones.
						if ((sheetMediaSize.MediaSizeName == paperSize7) ||
							(sheetMediaSize.MediaSizeName == paperSize8) ||
							(sheetMediaSize.MediaSizeName == paperSize9) ||
							(sheetMediaSize.MediaSizeName == paperSize1) ||
							(sheetMediaSize.MediaSizeName == paperSize2) ||
							(sheetMediaSize.MediaSizeName == paperSize3) ||
							(sheetMediaSize.MediaSizeName == paperSize4) ||
							(sheetMediaSize.MediaSizeName == paperSize5) ||
							(sheetMediaSize.MediaSizeName == paperSize6))
							throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSizeCombination, null);
					}
				}
			}

			// Type and weight are checked for every fold mode, but only on sheets whose size the
			// finisher accepts; if the mode has no limitation, these checks are skipped.
			if (foldInfo.IsValidMediaSize(foldMode, printMode, sheetMediaSize, paperFeedEdge, foldFlag))
			{
				IFoldDeviceLimitation limitation = foldInfo.GetFoldLimitation(foldMode);
				if (limitation != null)
				{
					if (!limitation.IsValidMediaType(mediaType, printMode))
						throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaType, null);
					if (!limitation.IsValidSheetWeight(mediaWeight, printMode))
						throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaWeight, null);
				}
			}
		}
	}
}
