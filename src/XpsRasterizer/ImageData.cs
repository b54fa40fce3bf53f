/*
 * Models the 54-byte BMP file header and info header that come before the pixel data. They can be
 * read from a byte array, a BinaryReader or a stream, and are written back through BinaryWriter.
 * The width, height and extraSize setters keep biSizeImage and the offset fields consistent by
 * calling calcOffbit. A negative biHeight marks top-down rows; isAscending records this, and the
 * height accessors convert between the signed stored value and an unsigned row count.
 * GetPageFromXps rewrites height for each band before writing that band's header.
 */
using System;
using System.IO;

namespace XpsRasterizer
{
    public partial class SampleRasterizer
    {
    internal partial class BmpHeader
    {
        #region header
        public const int sizeofBITMAPFILEHEADER = 14; // BitmapFile Header 14 byte
        public const int sizeofBITMAPINFOHEADER = 40; // BitmapInfoHeader 40 byte
        public const int sizeofBMPHeader = sizeofBITMAPFILEHEADER + sizeofBITMAPINFOHEADER; // total 54 byte
        #endregion

        #region private members
        Bit_FileHeader fileHeader;
        Bit_InfoHeader infoHeader;
        /// <summary>
        /// Number of bytes between the two fixed headers and the pixel data.
        /// </summary>
        uint _extraSize;
        /// <summary>
        /// True when rows are stored top-down, which BMP signals with a negative biHeight.
        /// </summary>
        bool isAscending;
        #endregion

        #region public methods
        /// <summary>
        /// BmpHeader コンストラクタ。
        /// </summary>
        public BmpHeader()
        {
            fileHeader = new Bit_FileHeader();
            infoHeader = new Bit_InfoHeader();
        }

        public BmpHeader(uint width, uint height)
        {
            fileHeader = new Bit_FileHeader();
            infoHeader = new Bit_InfoHeader();
            SetImageSize(width, height);
        }

        public BmpHeader(uint width, uint height, bool isAscending)
        {
            fileHeader = new Bit_FileHeader();
            infoHeader = new Bit_InfoHeader();
            // SetAscending runs before SetImageSize so that the height SetImageSize stores is
            // already negated for top-down images.
            SetAscending(isAscending);
            SetImageSize(width, height);
        }

        public BmpHeader(System.IO.Stream s)
        {
            fileHeader = new Bit_FileHeader();
            infoHeader = new Bit_InfoHeader();
            Read(s);
        }

        public BmpHeader(byte[] b)
        {
            fileHeader = new Bit_FileHeader();
            infoHeader = new Bit_InfoHeader();
            Read(b);
        }

        public void Read(BinaryReader b)
        {
            fileHeader.Read(b);
            infoHeader.Read(b);
            // This is unsigned arithmetic, so a bfOffBits below 54 wraps around to a very large
            // value instead of going negative.
            _extraSize = fileHeader.bfOffBits - sizeofBMPHeader;
            // Recovers the row-order flag from the sign of the stored height.
            isAscending = infoHeader.biHeight < 0;
        }

        public void Read(byte[] buf)
        {
            // The offset advances by 14 and then by 40, the two fixed header sizes, so the info
            // header is read right after the file header.
            int pos = 0;
            fileHeader.Read(buf, pos);
            pos += BmpHeader.sizeofBITMAPFILEHEADER;
            infoHeader.Read(buf, pos);
            pos += BmpHeader.sizeofBITMAPINFOHEADER;

            _extraSize = fileHeader.bfOffBits - sizeofBMPHeader;
            isAscending = infoHeader.biHeight < 0;
        }

        public void Read(Stream s)
        {
            // The BinaryReader is not disposed, which leaves the caller's stream open.
            BinaryReader br = new BinaryReader(s);
            Read(br);
        }

        public void Write(BinaryWriter b)
        {
            fileHeader.Write(b);
            infoHeader.Write(b);
        }

        public void Write(Stream s)
        {
            BinaryWriter b = new BinaryWriter(s);
            fileHeader.Write(b);
            infoHeader.Write(b);
        }

