using System.IO;

using Ionic.Zip;
using WELTAREL.PrinterLib;
using WELTAREL.PrinterLib.Customize;

namespace CustomizeReaders
{
    /// <summary>
    /// This class represents the device package information contained in prt file.
    /// </summary>
    internal class CustomizeZipReader : CustomizePackage, ICustomizeReader
    {
        public CustomizeZipReader(string customizeSource)
        {
            // The zip is read as soon as the reader is built, so a failure shows up in the factory
            // methods.
            zipFile = ZipFile.Read(customizeSource);
        }

        public CustomizeZipReader(Stream customizeSource)
        {
            zipFile = ZipFile.Read(customizeSource);
        }

        /// <summary>
        /// Returns the XML stream inside the customizing package
        /// </summary>
        public Stream Stream
        {
            get
            {
                // Null when the package has no XML entry; each call extracts a fresh stream,
                // rewound to the start, that the caller owns.
                if (zipFile.ContainsEntry(ConstNames.XmlSource))
                {
                    ZipEntry zipEntry = zipFile[ConstNames.XmlSource];
                    MemoryStream mStream = new MemoryStream();
                    zipEntry.Extract(mStream);
                    mStream.Seek(0, SeekOrigin.Begin);
                    return mStream;
                }
                return null;
            }
        }
    }
}
