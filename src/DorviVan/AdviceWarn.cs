/*
 * Runs the page warning checks and returns one WarningResult. DorviVan decides from the warning
 * settings which analyses to run: the RIP analysis through PdlAnalyzer for small characters or
 * outside printing, and image analysis through DRADANIX_ImgPrc for blank pages or outside
 * printing. For outside printing, the no-clip page stream that PdlAnalyzer returns is rasterized
 * by a SampleRasterizer with the parameters from empRIPParamDataSet. Analyses that are skipped
 * leave their results at the defaults, and ResultMerger folds both results into the value
 * returned. The thumbnail stream and the rasterized image are disposed before returning.
 */
using System;
using System.IO;
using XpsRasterizer;
using AdviceWarnInternal;

namespace DorviVan
{
    /// <summary>
    /// 警告表示機能
    /// </summary>
    public class AdviceWarn : IDorviVan
    {
        #region IDorviVan メンバ
        /// <summary>
        /// Signature of DRADANIX_SetXpsRasterizer so it can be called through BeginInvoke and
        /// EndInvoke.
        /// </summary>
        private delegate IXpsRasterizeResult RasterizeHandler
                                                (Stream fixedDocSeqPTstream,
                                                 Stream fixedDocPTstream, 
                                                 Stream fixedpagestream, 
                                                 IXpsPartIterator fixedpageparts,
                                                 IXpsPartReader partreader,
                                                 IEmpRIPParam empRIPParam);

        /// <summary>
        /// 警告表示可否判定
        /// </summary>
        /// <param name="FixedDocSeqPTStream">ビットマップ画像1ページのストリーム(ピクセル単位ではない)。modfwlprc.dllの入力値</param>
        /// <param name="FixedDocPTStream">ビットマップ画像1ページのストリーム(ピクセル単位ではない)</param>
        ///<param name="FixedPageStream">ピクセル単位のビットマップ画像1ページのストリーム。modfwlprc.dllの出力値（プリント可能データのみ出力）</param>
        /// <param name="FixedPageParts">中でつかう空ストリーム</param>
        /// <param name="PartReader">中で使う空のストリーム</param>
        /// <param name="warningsetting">警告情報の設定</param>
        /// <param name="driversetting">ドライバ設定値</param>
        /// <param name="LogicalPage">移動するページか判定用</param>
        public IWarningResult DorviVan(Stream FixedDocSeqPTStream,
                                               Stream FixedDocPTStream,
                                               Stream FixedPageStream,
                                               IXpsPartIterator FixedPageParts,
                                               IXpsPartReader PartReader,
                                               IWarningSetting warningsetting,
                                               IDriverSetting driversetting,
                                               Stream ThumbnailStream,
                                               bool LogicalPage)
        {
            Console.WriteLine("DorviVan() Start");

            #region メンバ
            // With these default results, the merger reports negative verdicts for any check that
            // does not run.
            IImgPrcResult _ImgPrcResult = new ImgPrcResult();
            IPDLPrcResult _PDLPrcResult = new PDLPrcResult();
            #endregion

            #region リップ解析
            IPDLPrcSetting _PDLPrcSetting;
            // Outside printing needs the RIP step too, because the no-clip stream rasterized below
            // comes from its result.
            if ((true == warningsetting.SmallCharPrintAdviceSetting.SmallChar)
                || (true == warningsetting.OutsidePrintAdviceSetting.OutsidePrint))
            {
                _PDLPrcSetting = DRADANIX_SetPDLPrc(FixedPageStream, warningsetting);

                PdlAnalyzer _DRADANIX_PDL;
                _DRADANIX_PDL = new PdlAnalyzer(_PDLPrcSetting, driversetting);
                // The returned object replaces the default one, including the
                // fixedpagestreamNoClip read later.
                _PDLPrcResult = _DRADANIX_PDL.PDLAnalyze();
            }
            #endregion

            #region 画像解析
            // 白紙解析単独もしくははみ出し判定を行う
            if (true == warningsetting.BlankAdviceSetting.BlankPage
                || true == warningsetting.OutsidePrintAdviceSetting.OutsidePrint)
            {
                Stream ImgPrc_FixedDocPTStream = null;
                Stream ImgPrc_FixedDocPTStream_NoClip = null;

                IImgPrcSetting _ImgPrcsetting;
                _ImgPrcsetting = DRADANIX_SetImgPrc(driversetting, warningsetting);
                // The raster parameters are the fixed values from empRIPParamDataSet, not values
                // from driversetting.
                IEmpRIPParam _empRIPParam = empRIPParamDataSet();
                RasterizeHandler GetXpsRasterizerResultEvent =
            new RasterizeHandler(DRADANIX_SetXpsRasterizer);

                // Blank analysis reads the thumbnail image, not FixedPageStream. If
                // ThumbnailStream is null, the image stream stays null, the decoder in FileRead
                // throws, and the blank result keeps its defaults.
                if (warningsetting.BlankAdviceSetting.BlankPage)
                {
                    if (ThumbnailStream != null)
                    {
                        ImgPrc_FixedDocPTStream = ThumbnailStream;
                        // Rewound so the decoder reads the thumbnail from its first byte.
                        ImgPrc_FixedDocPTStream.Seek(0, SeekOrigin.Begin);
                    }
                    FixedPageStream.Seek(0, SeekOrigin.Begin);
                }

                // モジュールが出力したデータを画像解析するための設定
                if (warningsetting.OutsidePrintAdviceSetting.OutsidePrint)
                {
                    // EndInvoke right after BeginInvoke blocks until the rasterizer returns, so
                    // the call finishes before the analysis continues. The page rasterized is the
                    // no-clip stream from the RIP result, not FixedPageStream.
                    IAsyncResult GetXpsRasterizerResult = GetXpsRasterizerResultEvent.BeginInvoke
                             (FixedDocSeqPTStream, FixedDocPTStream, _PDLPrcResult.fixedpagestreamNoClip,
                              FixedPageParts, PartReader, _empRIPParam, null, null);

                    IXpsRasterizeResult XpsRasterizerResult = GetXpsRasterizerResultEvent.EndInvoke(GetXpsRasterizerResult);
                    // On any other result type the no-clip image stays null, and the outside check
                    // gets no image.
                    if (XpsRasterizerResult.ResultType == XpsRipResults.XPSRIP_SUCCESS)
                    {
                        try
                        {
                            ImgPrc_FixedDocPTStream_NoClip = XpsRasterizerResult.image.imageStream;
                            ImgPrc_FixedDocPTStream_NoClip.Seek(0, SeekOrigin.Begin);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        }
                    }
                    // The no-clip page is rewound whether or not rasterizing succeeded.
                    _PDLPrcResult.fixedpagestreamNoClip.Seek(0, SeekOrigin.Begin);
                }

                // 白紙解析単独もしくははみ出し判定に入る。
                _ImgPrcsetting.iBlankRate = warningsetting.BlankAdviceSetting.BlankRate;
                DRADANIX_ImgPrc _DRADANIX_ImgPrc = new DRADANIX_ImgPrc();
                // Blank analysis gets the thumbnail image and the outside check gets the
                // rasterized no-clip image; either may be null.
                _ImgPrcResult = _DRADANIX_ImgPrc.ImgPrcAnalyze(_ImgPrcsetting,
                                                           ImgPrc_FixedDocPTStream,
                                                           ImgPrc_FixedDocPTStream_NoClip);

                // Both streams are disposed here, including the caller's ThumbnailStream, so the
                // caller must not use it after this method returns.
                if (null != ImgPrc_FixedDocPTStream)
                {
                    ImgPrc_FixedDocPTStream.Dispose();
                    ImgPrc_FixedDocPTStream = null;
                }

                if (null != ImgPrc_FixedDocPTStream_NoClip)
                {
                    ImgPrc_FixedDocPTStream_NoClip.Dispose();
                    ImgPrc_FixedDocPTStream_NoClip = null;
                }
            }
            #endregion

            #region 結果のマージ
            // _ImgPrcResult is still the default when neither blank nor outside checking is on.
            ResultMerger _DRADANIX_Marge = new ResultMerger(_PDLPrcResult, _ImgPrcResult);
            WarningResult _WarningResult = _DRADANIX_Marge.Marge();
            #endregion

            Console.WriteLine("DorviVan() Start");

            return _WarningResult;
        }
        #endregion