        /// <summary>
        /// 画像サイズをバイト単位で指定します。
        /// </summary>
        /// <returns>
        /// 画像サイズ
        /// </returns>
        /// <remarks>
        /// 指定されていない場合は、ファイルサイズからヘッダサイズを引いた値を返却します。
        /// </remarks>
        public uint imageSize
        {
            get
            {
                // Uses biSizeImage when it is set. When it is zero, the size falls back to bfSize
                // minus bfOffBits; for example, bfSize 1000054 and bfOffBits 54 give 1000000.
                uint size = infoHeader.biSizeImage;
                if (size == 0)
                {
                    size = fileHeader.bfSize - fileHeader.bfOffBits;
                }
                return size;
            }
        }

        public uint widthBytes
        {
            get
            {
                // Row stride padded to a 4-byte boundary. Bits per pixel are divided by 8 (integer
                // division, so below 8 bpp this gives 0), multiplied by the width, then rounded up
                // by adding 3 and clearing the low two bits. Example: 24 bpp and width 101 give
                // 303, rounded up to 304.
                uint bytesPerPixel = (uint)infoHeader.biBitCount / 8;
                uint lineBytes = ((uint)infoHeader.biWidth * bytesPerPixel);
                uint alignedBytes = ((lineBytes + 3) & (~(4u - 1)));
                return (uint)alignedBytes;
            }
        }

        public uint width
        {
            get
            {
                return (uint)infoHeader.biWidth;
            }
            set
            {
                // biSizeImage is recomputed from the new stride and the current unsigned height,
                // and then the offsets are updated.
                infoHeader.biWidth = (int)value;
                infoHeader.biSizeImage = widthBytes * height;
                calcOffbit();
            }
        }

        public uint height
        {
            get
            {
                // Both signs map to a positive row count, so top-down images report their real
                // height.
                if (infoHeader.biHeight <= 0)
                    return (uint)(-1 * infoHeader.biHeight);
                else
                    return (uint)infoHeader.biHeight;
            }
            set
            {
                // The value is negated again when isAscending is set, so the top-down marking
                // survives height changes such as the per-band rewrites.
                infoHeader.biHeight = (int)value;
                if (isAscending)
                {
                    infoHeader.biHeight *= -1;
                }
                infoHeader.biSizeImage = widthBytes * value;
                calcOffbit();
            }
        }

        //イメージの画素は上から下に流れる
        public void SetAscending(bool flag)
        {
            isAscending = flag;
            // This only negates a positive height; passing false does not make a negative height
            // positive again.
            if (isAscending && (infoHeader.biHeight > 0))
            {
                infoHeader.biHeight *= -1;
            }
        }

        // イメージサイズを指定する
        public void SetImageSize(uint width, uint height)
        {
            // Width and height are stored first so that the negation and widthBytes see the new
            // values; biSizeImage then becomes stride times the unsigned height.
            infoHeader.biWidth = (int)width;
            infoHeader.biHeight = (int)height;
            if (isAscending)
            {
                infoHeader.biHeight *= -1;
            }
            infoHeader.biSizeImage = widthBytes * height;
            calcOffbit();
        }

        /// <summary>
        /// ヘッダの拡張部
        /// </summary>
        public uint extraSize
        {
            get
            {
                return _extraSize;
            }
            set
            {
                // Changing the size of the header extension moves the pixel-data offset, so
                // calcOffbit runs again.
                _extraSize = value;
                calcOffbit();
            }
        }

        #endregion
        #region bmp absolute size data
        // BITMAPFILEHEDER の実装
        internal class Bit_FileHeader
        {
            /// <summary>
            /// Fields are in on-disk order and take 2+4+2+2+4 = 14 bytes; the Read and Write
            /// methods must keep this order.
            /// </summary>
            public ushort bfType;
            public uint bfSize;
            public ushort bfReserved1;
            public ushort bfReserved2;
            public uint bfOffBits;
            public Bit_FileHeader()
            {
                // 0x4d42 written little-endian gives the ASCII pair BM that opens a BMP file;
                // bfOffBits starts at the file-header size.
                bfType = 0x4d42;
                bfOffBits = BmpHeader.sizeofBITMAPFILEHEADER;
            }

