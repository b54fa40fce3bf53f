/*
 * Carries the image-analysis options that AdviceWarn builds to DRADANIX_ImgPrc: area sizes for the
 * blank and outside checks, the two check switches, the blank threshold and the margins in 1/96
 * inch.
 */
namespace DorviVan
{
    public class ImgPrcSetting : IImgPrcSetting
    {
        /// <summary>
        /// AdviceWarn sets 11, so blank analysis works on 11×11 pixel squares.
        /// </summary>
        private int _iAreaSize;         // 文書解析エリアサイズ(幅高さ同じ値とする)
        /// <summary>
        /// AdviceWarn sets 1, giving one area per pixel.
        /// </summary>
        private int _iAreaSizeOverflow; // 文書解析エリア(はみ出し検知判定用)
        private bool  _bBlankPage;      // 白紙検知
        /// <summary>
        /// Percentage threshold compared against the white area rate in
        /// DRADANIX_WhitePaper.CheckBlanRate.
        /// </summary>
        private int _iBlankRate;        // 白紙判定の割合
        private bool  _bOverflow;       // はみ出し検知判定
        /// <summary>
        /// Four values, with 0 and 2 applied horizontally and 1 and 3 vertically. It is null until
        /// set, and the blank read indexes all four.
        /// </summary>
        private int[] _iOverflow_Margin;// はみ出し判定用マージン値

        #region IImgPrcSetting メンバ

        public int iAreaSize 
        { 
            get { return _iAreaSize;}
            set { _iAreaSize = value; } 
        }

        public int iAreaSizeOverflow
        {
            get { return _iAreaSizeOverflow; } 
            set { _iAreaSizeOverflow = value; }
        }

        public bool bBlankPage 
        { 
            get { return _bBlankPage;} 
            set { _bBlankPage = value; } 
        }

        public int iBlankRate 
        { 
            get { return _iBlankRate;  }
            set { _iBlankRate = value; } 
        }

        public bool bOverflow 
        {
            get { return _bOverflow; } 
            set { _bOverflow = value; }
        }

        /// <summary>
        /// The array is returned by reference, so changes made through the getter affect the
        /// setting itself.
        /// </summary>
        public int[] iOverflow_Margin 
        { 
            get { return _iOverflow_Margin; } 
            set { _iOverflow_Margin = value; }
        }

        #endregion
    }
}
