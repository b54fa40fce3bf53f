using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;

namespace DeviceWarnings2
{
	// The post inserter covers: sheets taken from the post inserter tray, not printed. A front
	// cover goes before the first sheet of the document, a back cover after the last one. Every
	// sheet sent is numbered in sending order.
	partial class SheetPassThroughOperator
	{
		/// <summary>
		/// Sends the front cover sheets, when the job asks for them, ahead of the first sheet.
		/// </summary>
		void ProcessEdgeSheet()
		{
			JobPIFrontCoverData frontCover;
			documentModel.GetFixedDocumentSequence().Settings.Get(out frontCover);
			if (frontCover == null || frontCover.JobPIFrontCoverMode != JobPICoverSchema.EJobPICoverModeOption.On)
				return;
			int pages = frontCover.JobPIFrontCoverPages > 0 ? frontCover.JobPIFrontCoverPages : 1;
			for (int index = 0; index < pages; index++)
			{
				IWritablePreviewDocumentSheet cover = CreateCoverSheet(firstSheet);
				MarkCoverSheet(cover, CoverTypeEnum.FrontCover, pages, index);
				documentConsumer.SendDocumentSheet(cover);
			}
		}

		/// <summary>
		/// Marks a back cover sheet made by BufferSheet().
		/// </summary>
		void ProcessEdgeSheet(IWritablePreviewDocumentSheet sheet)
		{
			MarkCoverSheet(sheet, CoverTypeEnum.BackCover, 1, 0);
		}

		/// <summary>
		/// Numbers a document sheet in sending order.
		/// </summary>
		void BufferSheet(IWritablePreviewDocumentSheet sheet)
		{
			sheet.SetSheetNum(sheetIndex++);
		}

		/// <summary>
		/// The back cover sheet that follows the last sheet, or null when the job has none or no
		/// sheet was sent.
		/// </summary>
		IWritablePreviewDocumentSheet BufferSheet()
		{
			JobPIBackCoverData backCover;
			documentModel.GetFixedDocumentSequence().Settings.Get(out backCover);
			if (lastSheet == null || backCover == null || backCover.JobPIBackCoverMode != JobPICoverSchema.EJobPICoverModeOption.On)
				return null;
			return CreateCoverSheet(lastSheet);
		}

		/// <summary>
		/// A sheet with two empty sides whose settings fall back on the given sheet's, so it takes
		/// that sheet's media.
		/// </summary>
		IWritablePreviewDocumentSheet CreateCoverSheet(IWritablePreviewDocumentSheet edgeSheet)
		{
			IWritablePreviewDocumentSheet cover = new PreviewDocumentSheetModel();
			cover.WritableSettings = new PreviewDocumentSheetSetting(edgeSheet.WritableSettings);
			IWritablePreviewDocumentSheetSide front = new PreviewDocumentSheetSideModel();
			front.WritableSettings = new PreviewDocumentSheetSideSetting(cover.WritableSettings);
			IWritablePreviewDocumentSheetSide back = new PreviewDocumentSheetSideModel();
			back.WritableSettings = new PreviewDocumentSheetSideSetting(cover.WritableSettings);
			cover.SetFrontSide(front);
			cover.SetBackSide(back);
			return cover;
		}

		void MarkCoverSheet(IWritablePreviewDocumentSheet cover, CoverTypeEnum coverType, int coverPages, int coverPageIndex)
		{
			cover.WritableSettings.AddSetting(SettingNameEnum.PostInsertCoverSetting, new PostInsertCoverSetting(true, coverType, coverPages, coverPageIndex));
			cover.GetFrontSide().SetSheetSideType(EDocumentSheetSideType.PICover);
			cover.GetBackSide().SetSheetSideType(EDocumentSheetSideType.PICover);
			cover.SetSheetNum(sheetIndex++);
		}
	}
}