            public void Read(byte[] b, int offset)
            {
                int pos = offset;
                bfType = System.BitConverter.ToUInt16(b, pos);
                pos += sizeof(ushort);
                bfSize = System.BitConverter.ToUInt32(b, pos);
                pos += sizeof(uint);
                bfReserved1 = System.BitConverter.ToUInt16(b, pos);
                pos += sizeof(ushort);
                bfReserved2 = System.BitConverter.ToUInt16(b, pos);
                pos += sizeof(ushort);
                bfOffBits = System.BitConverter.ToUInt32(b, pos);
                pos += sizeof(uint);
            }

            public void Read(BinaryReader b)
            {
                bfType = b.ReadUInt16();
                bfSize = b.ReadUInt32();
                bfReserved1 = b.ReadUInt16();
                bfReserved2 = b.ReadUInt16();
                bfOffBits = b.ReadUInt32();
            }

            public void Write(BinaryWriter b)
            {
                b.Write(bfType);
                b.Write(bfSize);
                b.Write(bfReserved1);
                b.Write(bfReserved2);
                b.Write(bfOffBits);
            }
        }

        /// <summary>
        /// Fields are in on-disk order: nine 4-byte fields and two 2-byte fields, 40 bytes in
        /// total.
        /// </summary>
        internal class Bit_InfoHeader
        {
            public uint biSize;
            public int biWidth;
            public int biHeight;
            public ushort biPlanes;
            public ushort biBitCount;
            public uint biCompression;
            public uint biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public uint biClrUsed;
            public uint biClrImportant;
            public Bit_InfoHeader()
            {
                // biSize holds this structure's size (40), and BMP requires one plane; every other
                // field starts at zero.
                biSize = (sizeofBITMAPINFOHEADER);
                biPlanes = 1;
            }
            public void Read(byte[] b, int offset)
            {
                int pos = offset;
                biSize = System.BitConverter.ToUInt32(b, pos);
                pos += sizeof(uint);
                biWidth = System.BitConverter.ToInt32(b, pos);
                // Advancing by sizeof(uint) past signed fields works because int and uint are both
                // 4 bytes.
                pos += sizeof(uint);
                biHeight = System.BitConverter.ToInt32(b, pos);
                pos += sizeof(uint);
                biPlanes = System.BitConverter.ToUInt16(b, pos);
                pos += sizeof(ushort);
                biBitCount = System.BitConverter.ToUInt16(b, pos);
                pos += sizeof(ushort);
                biCompression = System.BitConverter.ToUInt32(b, pos);
                pos += sizeof(uint);
                biSizeImage = System.BitConverter.ToUInt32(b, pos);
                pos += sizeof(uint);
                biXPelsPerMeter = System.BitConverter.ToInt32(b, pos);
                pos += sizeof(uint);
                biYPelsPerMeter = System.BitConverter.ToInt32(b, pos);
                pos += sizeof(uint);
                biClrUsed = System.BitConverter.ToUInt32(b, pos);
                pos += sizeof(uint);
                biClrImportant = System.BitConverter.ToUInt32(b, pos);
                pos += sizeof(uint);
            }

            public void Read(BinaryReader b)
            {
                biSize = b.ReadUInt32();
                biWidth = b.ReadInt32();
                biHeight = b.ReadInt32();
                biPlanes = b.ReadUInt16();
                biBitCount = b.ReadUInt16();
                biCompression = b.ReadUInt32();
                biSizeImage = b.ReadUInt32();
                biXPelsPerMeter = b.ReadInt32();
                biYPelsPerMeter = b.ReadInt32();
                biClrUsed = b.ReadUInt32();
                biClrImportant = b.ReadUInt32();
            }

            public void Write(BinaryWriter b)
            {
                b.Write(biSize);
                b.Write(biWidth);
                b.Write(biHeight);
                b.Write(biPlanes);
                b.Write(biBitCount);
                b.Write(biCompression);
                b.Write(biSizeImage);
                b.Write(biXPelsPerMeter);
                b.Write(biYPelsPerMeter);
                b.Write(biClrUsed);
                b.Write(biClrImportant);
            }
        }
        #endregion
    }
    }
}
