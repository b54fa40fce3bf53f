// Stand-in for EmperorCOMLib.EmperorRIPClass, the COM raster image processor (RIP). The real engine is a
// renderer that can't be had; this plain stand-in lets the code run. It reads OutputRes from the PJL text and
// the fixed page's Width and Height from the XPS package it is fed, and returns a blank (white) page image of
// that size at that resolution, as an uncompressed 24-bit bitmap, the form XpsRasterizer reads. It draws none
// of the page's content.
using System;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Runtime.InteropServices;
using System.Xml;

namespace EmperorCOMLib
{
    public class EmperorRIPClass : IEmperorRIP
    {
        private const string FixedPageContentType = "application/vnd.ms-package.xps-fixedpage+xml";
        private const string OutputResKey = "OutputRes";
        private const int XpsUnitsPerInch = 96;
        private const int BitmapHeaderSize = 54;

        private readonly object sync = new object();
        private string pjl;
        private MemoryStream input = new MemoryStream();
        private byte[] output;
        private int outputPosition;
        private int pageWidth;
        private int pageHeight;

        public void BeginJob(string pjl)
        {
            lock (sync)
            {
                this.pjl = pjl;
                input = new MemoryStream();
                output = null;
                outputPosition = 0;
            }
        }

        public void WriteXps(byte[] data, int length)
        {
            lock (sync)
            {
                input.Write(data, 0, length);
            }
        }

        public void EndJob()
        {
            int resolution = ReadOutputRes(pjl);
            ReadPageSize(input);
            int width = (int)Math.Round(pageWidth * (double)resolution / XpsUnitsPerInch);
            int height = (int)Math.Round(pageHeight * (double)resolution / XpsUnitsPerInch);
            byte[] bitmap = CreateBlankBitmap(width, height, resolution);
            lock (sync)
            {
                output = bitmap;
                outputPosition = 0;
            }
        }

        public void GetPageSize(out int width, out int height)
        {
            width = pageWidth;
            height = pageHeight;
        }

        public int ReadImage(IntPtr buffer, int length)
        {
            lock (sync)
            {
                if (output == null)
                {
                    return 0;
                }
                int count = Math.Min(length, output.Length - outputPosition);
                if (count > 0)
                {
                    Marshal.Copy(output, outputPosition, buffer, count);
                    outputPosition += count;
                }
                return count;
            }
        }

        /// <summary>
        /// The value of the "OutputRes = n" line; one pixel per 1/96 inch when there is none.
        /// </summary>
        private static int ReadOutputRes(string pjl)
        {
            if (pjl != null)
            {
                foreach (string line in pjl.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0 && line.Substring(0, equals).Trim() == OutputResKey)
                    {
                        return int.Parse(line.Substring(equals + 1).Trim(), CultureInfo.InvariantCulture);
                    }
                }
            }
            return XpsUnitsPerInch;
        }

        /// <summary>
        /// Width and Height of the first fixed page in the package.
        /// </summary>
        private void ReadPageSize(Stream xps)
        {
            xps.Seek(0, SeekOrigin.Begin);
            using (Package package = Package.Open(xps, FileMode.Open, FileAccess.Read))
            {
                foreach (PackagePart part in package.GetParts())
                {
                    if (part.ContentType == FixedPageContentType)
                    {
                        using (XmlReader reader = XmlReader.Create(part.GetStream(FileMode.Open, FileAccess.Read)))
                        {
                            reader.MoveToContent();
                            pageWidth = (int)Math.Round(double.Parse(reader.GetAttribute("Width"), CultureInfo.InvariantCulture));
                            pageHeight = (int)Math.Round(double.Parse(reader.GetAttribute("Height"), CultureInfo.InvariantCulture));
                        }
                        return;
                    }
                }
            }
            throw new InvalidDataException("no fixed page in the XPS package");
        }

        /// <summary>
        /// A bottom-up 24-bit bitmap of white lines, each padded to 4 bytes.
        /// </summary>
        private static byte[] CreateBlankBitmap(int width, int height, int resolution)
        {
            int stride = (width * 3 + 3) & ~3;
            int imageSize = stride * height;
            int pixelsPerMeter = (int)Math.Round(resolution / 0.0254);
            byte[] bitmap = new byte[BitmapHeaderSize + imageSize];
            using (BinaryWriter writer = new BinaryWriter(new MemoryStream(bitmap)))
            {
                writer.Write((ushort)0x4d42);
                writer.Write((uint)bitmap.Length);
                writer.Write((uint)0);
                writer.Write((uint)BitmapHeaderSize);
                writer.Write((uint)40);
                writer.Write(width);
                writer.Write(height);
                writer.Write((ushort)1);
                writer.Write((ushort)24);
                writer.Write((uint)0);
                writer.Write((uint)imageSize);
                writer.Write(pixelsPerMeter);
                writer.Write(pixelsPerMeter);
                writer.Write((uint)0);
                writer.Write((uint)0);
            }
            for (int i = BitmapHeaderSize; i < bitmap.Length; i++)
            {
                bitmap[i] = 0xFF;
            }
            return bitmap;
        }
    }
}
