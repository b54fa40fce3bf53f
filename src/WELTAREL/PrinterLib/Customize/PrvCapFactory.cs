using System.Reflection;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace WELTAREL.PrinterLib.Customize
{
    /// <summary>
    /// This class is designed to manipulate data in prvcap.xml.
    /// </summary>
    public class PrvCapFactory
    {
        private static string prvCapFilePath = "";
        private static PrvCap prvCapData;

        /// <summary>
        /// Create a PrvCap instance with default file path.
        /// </summary>
        public static void InitializePrvCapDataDefault()
        {
            // CodeBase is a URI, so the path part is unescaped before its directory is taken,
            // which turns encoded characters such as spaces back into plain ones.
            string codeBase = Assembly.GetExecutingAssembly().CodeBase;
            System.UriBuilder uri = new System.UriBuilder(codeBase);
            string strPath = Path.GetDirectoryName(System.Uri.UnescapeDataString(uri.Path));

            prvCapFilePath = Path.Combine(strPath, ConstNames.PrvCapSource);

            // A missing file leaves any earlier data in place.
            if (File.Exists(prvCapFilePath))
            {
                InitializePrvCapData();
            }
        }

        /// <summary>
        /// Create a PrvCap instance with specified file path.
        /// </summary>
        /// <param name="prvCapFilePath">The file path of prvcap file.</param>
        public static void InitializePrvCapData(string prvCapFilePath)
        {
            // The path is stored even when the file does not exist.
            PrvCapFactory.prvCapFilePath = prvCapFilePath;
            if (File.Exists(prvCapFilePath))
            {
                InitializePrvCapData();
            }
        }

        private static void InitializePrvCapData()
        {
            // The file is read as a zip package, not as plain XML.
            ICustomizeReader customizeReader = CustomizePackage.GetReader(prvCapFilePath);

            // The stream is null when the package has no XML entry; the data loaded before stays.
            Stream stream = customizeReader != null ? customizeReader.Stream : null;
            if (stream != null)
            {
                InitializePrvCapDataDetail(stream);
            }
        }

        private static void InitializePrvCapDataDetail(Stream stream)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(PrvCap));
            prvCapData = (PrvCap)serializer.Deserialize(stream);

            // The stream is rewound because deserialisation left it at the end; it is read a
            // second time into a document that resolves no external entities.
            stream.Seek(0, SeekOrigin.Begin);
            XmlDocument prvCapDoc = new XmlDocument();
            prvCapDoc.XmlResolver = null;
            prvCapDoc.Load(stream);
        }

        /// <summary>
        /// This method returns the PrvCap object
        /// </summary>
        public static PrvCap GetPrvCapData()
        {
            return prvCapData;
        }
    }
}
