/*
 * Supplies the result and image objects that the rasterizer hands back to callers. A result pairs
 * a result code and page size with an optional image. An image keeps its BMP stream and learns its
 * pixel size by decoding the stream once with System.Drawing.
 */
using System;
using System.IO;
using System.Drawing;

using System.Windows.Xps.Packaging;
using System.IO.Packaging;
using System.Windows.Xps;

using EmperorCOMLib;

namespace XpsRasterizer
{
    public partial class SampleRasterizer : IXpsRasterizer
    {
        /// <summary>
        /// Read-only after construction; a null stream gives a null image, which is what the error
        /// results use.
        /// </summary>
        class RasterizeResultData : IXpsRasterizeResult
        {
            XpsRipResults _ResultType;

            Size _Size;

            IXpsRasterizeImage _Image;

            public RasterizeResultData(XpsRipResults resultType, Size pageSize, Stream msBmp)
            {
                try
                {
                    _ResultType = resultType;
                    _Size = pageSize;
                    if (msBmp != null)
                    {
                        _Image = new RasterizeImageData(msBmp);
                    }
                    else
                    {
                        _Image = null;
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }

            public XpsRipResults ResultType
            {
                get
                {
                    return _ResultType;
                }
            }

            public Size FixedPageSize
            {
                get
                {
                    return _Size;
                }
            }

            public IXpsRasterizeImage image
            {
                get
                {
                    return _Image;
                }
            }
        }

        class RasterizeImageData : IXpsRasterizeImage
        {
            Stream _ImageStream;
            Size _ImageSize;

            public RasterizeImageData(Stream imageStream)
            {
                try
                {
                    // The stream is stored before decoding. A stream that cannot be decoded makes
                    // Image.FromStream throw, so construction fails instead of producing an object
                    // without a size.
                    _ImageStream = imageStream;

                    // The decoded Image is disposed right away, and only its pixel size is kept.
                    using (Image image = Image.FromStream(imageStream))
                    {
                        _ImageSize = image.Size;
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }

            public Stream imageStream
            {
                get
                {
                    return _ImageStream;
                }
            }

            public Size ImageSize
            {
                get
                {
                    return _ImageSize;
                }
            }
        }
    }
}
