using System.Collections.ObjectModel;

using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;

namespace FoldProcessing
{
	static partial class PageGrouper
	{
		/// <summary>
		/// The sheet's duplex type; one-sided when it has none.
		/// </summary>
		static DuplexTypeSetting GetDuplexSetting(IWritablePreviewDocumentSheet documentSheet)
		{
			DuplexTypeSetting duplexSetting = documentSheet.Settings.GetSetting(SettingNameEnum.DuplexTypeSetting) as DuplexTypeSetting;
			return duplexSetting ?? new DuplexTypeSetting(DuplexTypeEnum.OneSided);
		}

		/// <summary>
		/// Puts the pending sides on one new sheet, with the settings of the first side's sheet:
		/// the first side in front, the second (or a blank side when there is none) at the back.
		/// The sheet is numbered by the flush count and added to the list; nothing is pending
		/// afterwards.
		/// </summary>
		static void FlushSheetSides(ref Collection<IWritablePreviewDocumentSheet> sheetList, ref IWritableSettings sheetSettings,
			ref IWritablePreviewDocumentSheetSide frontSide, ref IWritablePreviewDocumentSheetSide backSide, ref int flushIndex)
		{
			IWritablePreviewDocumentSheet sheet = new PreviewDocumentSheetModel();
			sheet.WritableSettings = sheetSettings;
			IWritablePreviewDocumentSheetSide front = frontSide ?? backSide;
			IWritablePreviewDocumentSheetSide back = frontSide != null ? backSide : null;
			if (back == null)
			{
				back = new PreviewDocumentSheetSideModel();
				back.WritableSettings = new PreviewDocumentSheetSideSetting(sheetSettings);
				back.SetSheetSideType(EDocumentSheetSideType.Blank);
			}
			front.WritableSettings.BaseHandler = sheetSettings;
			back.WritableSettings.BaseHandler = sheetSettings;
			sheet.SetFrontSide(front);
			sheet.SetBackSide(back);
			sheet.SetSheetNum(flushIndex++);
			sheetList.Add(sheet);
			frontSide = null;
			backSide = null;
		}
	}
}
