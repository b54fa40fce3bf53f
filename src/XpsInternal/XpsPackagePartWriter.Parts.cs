using System;
using System.IO.Packaging;
using WELTAREL.XpsDocument;

namespace XpsInternal
{
    /// <summary>
    /// Stores the filter pipeline's parts in the package, each under its own URI and compression.
    /// </summary>
    internal partial class XpsPackagePartWriter
    {
        private void CreatePackagePart(IPartThumbnail part, out Uri uri)
        {
            string contenttype;
            part.GetThumbnailProperties(out contenttype);
            AddPart(part, contenttype, false, out uri);
        }

        private void CreatePackagePart(IPartPrintTicket part, out Uri uri)
        {
            AddPart(part, XpsContentType.PrintTicket, false, out uri);
        }

        /// <summary>
        /// An obfuscated font is stored scrambled with the key of its part name.
        /// </summary>
        private void CreatePackagePart(IPartFont part, out Uri uri)
        {
            string contenttype;
            EXpsFontOptions options;
            part.GetFontProperties(out contenttype, out options);
            // Any option value other than Font_Obfusticate stores the font as plain content.
            AddPart(part, contenttype, options == EXpsFontOptions.Font_Obfusticate, out uri);
        }

        private void CreatePackagePart(IPartImage part, out Uri uri)
        {
            string contenttype;
            part.GetImageProperties(out contenttype);
            AddPart(part, contenttype, false, out uri);
        }

        private void CreatePackagePart(IPartColorProfile part, out Uri uri)
        {
            AddPart(part, XpsContentType.ColorProfile, false, out uri);
        }

        private void CreatePackagePart(IPartResourceDictionary part, out Uri uri)
        {
            AddPart(part, XpsContentType.ResourceDictionary, false, out uri);
        }

        /// <summary>
        /// A part already in the package (a resource shared by pages) is kept as it is.
        /// </summary>
        private void AddPart(IPartBase part, string contenttype, bool obfuscated, out Uri uri)
        {
            string str;
            IPrintReadStream stream;
            EXpsCompressionOptions compression;

            part.GetUri(out str);
            part.GetStream(out stream);
            part.GetPartCompression(out compression);
            // RelativeOrAbsolute lets the part's string through whether it is a relative part name
            // or a full URI, without requiring either form.
            uri = new Uri(str, UriKind.RelativeOrAbsolute);
            if (obfuscated)
            {
                _package.AddResourceObfuscated(stream, uri, contenttype, GetCompression(compression));
            }
            else
            {
                _package.AddResource(stream, uri, contenttype, GetCompression(compression));
            }
        }

        private static CompressionOption GetCompression(EXpsCompressionOptions compression)
        {
            // Compression_Small asks for the smallest output, so it maps to Maximum. For example,
            // Compression_Fast gives Fast, and any value not listed here falls back to Normal.
            switch (compression)
            {
                case EXpsCompressionOptions.Compression_NotCompressed:
                    return CompressionOption.NotCompressed;
                case EXpsCompressionOptions.Compression_Small:
                    return CompressionOption.Maximum;
                case EXpsCompressionOptions.Compression_Fast:
                    return CompressionOption.Fast;
                default:
                    return CompressionOption.Normal;
            }
        }
    }
}
