/*
 * An image part whose stream handling comes from StreamPartBase. This class adds a content type
 * string, read through GetImageProperties and replaced through SetImageContent. One constructor
 * wraps an existing stream, and the other returns a stream to the caller through the base
 * constructor's out parameter.
 */
using System.IO;

using WELTAREL.XpsDocument;
using System.Runtime.InteropServices;

namespace XpsInternal
{
    internal class XpsImagePart: StreamPartBase, IPartImage
    {
        private string contentType = "";

        public XpsImagePart(Stream stream, string uri, EXpsCompressionOptions compression, string contenttype)
            : base(stream, uri, compression)
        {
            this.contentType = contenttype;
        }

        public XpsImagePart(string uri, EXpsCompressionOptions compression, string contenttype, out Stream stream)
            : base(uri, compression, out stream)
        {
            this.contentType = contenttype;
        }

        public void GetImageProperties([MarshalAs(UnmanagedType.BStr)]out string pContentType)
        {
            pContentType = this.contentType;
        }

        /// <summary>
        /// The type arrives marshalled as an LPWStr and is handed back as a BStr.
        /// </summary>
        public void SetImageContent([MarshalAs(UnmanagedType.LPWStr)]string pContentType)
        {
            this.contentType = pContentType;
        }
    }
}
