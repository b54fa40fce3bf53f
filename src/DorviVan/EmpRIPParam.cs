/*
 * Holds the raster parameters handed to the rasterizer through IEmpRIPParam: resolution, output
 * resolution, force resolution, output image format and band lines. The defaults are 600, 150, 0,
 * black-and-white JPEG and 0. AdviceWarn.empRIPParamDataSet overwrites each of them before use,
 * setting both output and force resolution to 75.
 */
using XpsRasterizer;

namespace DorviVan
{
    public class EmpRIPParam : IEmpRIPParam
    {

        #region IEmpRIPParam メンバ
        private ushort _iResolution = 600;    // [該当機能では不要]解像度、ユーザー設定値
        private ushort _iOutputRes = 150;     // [該当機能では不要]出力解像度、ユーザー設定値
        /// <summary>
        /// Stays 0 unless set.
        /// </summary>
        private ushort _iForceRes;

        /// <summary>
        /// Each instance gets its own default format object, and the setter replaces the reference.
        /// </summary>
        private XpsRasterizer.IOutImageFormat _iOutImageFormat 
            = new OutImageFormat(   ColorModel.CmBlackWhite,// [該当機能では不要]BW画像になってます
                                    XpsRasterizer.ImgFormat.KMJPEG);

        private ushort _iBandLines = 0; // [該当機能では不要]ストライプエリア行数、ユーザー設定値

        public ushort Resolution
        {
            get 
            {
                return _iResolution;
            }
            set
            {
                _iResolution = value;
            }
        }

        public ushort OutputRes
        {
            get
            {
                return _iOutputRes;
            }
            set
            {
                _iOutputRes = value;
            }
        }

        public ushort ForceRes
        {
            get
            {
                return _iForceRes;
            }
            set
            {
                _iForceRes = value;
            }
        }

        public XpsRasterizer.IOutImageFormat OutImageFormat
        {
            get
            {
                return _iOutImageFormat;
            }
            set
            {
                _iOutImageFormat = value;
            }
        }

        public ushort BandLines
        {
            get
            {
                return _iBandLines;
            }
            set
            {
                _iBandLines = value;
            }
        }

        #endregion
    }
}
