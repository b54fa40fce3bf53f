/*
 * Carries the RIP analysis result from PdlAnalyzer: the small-character flag and font size that
 * ResultMerger reads, and the no-clip page stream that AdviceWarn rasterizes for the outside check
 * and rewinds afterwards.
 */
using System.IO;

namespace DorviVan
{
    public class PDLPrcResult : IPDLPrcResult
    {
        /// <summary>
        /// 小さい文字出力判定フラグ
        /// </summary>
        private bool _bSmallChar;

        /// <summary>
        /// 文字サイズ
        /// </summary>
        private int _iFontSize;

        /// <summary>
        /// モジュール非クリップした文書を格納するストリーム
        /// </summary>
        private Stream _fixedpagestreamNoClip;


    #region IPDLPrcResult メンバ

        public bool bSmallChar 
        {
            get { return _bSmallChar; } 
            set { _bSmallChar = value; }
        }

        public int iFontSize
        {
            get { return _iFontSize; }
            set { _iFontSize = value; }
        }

        /// <summary>
        /// Null on a fresh instance; AdviceWarn reads it only after PdlAnalyzer has returned its
        /// own result.
        /// </summary>
        public Stream fixedpagestreamNoClip
        {
            get { return _fixedpagestreamNoClip; }
            set { _fixedpagestreamNoClip = value; }
        }
    #endregion

    }
}
