/*
 * Carries the image-analysis outcome from DRADANIX_ImgPrc to ResultMerger: the blank-page flag,
 * the white-area percentage and the outside-print flag, which stay false or 0.0 until set.
 */
namespace DorviVan
{
    /// <summary>
    /// 画像処理結果保存クラス
    /// </summary>
    public class ImgPrcResult : IImgPrcResult
    {
        private bool _bBLANKPAGE;
        /// <summary>
        /// Whole-number percentage from DRADANIX_WhitePaper.GetWhiteArea; it stays 0.0 when blank
        /// checking did not run.
        /// </summary>
        private double _dbBlankRate;
        private bool _bOUTSIDE;

        #region IImgPrcResult メンバ

        public bool bBLANKPAGE 
        { 
            get { return _bBLANKPAGE; } 
            set { _bBLANKPAGE = value; } 
        }

        public double dbBlankRate 
        { 
            get  { return _dbBlankRate; } 
            set  { _dbBlankRate = value; } 
        }

        public bool bOUTSIDE 
        { 
            get { return _bOUTSIDE; } 
            set { _bOUTSIDE = value; }
        }

        #endregion
    }
}
