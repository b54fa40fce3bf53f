/*
 * Turns the two analysis results into one WarningResult. The constructor keeps the RIP result and
 * the image result, and Marge reads each once to build the small-character, blank-page and
 * outside-print verdicts. Each flag maps to a positive or a negative enum value, so the OTHER
 * values set up first are always replaced before the result is built. Marge reads only the two
 * objects handed in, so it must run after both analyses have filled them.
 */
using System;
using DorviVan;

namespace AdviceWarnInternal
{
    class ResultMerger
    {
        #region メンバ
        /// <summary>
        /// リップ処理結果取得用
        /// </summary>
        private IPDLPrcResult _PDLPrcResult;

        /// <summary>
        /// 画像解析処理結果取得用
        /// </summary>
        private IImgPrcResult _ImgPrcResult;
        #endregion

        #region インスタンス生成
        /// <summary>
        /// インスタンス生成
        /// </summary>
        /// <param name="pdlparcresult">リップ処理結果格納用</param>
        /// <param name="imgprcresult">画像解析処理結果格納用</param>
        public ResultMerger(IPDLPrcResult pdlparcresult, IImgPrcResult imgprcresult)
        {
            // Only references are kept; the values are read when Marge runs, not here.
            _PDLPrcResult = pdlparcresult;
            _ImgPrcResult = imgprcresult;
        }
        #endregion

        #region マージ結果を代入
        /// <summary>
        /// マージ結果を代入
        /// </summary>
        /// <returns>マージ結果</returns>
        public DorviVan.WarningResult Marge()
        {
            Console.WriteLine("Marge() Start");

            DorviVan.WarningResult _WarningResult = null;
            DorviVan.WarningResult.CBlankAdviceResult _BlankAdviceResult =
                        new DorviVan.WarningResult.CBlankAdviceResult(
                        DorviVan.BlankResultEnum.DRADANIX_BLANKPAGE_OTHER, 0.0);

            DorviVan.WarningResult.COutsidePrintAdviceResult _OutsideResult =
                new DorviVan.WarningResult.COutsidePrintAdviceResult(
                DorviVan.OutsideResultEnum.DRADANIX_OUTSIDE_OTHER);

            DorviVan.WarningResult.CSmallCharPrintAdviceResult _SmallCharResult =
                new DorviVan.WarningResult.CSmallCharPrintAdviceResult(
                DorviVan.SmallResultEnum.DRADANIX_SMALLCHAR_OTHER, -1);

            #region 小さい文字判定
            // When the RIP analysis was skipped, AdviceWarn passes a fresh PDLPrcResult, so
            // bSmallChar is false and this yields SMALLCHAR_NOT with font size 0.
            if (_PDLPrcResult.bSmallChar)
            {
                _SmallCharResult
                    = new DorviVan.WarningResult.CSmallCharPrintAdviceResult(
                        DorviVan.SmallResultEnum.DRADANIX_SMALLCHAR,
                        _PDLPrcResult.iFontSize);
            }
            else
            {
                _SmallCharResult =
                    new DorviVan.WarningResult.CSmallCharPrintAdviceResult(
                    DorviVan.SmallResultEnum.DRADANIX_SMALLCHAR_NOT,
                    _PDLPrcResult.iFontSize);
            }
            #endregion

            #region 白紙判定
            // The rate is passed on in both cases; when image analysis was skipped it is the
            // default 0.0 alongside BLANKPAGE_NOT.
            if (_ImgPrcResult.bBLANKPAGE)
            {
                _BlankAdviceResult =
                    new DorviVan.WarningResult.CBlankAdviceResult(
                    DorviVan.BlankResultEnum.DRADANIX_BLANKPAGE,
                    _ImgPrcResult.dbBlankRate);
            }
            else
            {
                _BlankAdviceResult =
                    new DorviVan.WarningResult.CBlankAdviceResult(
                    DorviVan.BlankResultEnum.DRADANIX_BLANKPAGE_NOT,
                    _ImgPrcResult.dbBlankRate);
            }
            #endregion

            #region はみ出し判定
            // No measurement travels with this verdict; only the flag decides it.
            if (_ImgPrcResult.bOUTSIDE)
            {
                _OutsideResult =
                    new DorviVan.WarningResult.COutsidePrintAdviceResult(
                    DorviVan.OutsideResultEnum.DRADANIX_OUTSIDE);
            }
            else
            {
                _OutsideResult =
                    new DorviVan.WarningResult.COutsidePrintAdviceResult(
                    DorviVan.OutsideResultEnum.DRADANIX_OUTSIDE_NOT);
            }
            #endregion

            // The argument order is blank, outside, then small character.
            _WarningResult = new DorviVan.WarningResult(
                                   _BlankAdviceResult,
                                   _OutsideResult,
                                   _SmallCharResult
                                   );

            Console.WriteLine("Marge() Fin");
            return _WarningResult;
        }
        #endregion
    }
}
