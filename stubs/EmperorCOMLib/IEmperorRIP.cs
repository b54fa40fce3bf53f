// Stand-in for EmperorCOMLib, the COM raster image processor (RIP) that XpsRasterizer drives. The real
// engine is outside code that can't be had; this interface has only the members XpsRasterizer calls.
using System;

namespace EmperorCOMLib
{
    /// <summary>
    /// One rendering job: BeginJob, WriteXps for the whole package, EndJob; the output is a bitmap
    /// (header, then the image lines) read with ReadImage.
    /// </summary>
    public interface IEmperorRIP
    {
        /// <summary>
        /// Starts a job with its PJL text (may be null).
        /// </summary>
        void BeginJob(string pjl);

        /// <summary>
        /// Feeds the next length bytes of the XPS package.
        /// </summary>
        void WriteXps(byte[] data, int length);

        /// <summary>
        /// Ends the input and renders the page.
        /// </summary>
        void EndJob();

        /// <summary>
        /// Size of the rendered fixed page in 1/96 inch.
        /// </summary>
        void GetPageSize(out int width, out int height);

        /// <summary>
        /// Copies up to length bytes of output into buffer and returns how many were copied; 0
        /// when no output is ready or all of it has been read.
        /// </summary>
        int ReadImage(IntPtr buffer, int length);
    }
}
