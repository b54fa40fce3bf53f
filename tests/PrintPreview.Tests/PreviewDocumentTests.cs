/*
 * Builds a settings chain in code (application, then job, then sheet, side and page) and a small
 * document of two sheets, one carrying a child sheet, then checks what the document model counts
 * and what each level resolves. The Page and Sheet helpers give each new settings object the level
 * above as its base at construction, so a lookup that finds no entry at one level climbs to the
 * next. The handlers are attached before any sheet is added, because the test counts page-count
 * notifications and reads the completion flag while the events fire.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using Xunit;

namespace PrintPreview.Tests
{
    /// <summary>
    /// The preview document model (010) as the device simulation fills it: sheets with sides and
    /// pages, each level with its settings on top of the level above (IWritableSettings.BaseHandler).
    /// </summary>
    public class PreviewDocumentTests
    {
        /// <summary>
        /// Both number arguments get the same page number, and the relative part URI carries it as
        /// well.
        /// </summary>
        private static PreviewPageModel Page(IWritableSettings side, int pageNumber)
        {
            PreviewPageModel page = new PreviewPageModel(null, null, null, new Uri("/Documents/1/Pages/" + pageNumber + ".fpage", UriKind.Relative), pageNumber, pageNumber);
            page.WritableSettings = new PreviewPageSetting(side);
            return page;
        }

        /// <summary>
        /// Each sheet built here gets a front side holding the listed pages, each placed at a point
        /// whose Y is its page number, and a back side marked Blank; both sides take their settings
        /// from the sheet's, which take theirs from job.
        /// </summary>
        private static PreviewDocumentSheetModel Sheet(IWritableSettings job, int sheetNumber, params int[] frontPages)
        {
            PreviewDocumentSheetModel sheet = new PreviewDocumentSheetModel();
            sheet.WritableSettings = new PreviewDocumentSheetSetting(job);
            sheet.SetSheetNum(sheetNumber);
            PreviewDocumentSheetSideModel front = new PreviewDocumentSheetSideModel();
            front.WritableSettings = new PreviewDocumentSheetSideSetting(sheet.WritableSettings);
            foreach (int pageNumber in frontPages)
            {
                front.AddPreviewPage(Page(front.WritableSettings, pageNumber), new Point(0, pageNumber));
            }
            sheet.SetFrontSide(front);
            PreviewDocumentSheetSideModel back = new PreviewDocumentSheetSideModel();
            back.WritableSettings = new PreviewDocumentSheetSideSetting(sheet.WritableSettings);
            back.SetSheetSideType(EDocumentSheetSideType.Blank);
            sheet.SetBackSide(back);
            return sheet;
        }

        [Fact]
        public void SheetsSidesAndPagesTakeEachSettingFromTheNearestLevel()
        {
            PreviewDocumentSetting application = new PreviewDocumentSetting(null);
            application.AddSetting(SettingNameEnum.SortSetting, new SortSetting(SortEnum.Collated));
            application.AddSetting(SettingNameEnum.CopySetting, new CopySetting(1));
            PreviewDocumentSetting job = new PreviewDocumentSetting(application);
            job.AddSetting(SettingNameEnum.CopySetting, new CopySetting(3));
            job.AddSetting(SettingNameEnum.DuplexTypeSetting, new DuplexTypeSetting(DuplexTypeEnum.TwoSidedLongEdge));
            PreviewDocumentModel document = new PreviewDocumentModel(job);
            int pageCountChanges = 0;
            bool completed = false;
            document.PageCountChanged += (s, e) => pageCountChanges++;
            // The flag is read inside the handler, so the assert sees IsDocumentCompleted as it
            // stood when DocumentCompleted was raised.
            document.DocumentCompleted += (s, e) => completed = document.IsDocumentCompleted;

            PreviewDocumentSheetModel first = Sheet(job, 1, 1, 2);
            // Only the first sheet's front side overrides duplex, so its pages see OneSided while
            // the sheet itself still resolves the job's TwoSidedLongEdge.
            first.GetFrontSide().WritableSettings.AddSetting(SettingNameEnum.DuplexTypeSetting, new DuplexTypeSetting(DuplexTypeEnum.OneSided));
            PreviewDocumentSheetModel second = Sheet(job, 2, 0, 3);
            second.WritableSettings.AddSetting(SettingNameEnum.CopySetting, null);
            PreviewDocumentSheetModel child = Sheet(job, 2, 3);
            // The child sheet's settings are moved under the sheet it belongs to.
            child.WritableSettings.BaseHandler = second.WritableSettings;
            // The child is attached to the second sheet instead of being added to the document, so
            // SheetCollection is expected to hold two sheets while TotalSheetCount counts three.
            second.SetChildSheet(child);
            document.AddSheet(first);
            document.AddSheet(second);
            document.NotifyDocumentEnd();

            Assert.Equal(2, document.SheetCollection.Count);
            Assert.Equal(3, document.TotalSheetCount);
            Assert.Equal(new Dictionary<int, int> { { 1, 1 }, { 2, 1 }, { 3, 2 } }, document.LogicalSidePreviewDocSheetMap);
            Assert.Equal(3, pageCountChanges);
            Assert.True(completed);

            // The test expects index 1 of the front side's keys to be the second page added, page
            // 2.
            IPreviewPage page = new List<IPreviewPage>(document.SheetCollection[0].FrontSide.PageCollection.Keys)[1];
            Assert.Equal(2, page.PageEditorPageNum);
            // Copies resolve to 3 because the job's entry hides the application's 1 and no sheet,
            // side or page sets its own; sort climbs all the way to the application.
            Assert.Equal(3, ((CopySetting)page.Settings.GetSetting(SettingNameEnum.CopySetting)).Copies);
            Assert.Equal(SortEnum.Collated, ((SortSetting)page.Settings.GetSetting(SettingNameEnum.SortSetting)).Sort);
            Assert.Equal(DuplexTypeEnum.OneSided, ((DuplexTypeSetting)page.Settings.GetSetting(SettingNameEnum.DuplexTypeSetting)).DuplexType);
            Assert.Equal(DuplexTypeEnum.TwoSidedLongEdge, ((DuplexTypeSetting)document.SheetCollection[0].Settings.GetSetting(SettingNameEnum.DuplexTypeSetting)).DuplexType);
            // No level sets a rotation, so the lookup runs past the application, which has no
            // base, and comes back null.
            Assert.Null(document.SheetCollection[0].FrontSide.Settings.GetSetting(SettingNameEnum.RotationSetting));
            // A name set to null at the sheet hides the job's setting below it.
            Assert.Null(document.SheetCollection[1].FrontSide.Settings.GetSetting(SettingNameEnum.CopySetting));
            // The child's front side also gets null, because its chain now runs through the child
            // sheet to the second sheet.
            Assert.Null(document.SheetCollection[1].ChildSheet.FrontSide.Settings.GetSetting(SettingNameEnum.CopySetting));
            // The second sheet's null entry hides only the copy setting, so sort still resolves
            // through the rebased chain.
            Assert.Equal(SortEnum.Collated, ((SortSetting)child.GetFrontSide().Settings.GetSetting(SettingNameEnum.SortSetting)).Sort);

            // Clearing the sheets also empties the side map and brings the total back to zero.
            document.RemoveAllSheets();
            Assert.Equal(0, document.TotalSheetCount);
            Assert.Empty(document.LogicalSidePreviewDocSheetMap);
        }
    }
}