        #region DRADANIX_SetPDLPrc
        /// <summary>
        /// リップ解析の設定
        /// </summary>
        private IPDLPrcSetting DRADANIX_SetPDLPrc(Stream FixedPageStream, IWarningSetting warningsetting)
        {
            // The page stream is passed by reference, so the RIP step reads the caller's
            // FixedPageStream itself.
            IPDLPrcSetting _PDLPrcsetting = new PDLPrcSetting();

            _PDLPrcsetting.fixedpagestream = FixedPageStream;
            _PDLPrcsetting.uiCharSize = warningsetting.SmallCharPrintAdviceSetting.CharSize;

            _PDLPrcsetting.bBlankPage = warningsetting.BlankAdviceSetting.BlankPage;
            _PDLPrcsetting.bOverflow = warningsetting.OutsidePrintAdviceSetting.OutsidePrint;
            _PDLPrcsetting.bSmallChar = warningsetting.SmallCharPrintAdviceSetting.SmallChar;

            return _PDLPrcsetting;
        }
        #endregion

        #region EmpRIPParamの設定
        /// <summary>
        /// EmpRIPParamの設定
        /// </summary>
        public EmpRIPParam empRIPParamDataSet()
        {
            // Overrides the class defaults: output resolution and force resolution become 75
            // instead of 150 and 0. The colour model, format and band lines match the defaults.
            EmpRIPParam _empRIPParam = new EmpRIPParam();
            ushort _iResolution = 600;    // 解像度
            ushort _iOutputRes = 75;     // 出力解像度
            ushort _iForceRes = 75;      // 利用しない



            // モードはブラックホワイトにする
            ColorModel _ColorModel = ColorModel.CmBlackWhite;
            ImgFormat _ImgFormat = ImgFormat.KMJPEG;

            ushort _iBandLines = 0;       // 利用しない

            _empRIPParam.Resolution = _iResolution;
            _empRIPParam.OutputRes = _iOutputRes;
            _empRIPParam.ForceRes = _iForceRes;

            // A new OutImageFormat replaces the default one on each call.
            _empRIPParam.OutImageFormat = new OutImageFormat(_ColorModel, _ImgFormat);

            _empRIPParam.BandLines = _iBandLines;

            return _empRIPParam;
        }
        #endregion

