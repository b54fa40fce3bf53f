/*
 * Pairs a colour model with an image format for the rasterizer's IOutImageFormat; both AdviceWarn
 * and EmpRIPParam build it as black-and-white JPEG.
 */
using XpsRasterizer;

namespace DorviVan
{
    public class OutImageFormat : IOutImageFormat
    {
        #region インスタンス化

        /// <summary>
        /// インスタンス化
        /// </summary>
        /// <param name="colorModel">カラーモデル</param>
        /// <param name="imageFormat">画像フォーマット</param>
        public OutImageFormat(ColorModel colorModel, ImgFormat imageFormat)
        {
            m_ColorModel = colorModel;
            m_ImagFormat = imageFormat;
        }
        #endregion

        #region IOutImageFormat メンバ
        /// <summary>
        /// Set by the constructor and exposed through _ColorModel and _ImagFormat.
        /// </summary>
        private ColorModel m_ColorModel;     // カラーモデル
        private ImgFormat m_ImagFormat;      // 画像フォーマット

        public ColorModel _ColorModel
        {
            get
            {
                return m_ColorModel;
            }
            set
            {
                m_ColorModel = value;
            }
        }

        public ImgFormat _ImagFormat
        {
            get
            {
                return m_ImagFormat;
            }
            set
            {
                m_ImagFormat = value;
            }
        }
    #endregion
    }
}
