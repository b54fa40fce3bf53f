/*
 * Pairs consecutive preview sheets so a page can go on the back side of the sheet before it, and
 * adds blank front and back cover settings before passing sheets down the pipeline. For each
 * incoming sheet, the last page on its front side is resolved to a media type, input and output
 * bin, duplex, forced-front flag and size, using per-page job settings and the job pre-punch mode.
 * A sheet that must be one-sided goes straight to FinalizeDocumentSheet. Any other sheet is held
 * in _bufSheet until the next sheet either becomes its back side or fails IsSames and pushes it
 * out alone. FinalizeDocumentSheet numbers sheets in send order, applies the job's blank front
 * cover to the first sheet sent, and holds back-cover sheets so the last one goes out from
 * FinalizeDocument after any still-held sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib;
using WELTAREL.XpsDocument;
using WELTAREL.DeviceSimulation.Pipeline;

using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib;

namespace WELTAREL.DeviceSimulation.Operators.PrinterCore
{
    /// <summary>
    /// 介紙Operator
    /// </summary>
    public class KaiSheetOperator : PrinterDeviceOperator
    {
        private IWritableSettings _jobSettings;        //ドキュメント情報保持
        /// <summary>
        /// These job-level values are read from the fixed document sequence settings in
        /// InitializeDocument when the first sheet arrives, and several of them are null-checked
        /// before use.
        /// </summary>
        private JobChapterData _jobChapterData;        //ジョブチャプタ設定情報
        private JobFrontCoverData _jobFrontCoverData;  //ジョブ表表紙設定情報
        private JobBackCoverData _jobBackCoverData;    //ジョブ裏表紙設定情報
        private JobPIFrontCoverData _jobPIFrontCoverData;       //ジョブPI表表紙設定情報
        private JobPIBackCoverData _jobPIBackCoverData;        //ジョブPI裏表紙設定情報
        private JobPerPageSetCollectionData _perPageSetCollection; //ジョブページ毎設定一覧設定情報
        /// <summary>
        /// Holds the job pre-punch mode that InternalPrePunched copies onto each resolved media
        /// type.
        /// </summary>
        private JobMediaPrePunchedData _jobInternalData;

        /// <summary>
        /// The sheet waiting for a possible back side, or null when nothing is held; the _buf
        /// fields and _pageNum below describe its front page and are what IsSames compares the next
        /// page against.
        /// </summary>
        private IWritablePreviewDocumentSheet _bufSheet;
        private PageMediaTypeData _bufMedia;
        private PageInputBinData _bufTray;
        private PageOutputBinData _bufBin;
        private PageDuplexData _bufDuplex;
        private MediaSizeSetting _bufSize;
        /// <summary>
        /// VirtualPipelinePageNum of the held sheet's page, used to look up its per-page settings
        /// when the held sheet is finally sent.
        /// </summary>
        private int _pageNum;
        /// <summary>
        /// Number given to the next sheet sent; it advances only when a sheet is actually passed to
        /// the consumer, and zero means nothing has been sent yet, which is what allows front cover
        /// marking.
        /// </summary>
        private int _sheetNum;

        /// <summary>
        /// Used only as a marker: the first sheet seen sets it, so InitializeDocument runs once per
        /// document.
        /// </summary>
        private IWritablePreviewDocumentSheet _firstSheet;
        /// <summary>
        /// Back-cover sheet kept from sending so that it goes out last, from FinalizeDocument.
        /// </summary>
        private IWritablePreviewDocumentSheet _backCoverSheet;

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="provider">ドキュメント提供元のインタフェースです。パイプライン間のデータの受け渡しに使用されます。</param>
        /// <param name="consumer">ドキュメント提供先のインタフェースです。パイプライン間のデータの受け渡しに使用されます。</param>
        /// <param name="xpsDocumentModel">XPSドキュメントモデルのインタフェースです。</param>
        /// <param name="pipelineControl">パイプライン制御メソッドのインタフェースです。</param>
        /// <param name="printerDeviceInfo">プリンタ情報を取得するインタフェースです。</param>
        public KaiSheetOperator(IDeviceDocumentProvider provider, IDeviceDocumentConsumer consumer, IXpsDocumentModel xpsDocumentModel, IPrinterDevicePipelineManagerControl pipelineControl, IPrinterDeviceInfo printerDeviceInfo)
            : base(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo)
        {
            
        }
        #endregion

        #region オーバーライドメソッド
        /// <summary>
        /// PreviewDocumentのドキュメント情報保持に記載された情報を処理します。
        /// </summary>
        /// <param name="documentSettings">ドキュメント情報保持です。</param>
        protected override void ProcessDocumentPart(IWritableSettings documentSettings)
        {
            _jobSettings = documentSettings;
            // 解釈した情報を後段へ渡す
            documentConsumer.SendDocumentSettings(documentSettings);
        }

        /// <summary>
        /// PreviewDocumentのドキュメントシートに記載された情報を処理します。
        /// </summary>
        /// <param name="documentSheet">ドキュメントシートです。</param>
        protected override void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            // The job-level settings are loaded on the first sheet, before any of them is read
            // below.
            if (_firstSheet == null)
            {
                _firstSheet = documentSheet;
                InitializeDocument();
            }

            // Front側情報
            IWritablePreviewDocumentSheetSide s1 = documentSheet.GetFrontSide();
            // The loop keeps only the last entry, so p ends as the front side's last page and
            // every lookup below is keyed on it.
            IWritablePreviewPage p = null;
            foreach (KeyValuePair<IWritablePreviewPage, System.Windows.Point> data in s1.WritablePageCollection)
            {
                p = data.Key;
            }

            // 既に作成済みのシートに、同じ情報を追加していく
            PageMediaTypeData media = null;
            // JobPerPageDataが存在する場合
            List<JobPerPageSetData> jdataList = null;
            if (_perPageSetCollection != null)
            {
                // Both the branches below and IsSames treat a null list, or having no collection
                // at all, as the page having no per-page setting.
                jdataList = _perPageSetCollection.GetJobPerPageSetDataList(p.VirtualPipelinePageNum);
            }

            PageMediaTypeData tmpMedia = null;
            // The fixed page's media type is the default; a matching per-page entry may replace it
            // below.
            documentModel.GetFixedDocumentSequence().GetFixedDocument(p.FixedDocumentUri).GetFixedPage(p.FixedPageUri).Settings.Get(out tmpMedia);
            if (jdataList != null && jdataList.Count > 0)
            {
                JobPerPageSetData tmpJPPD = null;
                //複数の対象項目情報があったとき
                //複数該当ファイルがあったとき、最終的に該当したリストを表示する為
                foreach (JobPerPageSetData i in jdataList)
                {
                    // The last entry that is not Blank wins: for entries [Print A, Blank B, Print
                    // C] tmpJPPD ends as C, and a list of only Blank entries keeps the default
                    // media.
                    if(i.PrintMode != JobPerPageSetSchema.EPrintModeOption.Blank )
                    {
                        tmpJPPD = i;
                    }
                }
                if (tmpJPPD != null)
                {

                    // GetMediaType returns null for a tab media entry that fails
                    // Check_JobPerPageSetData, and in that case the fixed page's media type is
                    // kept.
                    media = GetMediaType(tmpJPPD);
                    if (media != null)
                    {
                        tmpMedia = media;
                    }
                }
            }
            // Runs after the media choice so the job pre-punch mode also reaches an overriding
            // per-page media type.
            InternalPrePunched(ref tmpMedia);

            PageDuplexData tmpDuplex = null;
            documentModel.GetFixedDocumentSequence().GetFixedDocument(p.FixedDocumentUri).GetFixedPage(p.FixedPageUri).Settings.Get(out tmpDuplex);


            PageInputBinData tmpTray = null;
            documentModel.GetFixedDocumentSequence().GetFixedDocument(p.FixedDocumentUri).GetFixedPage(p.FixedPageUri).Settings.Get(out tmpTray);


            PageOutputBinData tmpBin = null;
            documentModel.GetFixedDocumentSequence().GetFixedDocument(p.FixedDocumentUri).GetFixedPage(p.FixedPageUri).Settings.Get(out tmpBin);


            PageForceFrontSideData tmpFront = null;
            documentModel.GetFixedDocumentSequence().GetFixedDocument(p.FixedDocumentUri).GetFixedPage(p.FixedPageUri).Settings.Get(out tmpFront);

            // The size comes from the preview page's own settings rather than the fixed page; it
            // is the size written to the sheet and compared in IsSames.
            MediaSizeSetting tmpPaper = p.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;

            // ページとシートの情報を元に
            if (_bufSheet == null)
            {
                // Media type and size are written before deciding whether to hold the sheet, so a
                // held sheet already carries the size that is read back when it is finished.
                IWritableSettings _ss = (documentSheet.WritableSettings as IWritableSettings);
                MediaTypeSetting _mediatype = new MediaTypeSetting(tmpMedia);
                _ss.AddSetting(SettingNameEnum.MediaTypeSetting, _mediatype);
                _ss.AddSetting(SettingNameEnum.MediaSizeSetting, tmpPaper);

                //FrontCover、BackCover、Chapter対象外、同面サイズ変更のとき物理裏面を表面にして排紙
                //ページ毎設定が存在しないとき、その他の設定で出力物が両面になるとき、異サイズ用紙
                if ((jdataList != null && (Check_JobPerPageSetData(jdataList) == true || Check_JobPerPageSetDataMulti(jdataList) == true))
                    || (jdataList == null && tmpDuplex.PageDuplex == PageDuplexSchema.EPageDuplexOption.OneSided)
                    || tmpPaper.IsTabPaperSize
                   )
                {
                    // Reached when the page has a per-page entry that is Print or is non-Blank
                    // with duplex Off, when it has no per-page list and is one-sided, or when its
                    // size is tab paper; such a sheet is sent at once. A list of only Blank
                    // entries, or an empty list, skips this branch and the sheet is held.
                    DuplexTypeSetting _duplextype = MakeDuplexTypeSetting(tmpPaper.MediaSizePTData, jdataList, tmpDuplex);
                    _ss.AddSetting(SettingNameEnum.DuplexTypeSetting, _duplextype);
                    FinalizeDocumentSheet(documentSheet);
                    return;
                }

                // Otherwise the sheet and its page's attributes are held so the next sheet can be
                // tested as its back side.
                _bufSize = tmpPaper;
                _bufMedia = tmpMedia;
                _bufTray = tmpTray;
                _bufBin = tmpBin;
                _bufDuplex = tmpDuplex;
                _pageNum = p.VirtualPipelinePageNum;
                _bufSheet = documentSheet;
                return;
            }
            // Set by IsSames when the refusal came from the two pages' per-page settings rather
            // than from size, media, bins, duplex, tab size or a forced front side.
            bool CheckForSame = false;
            if (IsSames(tmpFront ,
                         _jobChapterData ,
                         _pageNum ,
                         p.VirtualPipelinePageNum ,
                         _bufMedia ,
                         _bufTray ,
                         _bufBin ,
                         _bufDuplex ,
                         _bufSize ,
                         tmpMedia ,
                         tmpTray , 
                         tmpBin ,
                         tmpDuplex ,
                         tmpPaper, 
                         out CheckForSame)==false)
            {
                // 異物シート
                DuplexTypeSetting _d = new DuplexTypeSetting(DuplexTypeEnum.OneSided);
                // For a per-page mismatch the held sheet stays OneSided; otherwise its duplex type
                // is worked out from its own page's per-page list, size and stored duplex.
                if (CheckForSame == false)
                {
                    List<JobPerPageSetData> jdataList1 = _perPageSetCollection.GetJobPerPageSetDataList(_pageNum);
                    _d = MakeDuplexTypeSetting(_bufSize.MediaSizePTData, jdataList1, _bufDuplex);
                }
                (_bufSheet.WritableSettings as IWritableSettings).AddSetting(SettingNameEnum.DuplexTypeSetting, _d);
                // The held sheet is sent before the current sheet is handled, so sheet numbers
                // follow page order.
                FinalizeDocumentSheet(_bufSheet);

                // Cleared before reuse; from here on the current sheet follows the same
                // send-or-hold rule as a sheet arriving with nothing held.
                _bufSheet = null;
                // 次のバッファ情報を設定
                IWritableSettings _ss = (documentSheet.WritableSettings as IWritableSettings);
                MediaTypeSetting _mediatype = new MediaTypeSetting(tmpMedia);
                _ss.AddSetting(SettingNameEnum.MediaTypeSetting, _mediatype);
                _ss.AddSetting(SettingNameEnum.MediaSizeSetting, tmpPaper);
                //ページ毎設定入力があったとき、, 
                //または印刷装置情報に片面面付がない時、片面出し
                //またはサイズ違いの場合、片面出し
                if ((jdataList != null && (Check_JobPerPageSetData(jdataList) == true || Check_JobPerPageSetDataMulti(jdataList) == true))
                    || (jdataList == null && tmpDuplex.PageDuplex == PageDuplexSchema.EPageDuplexOption.OneSided)
                    || tmpPaper.IsTabPaperSize
                    )
                {
                    DuplexTypeSetting _duplextype = MakeDuplexTypeSetting(tmpPaper.MediaSizePTData, jdataList, tmpDuplex);
                    _ss.AddSetting(SettingNameEnum.DuplexTypeSetting, _duplextype);
                    FinalizeDocumentSheet(documentSheet);
                    return;
                }

                _bufSize = tmpPaper;
                _bufMedia = tmpMedia;
                _bufTray = tmpTray;
                _bufBin = tmpBin;
                _bufDuplex = tmpDuplex;
                _pageNum = p.VirtualPipelinePageNum;
                _bufSheet = documentSheet;
            }
            else
            {
                // バッファにバックを追加
                _bufSheet.SetBackSide(documentSheet.GetFrontSide());
                // Pairing succeeded: the current sheet's front side is now the held sheet's back
                // side, and the current sheet object itself is never sent.
                IWritableSettings _ss = (_bufSheet.WritableSettings as IWritableSettings);
                List<JobPerPageSetData> jdataList1 = _perPageSetCollection.GetJobPerPageSetDataList(_pageNum);
                MediaSizeSetting _sizedata = _ss.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
                // The third argument is used only when the held page has no per-page entries and
                // is not tab size. It comes from the feed direction: a short-edge-fed size gives
                // TwoSidedLongEdge, any other gives TwoSidedShortEdge.
                DuplexTypeSetting _duplextype = MakeDuplexTypeSetting(_sizedata.MediaSizePTData, 
                    jdataList1, 
                    MakeDuplexTypeSetting(_sizedata.MediaSizeName, _sizedata.MediaSizeNamespace));
                _ss.AddSetting(SettingNameEnum.DuplexTypeSetting, _duplextype);
                // Links the back side's settings to the sheet's settings through BaseHandler,
                // after the duplex type has been added to the sheet.
                _bufSheet.GetBackSide().WritableSettings.BaseHandler =_bufSheet.WritableSettings;
                // パイプラインに送信
                FinalizeDocumentSheet(_bufSheet);
                _bufSheet = null;

            }
        }

        /// <summary>
        /// Fills every job-level field from the fixed document sequence; any override still has to
        /// fill these fields, because the rest of the operator reads them.
        /// </summary>
        protected virtual void InitializeDocument()
        {
            documentModel.GetFixedDocumentSequence().Settings.Get(out _jobChapterData);
            documentModel.GetFixedDocumentSequence().Settings.Get(out _jobFrontCoverData);
            documentModel.GetFixedDocumentSequence().Settings.Get(out _jobBackCoverData);
            documentModel.GetFixedDocumentSequence().Settings.Get(out _jobPIFrontCoverData);
            documentModel.GetFixedDocumentSequence().Settings.Get(out _jobPIBackCoverData);
            documentModel.GetFixedDocumentSequence().Settings.Get(out _perPageSetCollection);
            documentModel.GetFixedDocumentSequence().Settings.Get(out _jobInternalData);
        }
        /// <summary>
        /// 残されているシートがあれば送信します。
        /// </summary>
        protected override void FinalizeDocument()
        {
            // A sheet still held at the end never found a back side; its duplex type is computed
            // the same way as for a paired sheet, from its size and per-page settings, with the
            // feed direction as fallback.
            if (_bufSheet != null)
            {
                IWritableSettings _ss = (_bufSheet.WritableSettings as IWritableSettings);
                MediaSizeSetting _sizedata = _ss.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
                List<JobPerPageSetData> jdataList1 = _perPageSetCollection.GetJobPerPageSetDataList(_pageNum);
                DuplexTypeSetting _duplextype = MakeDuplexTypeSetting(_sizedata.MediaSizePTData,
                    jdataList1,
                    MakeDuplexTypeSetting(_sizedata.MediaSizeName, _sizedata.MediaSizeNamespace));
                _ss.AddSetting(SettingNameEnum.DuplexTypeSetting, _duplextype);
                FinalizeDocumentSheet(_bufSheet);
                _bufSheet = null;
            }
            //裏表紙があれば
            if (_backCoverSheet != null)
            {
                // MakeBackCover leaves this sheet a back cover, so FinalizeDocumentSheet takes its
                // back-cover branch, which numbers and sends the held reference, this same sheet,
                // once.
                _backCoverSheet = MakeBackCover(_backCoverSheet);
                FinalizeDocumentSheet(_backCoverSheet);
            }
            // Base finalization runs last, after the held sheet and the back cover have been sent.
            base.FinalizeDocument();
        }
        #endregion

        #region メソッド
        /// <summary>
        /// ジョブページ毎設定の設定情報の中から面付設定と種類設定があったか取得します。
        /// </summary>
        /// <param name="e">ジョブページ毎設定です。</param>
        /// <returns>面付設定、種類設定があったか</returns>
        private bool Check_JobPerPageSetData(JobPerPageSetData e)
        {
            // True for a tab media entry that is either Print with duplex Off or Blank; any other
            // combination, including tab media with duplex On, gives false.
            return ((e.PrintMode == JobPerPageSetSchema.EPrintModeOption.Print && e.Duplex == JobPerPageSetSchema.EDuplexOption.Off && e.MediaType.IsPageMediaTypeTab == true) ||
                (e.PrintMode == JobPerPageSetSchema.EPrintModeOption.Blank && e.MediaType.IsPageMediaTypeTab == true));
        }

        /// <summary>
        /// ジョブページ毎設定に記載された面付設定と種類設定を取得します。
        /// </summary>
        /// <param name="e">ジョブページ毎設定です。</param>
        /// <returns></returns>
        private PageMediaTypeData GetMediaType(JobPerPageSetData e)
        {
            // Tab media entries give the tab media type only when Check_JobPerPageSetData accepts
            // them, and null otherwise; other entries take the media type of the device input tray
            // they name.
            PageMediaTypeData _retdata = null;

            //種類設定が「OHP」「タブ付き合紙」の時
            if (e.MediaType.IsPageMediaTypeTab)
            {
                //TAB印刷優先動作である場合のみ「タブ付き合紙」の場合にマージする
                if (Check_JobPerPageSetData(e))
                {
                    //マージするメディアをTAB縦にセット
                    _retdata = PageMediaTypeData.CreateTabPageMediaTypeData();
                }
            }
            else
            {
                // The media type comes from the device's tray information for the entry's input
                // bin, not from the page.
                IPrinterDeviceTrayInfo _tray = deviceInfo.GetDeviceInputTray(e.Tray.PageInputBin);
                _retdata = _tray.MediaType;
            }

            return _retdata;
        }

        /// <summary>
        /// Every sheet leaves the operator through here, so this is the only place _sheetNum
        /// advances and the only call to SendDocumentSheet.
        /// </summary>
        private void FinalizeDocumentSheet(IWritablePreviewDocumentSheet s)
        {
            // Front cover marking is applied to the first sheet sent only, and only until a back
            // cover is captured; after that, sheets pass through unchanged.
            if (_backCoverSheet == null && _sheetNum == 0)
            {
                s = MakeFrontCover(s);
            }
            // A sheet with an enabled back cover setting is held instead of sent; a back cover
            // already held is numbered and sent first, so only the most recent one is kept for
            // FinalizeDocument.
            if (CheckBackCover(s) == true)
            {
                if (_backCoverSheet != null)
                {
                    _backCoverSheet.SetSheetNum(_sheetNum);
                    _sheetNum++;
                    documentConsumer.SendDocumentSheet(_backCoverSheet);
                }
                _backCoverSheet = s;
            }
            else
            {
                // Numbering happens at send time, so a held back cover gets its number only when
                // it is released.
                s.SetSheetNum(_sheetNum);
                _sheetNum++;
                documentConsumer.SendDocumentSheet(s);
            }

        }
        private IWritablePreviewDocumentSheet MakeFrontCover(IWritablePreviewDocumentSheet x)
        {
            // Only the Blank front cover mode changes the sheet: the front side is always marked
            // CoverBlank, and the back side only while it is still Normal, so any other side type
            // there is left alone.
            if (_jobFrontCoverData != null && _jobFrontCoverData.JobFrontCoverMode == JobCoverSchema.EJobCoverModeOption.Blank)
            {
                CoverSetting cover = new CoverSetting(true, CoverTypeEnum.FrontCoverBlank);

                x.WritableSettings.AddSetting(SettingNameEnum.CoverSetting, cover);
                x.GetFrontSide().SetSheetSideType(EDocumentSheetSideType.CoverBlank);
                if (x.BackSide.SheetSideType == EDocumentSheetSideType.Normal)
                {
                    x.GetBackSide().SetSheetSideType(EDocumentSheetSideType.CoverBlank);
                }
            }
            return x;
        }

        private IWritablePreviewDocumentSheet MakeBackCover(IWritablePreviewDocumentSheet x)
        {
            // A sheet already marked as a front cover is left as it is, so it is never also marked
            // as a back cover.
            if (HasFrontCoverSetting(x) == false)
            {
                // Like MakeFrontCover, only the Blank mode marks the sheet; the back side is
                // changed only while it is still Normal.
                if (_jobBackCoverData != null && _jobBackCoverData.JobBackCoverMode == JobCoverSchema.EJobCoverModeOption.Blank)
                {
                    CoverSetting cover = new CoverSetting(true, CoverTypeEnum.BackCoverBlank);

                    x.WritableSettings.AddSetting(SettingNameEnum.CoverSetting, cover);
                    x.GetFrontSide().SetSheetSideType(EDocumentSheetSideType.CoverBlank);
                    if (x.BackSide.SheetSideType == EDocumentSheetSideType.Normal)
                    {
                        x.GetBackSide().SetSheetSideType(EDocumentSheetSideType.CoverBlank);
                    }
                }
            }
            return x;
        }

        private bool HasFrontCoverSetting(IPreviewDocumentSheet s)
        {
            bool _ret = false;

            // A missing or disabled CoverSetting counts as no front cover; both the blank and the
            // print front cover types count.
            CoverSetting _cover = s.Settings.GetSetting(SettingNameEnum.CoverSetting) as CoverSetting;
            if (_cover != null && _cover.Enabled == true)
            {
                if (_cover.CoverType == CoverTypeEnum.FrontCoverBlank ||
                    _cover.CoverType == CoverTypeEnum.FrontCoverPrint)
                {
                    _ret = true;
                }
            }

            return _ret;
        }

        private bool CheckBackCover(IPreviewDocumentSheet s)
        {
            bool _ret = false;

            // Mirrors HasFrontCoverSetting for the blank and print back cover types.
            CoverSetting _cover = s.Settings.GetSetting(SettingNameEnum.CoverSetting) as CoverSetting;
            if (_cover != null && _cover.Enabled == true)
            {
                if (_cover.CoverType == CoverTypeEnum.BackCoverBlank ||
                    _cover.CoverType == CoverTypeEnum.BackCoverPrint)
                {
                    _ret = true;
                }
            }

            return _ret;
        }


        /// <summary>
        /// Expects the sheet to already carry a MediaSizeSetting, whose orientation is kept while
        /// size and type are replaced by the tray's values.
        /// </summary>
        private void SetMediaSizeSetting(IWritablePreviewDocumentSheet s, IPrinterDeviceTrayInfo t)
        {
            MediaSizeSetting m = s.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            MediaSizeSetting toSize = new MediaSizeSetting(t.MediaSize, m.MediaOrientation);
            MediaTypeSetting toType = new MediaTypeSetting(t.MediaType);

            s.WritableSettings.AddSetting(SettingNameEnum.MediaSizeSetting, toSize);
            s.WritableSettings.AddSetting(SettingNameEnum.MediaTypeSetting, toType);

            IWritablePreviewPage p;

            IWritablePreviewDocumentSheetSide side = s.GetFrontSide();
            // The break means only the first page on each side receives the new size.
            foreach (KeyValuePair<IWritablePreviewPage, System.Windows.Point> data in side.WritablePageCollection)
            {
                p = data.Key;
                p.WritableSettings.AddSetting(SettingNameEnum.MediaSizeSetting, toSize);
                break;
            }


            side = s.GetBackSide();
            foreach (KeyValuePair<IWritablePreviewPage, System.Windows.Point> data in side.WritablePageCollection)
            {
                p = data.Key;
                p.WritableSettings.AddSetting(SettingNameEnum.MediaSizeSetting, toSize);
                break;
            }

        }

        /// <summary>
        /// Builds a duplex value from the device feed direction for a named size: short-edge feed
        /// gives TwoSidedLongEdge, any other direction gives TwoSidedShortEdge.
        /// </summary>
        private PageDuplexData MakeDuplexTypeSetting(string mediaSizeName, string namespaceUrl)
        {
            PageDuplexData _dup = new PageDuplexData();
            EPaperFeedDirection _feedDirection = SettingsDataConvert.ToPreviewDocumentSetting(deviceInfo.GetFeedDirectionFromMediaSize(namespaceUrl, mediaSizeName));
            if (_feedDirection == EPaperFeedDirection.ShortEdgeFeed)
            {
                _dup.PageDuplex = PageDuplexSchema.EPageDuplexOption.TwoSidedLongEdge;
            }
            else
            {
                _dup.PageDuplex = PageDuplexSchema.EPageDuplexOption.TwoSidedShortEdge;
            }
            return _dup;
        }

        /// <summary>
        /// Tab size always gives OneSided, and pageDuplex is used only when there are no per-page
        /// entries. With entries, any Blank entry forces OneSided. Otherwise one entry with duplex
        /// On makes the sheet two-sided by feed direction (LEF gives TwoSidedLongEdge, anything
        /// else TwoSidedShortEdge), and with no entry On the sheet stays OneSided.
        /// </summary>
        private DuplexTypeSetting MakeDuplexTypeSetting(PageMediaSizeData pageMediaSizeData, List<JobPerPageSetData> jdataList, PageDuplexData pageDuplex)
        {
            PageDuplexSchema.EPageDuplexOption _doption;
            if (pageMediaSizeData.IsTabPaperSize == true)
            {
                _doption = PageDuplexSchema.EPageDuplexOption.OneSided;
            }
            else if (jdataList != null && jdataList.Count > 0)
            {
                bool flag = true;
                if (!Check_JobPerPageSetDataComp(jdataList))
                {
                    foreach (JobPerPageSetData jdata in jdataList)
                    {
                        if (jdata.Duplex == JobPerPageSetSchema.EDuplexOption.On)
                        {
                            flag = false;
                            break;
                        }
                    }
                }

                // For [Print with duplex On] flag becomes false and the sheet goes two-sided; for
                // [Print with duplex On, Blank] Check_JobPerPageSetDataComp is true, the loop is
                // skipped and the result is OneSided.
                if (flag == true)
                {
                    _doption = PageDuplexSchema.EPageDuplexOption.OneSided;
                }
                else
                {
                    JobFeedDirectionSchema.EJobFeedDirectionOption _d = deviceInfo.GetFeedDirectionFromMediaSize(pageMediaSizeData.Namespace, pageMediaSizeData.PageMediaSize);
                    _doption = (_d == JobFeedDirectionSchema.EJobFeedDirectionOption.LEF ? PageDuplexSchema.EPageDuplexOption.TwoSidedLongEdge : PageDuplexSchema.EPageDuplexOption.TwoSidedShortEdge);
                }
            }
            else
            {
                _doption = pageDuplex.PageDuplex;
            }

            // The schema duplex value is converted into the preview document's DuplexTypeSetting.
            return new DuplexTypeSetting(SettingsDataConvert.ToPreviewDocumentSetting(_doption));
        }

        /// <summary>
        /// ジョブページ毎設定中の２帖指定に合致する項目があったかを取得します。
        /// </summary>
        /// <param name="e">ジョブページ毎設定の項目一覧情報です。</param>
        /// <returns>２帖指定に合致する項目があったか</returns>
        private bool Check_JobPerPageSetData(List<JobPerPageSetData> e)
        {
            // One entry that is not Blank and has duplex Off is enough; an empty list gives false.
            foreach (JobPerPageSetData i in e)
            {
                if (i.PrintMode != JobPerPageSetSchema.EPrintModeOption.Blank  &&
                    i.Duplex == JobPerPageSetSchema.EDuplexOption.Off)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// ジョブページ毎設定中の物理裏面指定に合致する項目があったかを取得します。
        /// </summary>
        /// <param name="e">ジョブページ毎設定の項目一覧情報です。</param>
        /// <returns>物理裏面指定に合致する項目があったか</returns>
        private bool Check_JobPerPageSetDataComp(List<JobPerPageSetData> e)
        {
            // True as soon as one Blank entry exists; MakeDuplexTypeSetting treats that as forcing
            // a one-sided sheet.
            foreach (JobPerPageSetData i in e)
            {
                if (i.PrintMode == JobPerPageSetSchema.EPrintModeOption.Blank )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// ジョブページ毎設定中の面付トグル指定に合致する項目があったかを取得します。
        /// </summary>
        /// <param name="e">ジョブページ毎設定の項目一覧情報です。</param>
        /// <returns>面付トグル指定に合致する項目があったか</returns>
        private bool Check_JobPerPageSetDataMulti(List<JobPerPageSetData> e)
        {
            // True as soon as one Print entry exists. A Print entry sends a sheet out alone, and
            // in IsSames it keeps a page from becoming the back of a page without per-page
            // settings.
            foreach (JobPerPageSetData i in e)
            {
                if (i.PrintMode == JobPerPageSetSchema.EPrintModeOption.Print )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// バッファ中のシートの裏面に現在のページを配置できるかを判定する
        /// fpage: バッファ中のシートのページ番号
        /// bpage: 現在のページ番号
        /// </summary>
        private bool IsSames(PageForceFrontSideData frontSidePages, JobChapterData chapter, int fpage, int bpage, 
            PageMediaTypeData bmedia, PageInputBinData binput, PageOutputBinData boutput, PageDuplexData pageduplex , MediaSizeSetting mediaSizeSetting,
            PageMediaTypeData fmedia, PageInputBinData finput, PageOutputBinData foutput, PageDuplexData fpageduplex , MediaSizeSetting fmediaSizeSetting , out bool ischk)
        {
            // Checks run in order and the first failing one decides; only the per-page checks set
            // ischk, which tells the caller to send the held sheet as OneSided.
            ischk = false;
            // A tab-size current page is never placed on a back side.
            if (fmediaSizeSetting.IsTabPaperSize == true ) 
            {
                return false;
            }
            // もし、bpage が 強制表面指定管理 に含まれている場合は 異面。　 
            if (frontSidePages.PageForceFrontSide == PageForceFrontSideSchema.EPageForceFrontSideOption.ForceFrontSide ||
                (chapter != null && chapter.ChapterPageList.Contains(bpage)))
            {
                // A current page forced to the front side, or one whose number is in the chapter
                // data's ChapterPageList, must start a new sheet.
                return false;
            }

            // ページ毎設定で設定がない場合
            List<JobPerPageSetData> jdataListFP = _perPageSetCollection.GetJobPerPageSetDataList(fpage);
            List<JobPerPageSetData> jdataListBP = _perPageSetCollection.GetJobPerPageSetDataList(bpage);
            // Two pages with per-page lists pair only if they share an entry index; a held page
            // with a list cannot take a back page without one. Example: held page 3 with indices
            // [0,2] and current page 4 with [2] share 2 and go on to the checks below.
            if (jdataListFP != null && jdataListBP != null)
            {
                if (!CheckSamePPData(fpage, bpage))
                {
                    ischk = true;
                    return false;
                }
            }
            else if (jdataListFP != null && jdataListBP == null)
            {
                ischk = true;
                return false;
            }
            else if (jdataListFP == null && jdataListBP != null)
            {
                // A back page with a list can follow a held page without one only if the list has
                // no Print entry.
                if (Check_JobPerPageSetDataMulti(jdataListBP))
                {
                    ischk = true;
                    return false;
                }
            }

            // Size name, media type and both bins must match exactly between the held page and the
            // current page.
            if (mediaSizeSetting.MediaSizeName != fmediaSizeSetting.MediaSizeName ||
                bmedia.PageMediaType != fmedia.PageMediaType ||
                binput.PageInputBin != finput.PageInputBin ||
                boutput.PageOutputBin != foutput.PageOutputBin
               )
            {
                return false;
            }

            // Without any per-page lists, the current page's own duplex decides, and OneSided
            // keeps it off the back of the held sheet.
            if (jdataListFP == null && jdataListBP == null && fpageduplex.PageDuplex == PageDuplexSchema.EPageDuplexOption.OneSided)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ページ毎設定時のページ情報にマージできるメディア情報
        /// </summary>
        private bool CheckSamePPData(int  ptf , int ptb)
        {
            // Each list holds the indices of the per-page entries that apply to a page; one common
            // index returns true, and an empty list on either side returns false.
            List<int> Follw = _perPageSetCollection.GetJobPerPageSetDataIndexList(ptf);
            List<int> chk_back = _perPageSetCollection.GetJobPerPageSetDataIndexList(ptb);
            foreach (int jd in Follw) {
                if (chk_back.Contains(jd)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// ジョブのプレパンチ設定をメディア種類に反映します。
        /// </summary>
        /// <param name="e">メディア種類情報</param>
        private void InternalPrePunched(ref PageMediaTypeData e)
        {
            // Without job pre-punch data the media keeps whatever pre-punch flag it already has;
            // otherwise the flag is set true for On and false for any other mode.
            if (_jobInternalData != null)
            {
                if (_jobInternalData.JobMediaPrePunchedMode == JobMediaPrePunchedSchema.EJobMediaPrePunchedOption.On)
                {
                    e.SetPrePunched(true);
                }
                else
                {
                    e.SetPrePunched(false);
                }

            }
        }

        #endregion
    }
}
