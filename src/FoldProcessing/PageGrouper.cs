/*
 * Splits a document's sheets into groups for folding, keeping their order. Cover and insert sheets
 * join the current group whole. Ordinary content sheets are broken into sides, held two at a time
 * as oldPageSheet and newPageSheet, and handed with the current list and the first side's settings
 * to FlushSheetSides. A group closes when its page count reaches pagesPerGroupSetting or its sheet
 * count reaches the finisher's per-media-type limit, and whatever remains at the end forms the
 * last group.
 */
using System;
using System.Collections.ObjectModel;

using WELTAREL.PrinterLib;
using WELTAREL.XpsDocument;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.DeviceSimulation.Operators;
using WELTAREL.PrinterLib.DeviceOptions;
using WELTAREL.PrinterLib.DeviceOptions.Fold;

namespace FoldProcessing
{
	static partial class PageGrouper
	{
		public static Collection<Collection<IWritablePreviewDocumentSheet>> GroupPagesForFoldPerPage(Collection<IWritablePreviewDocumentSheet> originalSheets, ulong pagesPerGroupSetting,
			IFoldDeviceLimitation foldLimitation,
			PageMediaTypeSelector GetMediaType)
		{
			int coverIndex = 0;
			ulong groupedPageCount = 0ul;
			IWritableSettings documentSheetSettings = null;
			IWritablePreviewDocumentSheetSide oldPageSheet = null;
			IWritablePreviewDocumentSheetSide newPageSheet = null;

			Collection<Collection<IWritablePreviewDocumentSheet>> sheetGroup = new Collection<Collection<IWritablePreviewDocumentSheet>>();
			Collection<IWritablePreviewDocumentSheet> sheetList = new Collection<IWritablePreviewDocumentSheet>();

			foreach (IWritablePreviewDocumentSheet docSheet in originalSheets)
			{
				PrintTicketLib.Device.PrintSettingsData.PageMediaTypeData mediaType = GetMediaType(docSheet);
				// A zero limit, as when no limitation is given, turns off the sheet-count check.
				ulong sheetLimit = foldLimitation != null ? foldLimitation.GetSheetCountLimit(mediaType, EPrintMode.Normal) : 0ul;
				bool isLastPage = originalSheets.IndexOf(docSheet) == (originalSheets.Count - 1);
				DuplexTypeSetting documentDuplexType = GetDuplexSetting(docSheet);
				EDocumentSheetSideType frontSideType = docSheet.FrontSide.SheetSideType;
				EDocumentSheetSideType backSideType = docSheet.BackSide.SheetSideType;

				// These sheets count as two pages. Pending sides are handed to FlushSheetSides
				// first, so they stay ahead of this sheet.
				if ((frontSideType == EDocumentSheetSideType.InsertSheet) ||
					((frontSideType == EDocumentSheetSideType.PICoverFront || frontSideType == EDocumentSheetSideType.BackCover) &&
					(backSideType == EDocumentSheetSideType.PICoverFront || backSideType == EDocumentSheetSideType.BackCover)) ||
					(frontSideType == EDocumentSheetSideType.FrontCover && backSideType == EDocumentSheetSideType.BackCover && (docSheet.FrontSide.PageCollection.Count == 0)))
				{
					if ((oldPageSheet != null) || (newPageSheet != null))
						FlushSheetSides(ref sheetList, ref documentSheetSettings, ref oldPageSheet, ref newPageSheet, ref coverIndex);

					sheetList.Add(docSheet);
					groupedPageCount += 2;
				}
				else if (frontSideType == EDocumentSheetSideType.FrontCover &&
						backSideType == EDocumentSheetSideType.BackCover && !isLastPage || (isLastPage && documentDuplexType.DuplexType == DuplexTypeEnum.OneSided) ||
						((frontSideType == EDocumentSheetSideType.PICoverBack) && (backSideType == EDocumentSheetSideType.BackCover)) ||
						((frontSideType == EDocumentSheetSideType.PICoverBack) && (backSideType == EDocumentSheetSideType.PICoverFront)) ||
						((frontSideType == EDocumentSheetSideType.PICoverFront) && (backSideType == EDocumentSheetSideType.PICoverBack)) ||
						((frontSideType == EDocumentSheetSideType.BackCover) && (backSideType == EDocumentSheetSideType.PICoverBack)))
				{
					if ((oldPageSheet != null) || (newPageSheet != null))
						FlushSheetSides(ref sheetList, ref documentSheetSettings, ref oldPageSheet, ref newPageSheet, ref coverIndex);

					sheetList.Add(docSheet);

					groupedPageCount += 1;
				}
				else if ((frontSideType == EDocumentSheetSideType.FrontCover && backSideType == EDocumentSheetSideType.FrontCover) ||
					(isLastPage && documentDuplexType.DuplexType != DuplexTypeEnum.OneSided))
				{
					Collection<IWritablePreviewDocumentSheetSide> sheetSides = new Collection<IWritablePreviewDocumentSheetSide>();
					sheetSides.Add(docSheet.GetFrontSide());
					if (backSideType != EDocumentSheetSideType.BackCover)
						sheetSides.Add(docSheet.GetBackSide());

					IWritableSettings sheetSetting = docSheet.WritableSettings;
					foreach (IWritablePreviewDocumentSheetSide sheetSide in sheetSides)
					{
						if (groupedPageCount >= pagesPerGroupSetting ||
							(sheetLimit > 0ul && (ulong)sheetList.Count >= sheetLimit) ||
							((oldPageSheet != null) && (newPageSheet != null)))
						{
							if ((oldPageSheet != null) || (newPageSheet != null))
								FlushSheetSides(ref sheetList, ref documentSheetSettings, ref oldPageSheet, ref newPageSheet, ref coverIndex);

							if (groupedPageCount >= pagesPerGroupSetting ||
								(sheetLimit > 0ul && (ulong)sheetList.Count >= sheetLimit))
							{
								sheetGroup.Add(sheetList);
								groupedPageCount = 0;
								sheetList = new Collection<IWritablePreviewDocumentSheet>();
							}
						}
						// The first side of a pair supplies the settings passed on; the second
						// side does not change them.
						if (oldPageSheet != null)
						{
							newPageSheet = sheetSide;
							groupedPageCount++;
						}
						else
						{
							oldPageSheet = sheetSide;
							documentSheetSettings = sheetSetting;
							groupedPageCount++;
						}
					}
				}
				// The same check runs after every sheet, including sheets that match no branch.
				// Example with pagesPerGroupSetting 4 and no sheet limit: two
				// FrontCover/FrontCover sheets bring the count to 2, then 4. Each sheet's pair is
				// flushed after that sheet, and after the second sheet the group closes and the
				// count resets to 0.
				if (groupedPageCount >= pagesPerGroupSetting ||
					(sheetLimit > 0ul && (ulong)sheetList.Count >= sheetLimit) ||
					((oldPageSheet != null) && (newPageSheet != null)))
				{
					if ((oldPageSheet != null) || (newPageSheet != null))
						FlushSheetSides(ref sheetList, ref documentSheetSettings, ref oldPageSheet, ref newPageSheet, ref coverIndex);

					if (groupedPageCount >= pagesPerGroupSetting ||
						(sheetLimit > 0ul && (ulong)sheetList.Count >= sheetLimit))
					{
						sheetGroup.Add(sheetList);
						groupedPageCount = 0;
						sheetList = new Collection<IWritablePreviewDocumentSheet>();
					}
				}
			}
			if ((oldPageSheet != null) || (newPageSheet != null))
				FlushSheetSides(ref sheetList, ref documentSheetSettings, ref oldPageSheet, ref newPageSheet, ref coverIndex);

			// An empty list is not added, so no trailing empty group appears.
			if (sheetList.Count > 0)
			{
				sheetGroup.Add(sheetList);
			}
			return sheetGroup;
		}
	}
}
