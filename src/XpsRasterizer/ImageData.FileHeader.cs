namespace XpsRasterizer
{
    public partial class SampleRasterizer
    {
    internal partial class BmpHeader
    {
        /// <summary>
        /// Recomputes the file header from the info header: the image data starts after both
        /// headers and extraSize, and the file ends after biSizeImage bytes of image data.
        /// </summary>
        void calcOffbit()
        {
            fileHeader.bfOffBits = (uint)sizeofBMPHeader + _extraSize;
            fileHeader.bfSize = fileHeader.bfOffBits + infoHeader.biSizeImage;
        }
    }
    }
}