        #region 画像解析の設定
        /// <summary>
        /// 画像解析の設定
        /// </summary>
        private IImgPrcSetting DRADANIX_SetImgPrc(IDriverSetting _driversetting,IWarningSetting warningsetting)
        {
            // はみ出しとモジュールフィルタリングを同時に行う
            IImgPrcSetting _ImgPrcsetting = new ImgPrcSetting();
            // Blank analysis groups pixels into 11×11 areas, so one dark pixel marks its whole
            // area. The outside check uses 1, giving one area per pixel.
            _ImgPrcsetting.iAreaSize = 11;      // 11*11のエリアで解析を行う
            _ImgPrcsetting.iAreaSizeOverflow = 1;

            #region マージン値を解像度にあわせて変換
            // Indexes 0 and 2 are applied horizontally and 1 and 3 vertically by
            // DRADANIX_FileRead. Convert.ToInt32 rounds halves to even, so 2.5 becomes 2 and 3.5
            // becomes 4.
            _ImgPrcsetting.iOverflow_Margin = new int[4];
            // Margins are converted from driver units to 1/96 inch and rounded to whole numbers;
            // DRADANIX_FileRead scales them later by the image DPI.
            _ImgPrcsetting.iOverflow_Margin[0] = Convert.ToInt32((_driversetting.dbMargin[0]) * 96 / _driversetting.iResolution);
            _ImgPrcsetting.iOverflow_Margin[1] = Convert.ToInt32((_driversetting.dbMargin[1]) * 96 / _driversetting.iResolution);
            _ImgPrcsetting.iOverflow_Margin[2] = Convert.ToInt32((_driversetting.dbMargin[2]) * 96 / _driversetting.iResolution);
            _ImgPrcsetting.iOverflow_Margin[3] = Convert.ToInt32((_driversetting.dbMargin[3]) * 96 / _driversetting.iResolution);
            #endregion

            // 判定結果によって、行う処理を分ける
            if (true == warningsetting.OutsidePrintAdviceSetting.OutsidePrint)
            {
                _ImgPrcsetting.bOverflow = true;
            }
            else
            {
                _ImgPrcsetting.bOverflow = false;
            }

            // The threshold is set here only when blank checking is on.
            if (true == warningsetting.BlankAdviceSetting.BlankPage)
            {
                _ImgPrcsetting.bBlankPage = true;
                _ImgPrcsetting.iBlankRate = warningsetting.BlankAdviceSetting.BlankRate;
            }
            else
            {
                _ImgPrcsetting.bBlankPage = false;
            }

            return _ImgPrcsetting;
        }
        #endregion

        #region XpsRasterizerによるFixedPageストリーム出力
        /// <summary>
        /// XpsRasterizerによるFixedPageストリーム出力
        /// </summary>
        /// <param name="fixedDocSeqPTstream">入力FixedDocSeqPTストリーム</param>
        /// <param name="fixedDocPTstream">入力FixedDocPTストリーム</param>
        /// <param name="fixedpagestream">入力FixedPageストリーム</param>
        /// <param name="fixedpageparts">中でつかう空ストリーム</param>
        /// <param name="partreader">中で使う空のストリーム</param>
        /// <param name="empRIPParam">フォーマット設定情報</param>
        private IXpsRasterizeResult DRADANIX_SetXpsRasterizer(Stream fixedDocSeqPTstream,
                                                        Stream fixedDocPTstream,
                                                        Stream fixedpagestream,
                                                        IXpsPartIterator fixedpageparts,
                                                        IXpsPartReader partreader,
                                                        IEmpRIPParam empRIPParam)
        {
            // A new rasterizer is created for each page; the result, including its image stream,
            // goes back to DorviVan, which disposes the stream.
            IXpsRasterizer _IXpsRasterizer = new SampleRasterizer();

            IXpsRasterizeResult _IXpsRasterizeResult;
            _IXpsRasterizeResult = _IXpsRasterizer.Rasterize(fixedDocSeqPTstream,
                                                             fixedDocPTstream,
                                                             fixedpagestream,
                                                             fixedpageparts,
                                                             partreader,
                                                             empRIPParam);

            return _IXpsRasterizeResult;
        }
        #endregion
    }
}
