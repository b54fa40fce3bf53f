/*
 * Runs the image checks set in an IImgPrcSetting and fills an ImgPrcResult. The blank-page check
 * reads the first stream through DRADANIX_FileRead with the configured area size and margins, then
 * DRADANIX_WhitePaper decides from the area grid. The outside check reads the no-clip stream with
 * its own area size and zero margins, and hands the grid to DRADANIX_Overflow together with the
 * configured margins. A failed read returns the result as filled so far, and any exception is
 * logged and the partial result returned.
 */
using System;
using System.IO;

namespace DorviVan
{
    public class DRADANIX_ImgPrc
    { 
        #region 画像解析判定
        /// <summary>
        /// 画像解析判定
        /// </summary>
        public IImgPrcResult ImgPrcAnalyze(IImgPrcSetting _ImgPrcsetting,
                                           Stream _bmpData,
                                           Stream _bmpDataNoClip)
        {
            Console.Write("ImgPrcAnalyze() Start\r\n");

            bool bRet;
            // Starts with both flags false and a rate of 0.0; the checks only ever set a flag to
            // true.
            IImgPrcResult _ImgPrcResult = new ImgPrcResult();
            int iArrayNumW = 0; // エリアサイズ
            int iArrayNumH = 0; // エリアサイズ

            try
            {
                #region 変数宣言
                // bitmapファイルの取得
                System.Windows.Media.Imaging.BitmapFrame frame = null;

                // 解析結果
                byte[,] byResult = new byte[0, 0];

                // 白紙解析のインスタンス
                DRADANIX_WhitePaper _DRADANIX_WhitePaper = null;

                // はみ出し検知判定のインスタンス
                DRADANIX_Overflow _DRADANIX_Overflow = null;
                #endregion

                // 白紙解析
                if (_ImgPrcsetting.bBlankPage)
                {
                    DRADANIX_FileRead _DRADANIX_FileRead = new DRADANIX_FileRead();

                    // 画像解析を行う
                    bRet = _DRADANIX_FileRead.FileRead(_bmpData,
                                                    _ImgPrcsetting.iAreaSize,
                                                    _ImgPrcsetting.iOverflow_Margin,
                                                    ref byResult, ref frame,
                                                    ref iArrayNumW, ref iArrayNumH);
                    // Returning here also skips the outside check, even when it is enabled.
                    if (!bRet)
                    {
                        Console.Write("Abnormal end - FileRead()\r\n");
                        Console.Write("ImgPrcAnalyze() Fin\r\n");
                        return _ImgPrcResult;
                    }

                    // 白紙判定
                    _DRADANIX_WhitePaper = new DRADANIX_WhitePaper(_ImgPrcsetting.iBlankRate,
                                                            iArrayNumW, iArrayNumH);
                    if (_ImgPrcsetting.bBlankPage)
                    {
                        // The order matters: GetWhiteArea computes m_dbWhite, which CheckBlanRate
                        // then compares with the threshold.
                        _DRADANIX_WhitePaper.CheckBlankPaper(byResult);
                        _DRADANIX_WhitePaper.GetWhiteArea(byResult);
                        _DRADANIX_WhitePaper.CheckBlanRate();

                        _ImgPrcResult.dbBlankRate = _DRADANIX_WhitePaper.m_dbWhite;

                        // A page is blank when no area holds a dark pixel, or when the white-area
                        // percentage reaches the threshold; for example, a threshold of 90 with
                        // 95% white areas gives true.
                        if ((true == _DRADANIX_WhitePaper.m_bWhitePaper) ||
                            (true == _DRADANIX_WhitePaper.m_bBrankRate))
                        {
                            _ImgPrcResult.bBLANKPAGE = true;
                        }
                    }
                }

                // はみ出し検知判定
                if (_ImgPrcsetting.bOverflow)
                {
                    // 初期化
                    frame = null;
                    // Resets the frame and grid shared with the blank-page read before this check.
                    byResult = new byte[0, 0];

                    // 画像解析
                    // モジュールが出力したデータを画像解析する
                    if (_bmpDataNoClip != null)
                    {
                        DRADANIX_FileRead _DRADANIX_FileRead_NoClip = new DRADANIX_FileRead();
                        // Zero margins let the read grid the full image; the configured margins go
                        // to CheckOverflow instead.
                        int[] iMargin = new int[4]{0, 0, 0, 0};

                        bRet = _DRADANIX_FileRead_NoClip.FileRead(_bmpDataNoClip,
                                                               _ImgPrcsetting.iAreaSizeOverflow, iMargin,
                                                               ref byResult, ref frame,
                                                               ref iArrayNumW, ref iArrayNumH);
                        if (!bRet)
                        {
                            Console.Write("Abnormal end - FileRead()\r\n");
                            Console.Write("ImgPrcAnalyze() Fin\r\n");
                            return _ImgPrcResult;
                        }

                    }

                    // 面倒なので、このまま使用する
                    _DRADANIX_Overflow = new DRADANIX_Overflow(_ImgPrcsetting.iAreaSizeOverflow,
                                                         iArrayNumH, iArrayNumW);

                    // はみだし検知判定
                    if (_ImgPrcsetting.bOverflow)
                    {
                        // The Overflow constructor above takes height before width. If
                        // _bmpDataNoClip was null, frame is null and byResult empty here, while
                        // the area counts still hold the values from the blank-page read.
                        bRet = _DRADANIX_Overflow.CheckOverflow(frame, byResult,
                                                             _ImgPrcsetting.iOverflow_Margin);
                        // A failed check is only logged; the edge flags are still read.
                        if (!bRet)
                        {
                            Console.Write("Fail CheckOverflow()\r\n");
                        }

                        if ((_DRADANIX_Overflow.m_bOutSideBottom) ||
                            (_DRADANIX_Overflow.m_bOutSideLeft) ||
                            (_DRADANIX_Overflow.m_bOutSideRight) ||
                            (_DRADANIX_Overflow.m_bOutSideTop))
                        {
                            // Any one of the four edges being set marks the page as printing
                            // outside.
                            _ImgPrcResult.bOUTSIDE = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("ImgPrcAnalyze():Exception={0}", e);
            }

            Console.Write("ImgPrcAnalyze() Fin\r\n");
            return _ImgPrcResult;
        }
        #endregion
    }
}
