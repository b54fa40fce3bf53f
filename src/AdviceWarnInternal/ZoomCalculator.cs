/*
 * Computes the overall enlargement ratio for a page from the driver settings. It sizes the input
 * and output paper and converts the margins to 1/96 inch. It then works out a base ratio plus
 * separate ratios for N-up, poster, booklet and bind shift, each left at 1 unless its feature is
 * on. The final step picks which ratios to multiply, by a fixed priority of N-up, then booklet,
 * then poster, then bind shift alone, and rounds to six decimals. ToHalfAdjust is static, so it
 * can be used without an instance.
 */
using System;
using System.Windows;
using DorviVan;

namespace AdviceWarnInternal
{
    partial class ZoomCalculator
    {
        #region メンバ
        /// <summary>
        /// ドライバ設定値格納用
        /// </summary>
        private IDriverSetting _IDriverSetting;
        #endregion

        #region インスタンス化
        /// <summary>
        /// The settings object is read on every call, so later changes to it show up in the next
        /// ZoomCaluculation.
        /// </summary>
        public ZoomCalculator(IDriverSetting idriversetting)
	    {
            _IDriverSetting = idriversetting;
	    }
        #endregion

        #region 拡大率を算出
        /// <summary>
        /// 拡大率を算出
        /// </summary>
        /// <returns>拡大率</returns>
        public double ZoomCaluculation()
        {
            double dbZoom = 0.0;

            #region 入力サイズ決定
            Rect _InputPaper;
            _InputPaper = new Rect();
            // GetPaperRect fills the Rect passed by reference from the size given.
            GetPaperRect(ref _InputPaper, _IDriverSetting.szInputPaper);

            Console.WriteLine("__InputPaper.Width={0}, __InputPaper.Height={1}",
                               _InputPaper.Width, _InputPaper.Height);
            #endregion

            #region 出力サイズ決定
            Rect _OutputPaper;
            _OutputPaper = new Rect();

            // 製本
            if ((_IDriverSetting.iBookletType == 0) &&
                (_IDriverSetting.bBooklet == true))
            {
                // For the two-sided booklet type the output is the half-size sheet, so every ratio
                // below that uses _OutputPaper is relative to it.
                GetPaperRect(ref _OutputPaper, _IDriverSetting.szHalfPaper);
            }
            else
            {
                GetPaperRect(ref _OutputPaper, _IDriverSetting.szOutputPaper);
            }

            Console.WriteLine("_IDriverSetting.szOutputPaper.Width={0}, _IDriverSetting.szOutputPaper.Height={1}",
                               _OutputPaper.Width, _OutputPaper.Height);

            #endregion

            #region マージン処理
            // マージン情報を「1/1000inch」から「1/96inch」に変換する
            double[] dbMargin = new double[]{(_IDriverSetting.dbMargin[0]) * 96 / _IDriverSetting.iResolution,
                                             (_IDriverSetting.dbMargin[1]) * 96 / _IDriverSetting.iResolution,
                                             (_IDriverSetting.dbMargin[2]) * 96 / _IDriverSetting.iResolution,
                                             (_IDriverSetting.dbMargin[3]) * 96 / _IDriverSetting.iResolution};
            #endregion

            #region 基本的な拡大率算出
            // dbMargin above divides by iResolution, so the margins are read as 1/iResolution
            // inch; for example 500 at iResolution 1000 becomes 48. The arithmetic is in double,
            // so an iResolution of 0 gives infinite margins rather than an exception.
            double dbBaseZoom = 1.0;
            // The base ratio compares the whole input page with the output page and is given no
            // margins.
            dbBaseZoom = CalcNin1Zoom(_InputPaper, _OutputPaper);

            Console.WriteLine("dbBaseZoom = " + dbBaseZoom);
            #endregion

            #region N-up印刷時の拡大出力率算出

            // N-up印刷の機能が無効化している場合は、「1」が代入される。
            double dbNin1Zoom = 1.0;
            if (_IDriverSetting.bNin1)
            {
                Rect _Nin1Rectsrc = new Rect();
                Rect _Nin1Rectdest = new Rect();

                // Rect is a value type, so these assignments copy _OutputPaper, and swapping the
                // destination below leaves both the source and _OutputPaper unchanged.
                _Nin1Rectsrc = _OutputPaper;
                _Nin1Rectdest = _OutputPaper;

                // N-upの配置に合わせて、回転させる処理
                if ((0 == _IDriverSetting.iNin1Type) ||
                    (2 == _IDriverSetting.iNin1Type))
                {
                    // Layout types 0 and 2 swap width and height, so the ratio is taken against
                    // the output sheet turned a quarter turn; for example 794×1123 becomes
                    // 1123×794.
                    _Nin1Rectdest.Width = _OutputPaper.Height;
                    _Nin1Rectdest.Height = _OutputPaper.Width;
                }
                // Of the ratio calls, only this one receives the margins.
                dbNin1Zoom = CalcNin1Zoom(_Nin1Rectsrc, _Nin1Rectdest, dbMargin);
            }

            Console.WriteLine("dbNin1Zoom = "+ dbNin1Zoom);
            #endregion

            #region ポスター印刷時の拡大率出力率算出

            // ポスター印刷の機能が無効化している場合は、「1」が代入される。
            double dbPosterZoom = 1.0;
            if (_IDriverSetting.bPoster)
            {
                // Computed whenever bPoster is set, but used below only when neither N-up nor
                // booklet is on.
                dbPosterZoom = CalcPosterZoom();
            }

            Console.WriteLine("dbPosterZoom = "+ dbPosterZoom);
            #endregion

            #region 書籍印刷時の拡大率算出

            // 書籍印刷の機能が無効化している場合は、「1」が代入される。
            double dbBookZoom = 1.0;
            if (_IDriverSetting.bBooklet)
            {
                // 製本タイプ：表裏印刷
                if (_IDriverSetting.iBookletType == 0)
                {
                    Rect _BookOutputRectdest = new Rect();
                    _BookOutputRectdest.X = _OutputPaper.X;
                    _BookOutputRectdest.Y = _OutputPaper.Y;
                    // As with N-up, the two-sided booklet measures the output sheet against itself
                    // turned sideways.
                    _BookOutputRectdest.Width = _OutputPaper.Height;
                    _BookOutputRectdest.Height = _OutputPaper.Width;

                    dbBookZoom = ConvertBookletZoom(_OutputPaper, _BookOutputRectdest);
                }

                // 製本タイプ：見開き印刷
                else if (_IDriverSetting.iBookletType == 1)
                {
                    // 製本の二分割する際に使用する方向
                    int iLeftToRight = 0;
                    int iTopToBottom = 0;

                    // ページの向き
                    if (_IDriverSetting.iOrientation == 0)
                    {
                        // 縦の時
                        iLeftToRight = 2;
                        iTopToBottom = 1;
                    }
                    else
                    {
                        // 横の時
                        iLeftToRight = 1;
                        iTopToBottom = 2;
                    }

                    Rect _BookInputRect = new Rect();
                    Rect _BookOutputRect = new Rect();
                    // The spread type starts from the full output size, not szHalfPaper, and
                    // compares it with the same size with width and height exchanged.
                    GetPaperRect(ref _BookInputRect, _IDriverSetting.szOutputPaper);

                    GetPaperRect(ref _BookOutputRect, 
                                  new Size(_IDriverSetting.szOutputPaper.Height,
                                           _IDriverSetting.szOutputPaper.Width));

                    dbBookZoom = ConvertBookletZoom(_BookInputRect, _BookOutputRect,
                                                    iLeftToRight, iTopToBottom);
                }
            }
            Console.WriteLine("dbBookZoom = " + dbBookZoom);
            #endregion

            #region パンチ印刷時の拡大率算出

            // パンチ印刷の機能が無効化している場合は、「1」が代入される。
            double dbBindZoom = 1.0;
            if (_IDriverSetting.bBindShift)
            {
                int ishift = 0;

                if (_IDriverSetting.bFrontSide == true)
                {
                    ishift = _IDriverSetting.iFrontShiftValue;
                }
                else
                {
                    ishift = _IDriverSetting.iBackShiftValue;
                }
                // The shift is converted from 1/1000 inch to 1/96 inch in double arithmetic; for
                // example 250 becomes 24.0.
                double dbShift = ((ishift) * 96) / 1000.0;
                // The shift goes where the N-up call passes its margins, against the same input
                // and output rectangles as the base ratio.
                dbBindZoom = CalcNin1Zoom(_InputPaper, _OutputPaper, dbShift);
            }
            Console.WriteLine("dbBindZoom = " + dbBindZoom);
            #endregion

            // 拡大出力率は「倍数で掛け算」していく
            dbZoom = dbBaseZoom;
            // The branches are exclusive and tested in this order. With N-up on, the poster ratio
            // is ignored and a booklet ratio counts only for the spread type. For example, base
            // 0.5, N-up 0.5 and bind 0.9 give 0.225.
            if (_IDriverSetting.bNin1)
            {
                dbZoom = dbBaseZoom * dbNin1Zoom;

                if ((_IDriverSetting.bBooklet)
                    && (1 == _IDriverSetting.iBookletType))
                {
                    dbZoom = dbZoom * dbBookZoom;
                }

                if (true == _IDriverSetting.bBindShift)
                {
                    dbZoom = dbZoom * dbBindZoom;
                }
            }
            else if (_IDriverSetting.bBooklet)
            {
                // 製本タイプ：表裏印刷の場合
                if (0 == _IDriverSetting.iBookletType)
                {
                    // For the two-sided type the booklet ratio replaces the base ratio instead of
                    // multiplying it.
                    dbZoom = dbBookZoom;
                }
                else if (1 == _IDriverSetting.iBookletType) // 製本タイプ：見開き印刷の場合
                {
                    dbZoom = dbZoom * dbBookZoom;
                }
                if (true == _IDriverSetting.bBindShift)
                {
                    dbZoom = dbZoom * dbBindZoom;
                }
            }
            else if (_IDriverSetting.bPoster)
            {
                dbZoom = dbBaseZoom * dbPosterZoom;
                if (true == _IDriverSetting.bBindShift)
                {
                    dbZoom = dbZoom * dbBindZoom;
                }
            }
            // パンチズラしの印刷の場合
            else if (true == _IDriverSetting.bBindShift)
            {
                // With no other feature on, only the bind shift changes the base ratio; with
                // nothing on, dbZoom stays the base ratio.
                dbZoom = dbBaseZoom * dbBindZoom;
            }

            // 少数点以下六桁で四捨五入
            dbZoom = ToHalfAdjust(dbZoom, 6);

            Console.WriteLine("dbZoom = " + dbZoom);
            return dbZoom;
        }
        #endregion

        #region 四捨五入する
        /// <summary>
        /// 四捨五入する
        /// </summary>
        /// <param name="dValue">元の数値</param>
        /// <param name="iDigits">小数点以下の桁数</param>
        public static double ToHalfAdjust(double dValue, int iDigits)
        {
            // Same rounding as DRADANIX_Util.ToHalfAdjust, kept static here because this class
            // does not derive from it.
            double dCoef = System.Math.Pow(10, iDigits);
            // Rounds halves away from zero. With 1 digit, 1.25 scales to 12.5, and Floor(13.0)
            // gives 1.3. Negative values mirror this with Ceiling after subtracting 0.5, so -1.25
            // gives -1.3.
            if (0 < dValue)
            {
                return System.Math.Floor((dValue * dCoef) + 0.5) / dCoef;
            }
            else
            {
                return System.Math.Ceiling((dValue * dCoef) - 0.5) / dCoef;
            }
        }
        #endregion
    }
}
