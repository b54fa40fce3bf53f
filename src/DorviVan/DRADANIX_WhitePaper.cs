/*
 * Decides whether a page is blank from the area grid that DRADANIX_FileRead builds, where 1 marks
 * an area with a dark pixel. CheckBlankPaper clears m_bWhitePaper on the first marked area.
 * GetWhiteArea counts white and marked areas and derives the white percentage, which CheckBlanRate
 * compares with the threshold, so CheckBlanRate must run after GetWhiteArea. The caller reads the
 * public fields afterwards.
 */
using System;

namespace DorviVan
{
    /// <summary>
    /// 白紙判定クラス
    /// </summary>
    public class DRADANIX_WhitePaper : DRADANIX_Util
    {
        /// <summary>
        /// Set by CheckBlanRate: true when the white percentage reaches m_iBrankRate.
        /// </summary>
        public bool m_bBrankRate;       // 白紙割合

        /// <summary>
        /// Starts true, and only CheckBlankPaper can clear it.
        /// </summary>
        public bool m_bWhitePaper = true; // 白紙かどうか

        /// <summary>
        /// These counters are never reset, so a second GetWhiteArea call adds to them.
        /// </summary>
        public int m_iWhiteNum;         // 白エリア数
        public int m_iNoWhiteNum;         // 非白エリア数
        /// <summary>
        /// Percentage of white areas, rounded down to a whole number.
        /// </summary>
        public double m_dbWhite;        // 白エリア率
        public double m_dbNoWhite;        // 非白エリア率

        public int m_iBrankRate;        // 判定白紙率

        /// <summary>
        /// The loops run over these counts, so they must not exceed the grid's dimensions, which
        /// are [height, width].
        /// </summary>
        private int m_iArrayNumW;       // 画像解析幅
        private int m_iArrayNumH;       // 画像解析高さ

        #region インスタンス生成
        /// <summary>
        /// インスタンス生成
        /// </summary>
        /// <param name="iBrankRate">設定値：白紙判定の閾値</param>
        /// <param name="iArrayNumW">幅方向エリア数</param>
        /// <param name="m_iArrayNumH">高さ方向エリア数</param>
        public DRADANIX_WhitePaper( int iBrankRate, int iArrayNumW, int m_iArrayNumH)
        {
            Console.Write("DRADANIX_WhitePaper Genarate Start\r\n");

            this.m_iBrankRate = iBrankRate;
            this.m_iArrayNumW = iArrayNumW;
            this.m_iArrayNumH = m_iArrayNumH;

            Console.Write("DRADANIX_WhitePaper Genarate Fin\r\n");
        }
        #endregion

        #region 白紙判定
        /// <summary>
        /// 白紙判定
        /// </summary>
        /// <param name="byResult">白紙判定された結果</param>
        public void CheckBlankPaper(byte[,] byResult)
        {
            Console.Write("CheckBlankPaper() Start\r\n");

            // 黒があったら白紙ではない
            for (int i = 0; i < m_iArrayNumH; i++)
            {
                for (int j = 0; j < m_iArrayNumW; j++)
                {
                    // The grid is indexed [row, column], height first.
                    if (1 == byResult[i, j])
                    {
                        this.m_bWhitePaper = false;
                        Console.Write("CheckBlankPaper() Fin\r\n");
                        return;
                    }
                }
            }

            Console.Write("CheckBlankPaper() Fin\r\n");
        }
        #endregion

        #region 白紙の割合チェック
        /// <summary>
        /// 白紙の割合チェック
        /// </summary>
        public void CheckBlanRate()
        {
            Console.Write("CheckBlanRate() Start\r\n");

            // 紙全体の内、設定された割合未満だったら「False」、そうでなければ「True」

            Console.Write("m_iBrankRate= "+ m_iBrankRate.ToString() + ", Rate = " + m_dbWhite.ToString() + "\r\n");

            // Equality counts as blank: with a threshold of 90, a rate of 90 gives true and 89
            // gives false.
            if (m_iBrankRate > this.m_dbWhite)
            {
                this.m_bBrankRate = false;
            }
            else
            {
                this.m_bBrankRate = true;
            }
            Console.Write("CheckBlanRate() Fin\r\n");
        }
        #endregion

        #region 白エリア取得
        /// <summary>
        /// 白エリア取得
        /// </summary>
        /// <param name="byResult">白紙判定された結果</param>
        public void GetWhiteArea(byte[,] byResult)
        {
            Console.Write("GetWhiteArea() Start\r\n");

            // 比較して白もしくは黒をカウントする
            for (int i = 0; i < m_iArrayNumH; i++)
            {
                for (int j = 0; j < m_iArrayNumW; j++)
                {
                    if (0 == byResult[i, j])
                    {
                        this.m_iWhiteNum++;
                    }
                    else
                    {
                        this.m_iNoWhiteNum++;
                    }
                }
            }

            // Whole-number percentage rounded down: 199 white areas out of 200 give 99.5, stored
            // as 99. FileRead rejects empty grids, so the total is positive on that path.
            m_dbWhite = ToRoundDown(((double)m_iWhiteNum * 100) / (double)(m_iWhiteNum + m_iNoWhiteNum), 0);

            Console.Write("Wh=" + ToHalfAdjust((((double)m_iWhiteNum / (double)(m_iWhiteNum + m_iNoWhiteNum)) * 100), 2).ToString() + "→" + m_dbWhite + "\r\n");

            // Derived from the whole-number white rate, so the two rates always sum to 100.
            m_dbNoWhite = ToHalfAdjust(100 - m_dbWhite, 2);

            Console.Write("Wh.Num=" + m_iWhiteNum.ToString() + "\r\n");
            Console.Write("All.Num=" + (m_iWhiteNum + m_iNoWhiteNum).ToString() + "\r\n");
            Console.Write("GetWhiteArea() Fin\r\n");
        }
        #endregion
    }
}
