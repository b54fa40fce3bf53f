/*
 * Font part whose content type and EXpsFontOptions value are normally kept as a pair:
 * StringTable.DecodedText07 goes with Font_Obfusticate and DecodedText08 with Font_Normal. The
 * constructors either wrap an existing stream or let StreamPartBase create one and return it, and
 * they accept a content type, a font option, or both. SetFontContent and SetFontOptions each
 * rewrite the other field to match, and an unrecognized content type throws.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using WELTAREL.XpsDocument;

namespace XpsInternal
{
    internal class FontPart : StreamPartBase, IPartFont, IPartBase
    {
        private EXpsFontOptions _fontOptions;
        private string _strContentType;

        /// <summary>
        /// Takes both the content type and the option as given, without checking that they match.
        /// </summary>
        public FontPart(Stream stream, string uri, EXpsCompressionOptions compression, string contenttype, EXpsFontOptions fontoption)
            : base(stream, uri, compression)
        {
            this._fontOptions = fontoption;
            this._strContentType = contenttype;
        }

        public FontPart(Stream stream, string uri, EXpsCompressionOptions compression, EXpsFontOptions fontoption)
            : base(stream, uri, compression)
        {
            this._fontOptions = fontoption;

            // Derives the content type from the option: every value other than Font_Obfusticate
            // gets DecodedText08.
            if (fontoption == EXpsFontOptions.Font_Obfusticate)
                this._strContentType = StringTable.DecodedText07();
            else
                this._strContentType = StringTable.DecodedText08();
        }

        public FontPart(Stream stream, string uri, EXpsCompressionOptions compression, string contenttype)
            : base(stream, uri, compression)
        {
            // The match is case-insensitive, but the StringTable form is stored rather than the
            // caller's spelling; any other content type throws.
            if (contenttype.Equals(StringTable.DecodedText07(), StringComparison.OrdinalIgnoreCase))
            {
                this._strContentType = StringTable.DecodedText07();
                this._fontOptions = EXpsFontOptions.Font_Obfusticate;
            }
            else if (contenttype.Equals(StringTable.DecodedText08(), StringComparison.OrdinalIgnoreCase))
            {
                this._strContentType = StringTable.DecodedText08();
                this._fontOptions = EXpsFontOptions.Font_Normal;
            }
            else
            {
                throw new Exception(StringTable.DecodedText09());
            }
        }


        /// <summary>
        /// Stream-creating counterpart of the first constructor; the caller writes the font into
        /// the returned stream.
        /// </summary>
        public FontPart(string uri, EXpsCompressionOptions compression, string contenttype, EXpsFontOptions fontoption, out Stream stream)
            : base(uri, compression, out stream)
        {
            this._fontOptions = fontoption;
            this._strContentType = contenttype;
        }

        public FontPart(string uri, EXpsCompressionOptions compression, EXpsFontOptions fontoption, out Stream stream)
            : base(uri, compression, out stream)
        {
            this._fontOptions = fontoption;

            if (fontoption == EXpsFontOptions.Font_Obfusticate)
                this._strContentType = StringTable.DecodedText07();
            else
                this._strContentType = StringTable.DecodedText08();
        }

        /// <summary>
        /// Same content-type mapping as the stream-wrapping constructor that takes only a content
        /// type.
        /// </summary>
        public FontPart(string uri, EXpsCompressionOptions compression, string contenttype, out Stream stream)
            : base(uri, compression, out stream)
        {
            if (contenttype.Equals(StringTable.DecodedText07(), StringComparison.OrdinalIgnoreCase))
            {
                this._strContentType = StringTable.DecodedText07();
                this._fontOptions = EXpsFontOptions.Font_Obfusticate;
            }
            else if (contenttype.Equals(StringTable.DecodedText08(), StringComparison.OrdinalIgnoreCase))
            {
                this._strContentType = StringTable.DecodedText08();
                this._fontOptions = EXpsFontOptions.Font_Normal;
            }
            else
            {
                throw new Exception(StringTable.DecodedText09());
            }
        }

        public void GetFontProperties(
            [MarshalAs(UnmanagedType.BStr)]out string pContentType,
            out EXpsFontOptions pFontOptions)
        {
            pContentType = _strContentType;
            pFontOptions = _fontOptions;
        }

        public void SetFontContent(
            [MarshalAs(UnmanagedType.LPWStr)]string pContentType)
        {
            // Changing the content type also switches the font option; an unknown type throws
            // before either field changes.
            if (pContentType.Equals(StringTable.DecodedText07(), StringComparison.OrdinalIgnoreCase))
            {
                this._strContentType = StringTable.DecodedText07();
                this._fontOptions = EXpsFontOptions.Font_Obfusticate;
            }
            else if (pContentType.Equals(StringTable.DecodedText08(), StringComparison.OrdinalIgnoreCase))
            {
                this._strContentType = StringTable.DecodedText08();
                this._fontOptions = EXpsFontOptions.Font_Normal;
            }
            else
            {
                throw new Exception(StringTable.DecodedText09());
            }
        }

        public void SetFontOptions(EXpsFontOptions options)
        {
            // Changing the option also rewrites the content type, mapping every value other than
            // Font_Obfusticate to DecodedText08.
            _fontOptions = options;

            if (options == EXpsFontOptions.Font_Obfusticate)
                this._strContentType = StringTable.DecodedText07();
            else
                this._strContentType = StringTable.DecodedText08();
        }
    }
}
