using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using WELTAREL.PrinterLib.Customize;

namespace WELTAREL.PrinterLib.Customize
{
    /// <summary>
    /// PrvOptionFactory
    /// </summary>
    public class PrvOptionFactory
    {
        #region Member

        ///<summary>
        /// PrinterDevice instance
        ///</summary>
        static PrvOption printerDeviceData;

        /// <summary>
        /// This holds the file path most recently passed to InitializePrvOptionData or resolved by
        /// InitializePrvOptionDataDefault.
        /// </summary>
        private static string filename = "";
        #endregion

        /// <summary>
        ///Init PrinterDeviceData from the PXML file in applications folder
        ///</summary>
        ///<remarks>
        ///expects the PXML file in the applications folder,
        ///the file is read into memory.
        ///</remarks>
        public static void InitializePrvOptionDataDefault()
        {
            // CodeBase is a URI, so it is unescaped to get a file path that works when the folder
            // contains spaces or other escaped characters.
            string codeBase = Assembly.GetExecutingAssembly().CodeBase;
            UriBuilder uri = new UriBuilder(codeBase);
            string path = Uri.UnescapeDataString(uri.Path);
            string dir = Path.GetDirectoryName(path);
            filename = Path.Combine(dir, WELTAREL.PrinterLib.Strings.PrinterDeviceFile);

            // If the file is missing nothing is loaded, and GetPrvOptionData keeps returning its
            // previous value, which is null if nothing was ever loaded.
            if (File.Exists(filename))
            {
                LoadPrinterDeviceDataV15();
            }
        }

        ///<summary>
        ///Init PrinterDeviceData from the PXML file indicated
        ///</summary>
        ///<remarks>
        ///expects the PXML file in the specified location,the file is read into memory.
        ///</remarks>
        public static void InitializePrvOptionData(string prvOptionFilePath)
        {
            filename = prvOptionFilePath;

            if (File.Exists(filename))
            {
                LoadPrinterDeviceDataV15();
            }
        }

        ///<summary>
        ///Load Printer device data
        ///</summary>
        ///<remarks>
        ///Expects the PXML file in the specified file path,the file is read into memory.
        ///</remarks>
        private static void LoadPrinterDeviceDataV15()
        {
            ICustomizeReader reader = CustomizePackage.GetReader(filename);
            LoadPrinterDeviceDataV15(reader.Stream);
        }

        ///<summary>
        /// Load Printer device data
        ///</summary>
        private static void LoadPrinterDeviceDataV15(Stream stream)
        {
            XmlSerializer xmlReader = new XmlSerializer(typeof(PrvOption));
            // The loaded data replaces the shared static instance seen by every caller of
            // GetPrvOptionData.
            printerDeviceData = (PrvOption)xmlReader.Deserialize(stream);
            // The stream must be seekable, because it is read a second time after deserialization.
            stream.Seek(0, SeekOrigin.Begin);
            XmlDocument doc = new XmlDocument();
            // Setting XmlResolver to null stops external DTDs and entities from being fetched
            // while loading.
            doc.XmlResolver = null;
            doc.Load(stream);
        }

        ///<summary>
        ///Save printer device data
        ///</summary>
        ///<param name="printerDeviceData">PrinterDevice instance data</param>
        ///<param name="prvOptionXmlFilename">Name of file to save.</param>
        public static void Save(PrvOption printerDeviceData, string prvOptionXmlFilename)
        {
            // FileMode.Create overwrites an existing file.
            using (Stream stream = new FileStream(prvOptionXmlFilename, FileMode.Create))
            {
                Save(printerDeviceData, stream);
            }
        }

        ///<summary>
        ///Save printer device data
        ///</summary>
        ///<param name="printerDeviceData">PrinterDevice instance data</param>
        ///<param name="prvOptionStream">stream to write.</param>
        public static void Save(PrvOption printerDeviceData, Stream prvOptionStream)
        {
            XmlSerializer xmlWriter = new XmlSerializer(typeof(PrvOption));
            xmlWriter.Serialize(prvOptionStream, printerDeviceData);
        }

        private static void AssignPaperSizeNamespace(XmlNode prevDoc, PrvOption printerDeviceData)
        {
            for (int i = 0; i < printerDeviceData.PaperDefinitions.PaperSizes.Length; ++i )
            {
                PaperSize paperSizeTemp = printerDeviceData.PaperDefinitions.PaperSizes[i];
                // Each Value must contain a prefix and a name separated by ':'; a value without
                // ':' makes valueArray[1] throw IndexOutOfRangeException.
                string[] valueArray = paperSizeTemp.Value.Split(valueSplit, StringSplitOptions.None);
                XmlNode dirInfo = prevDoc.FirstChild;
                // The prefix is resolved against the namespaces in scope on the first child of the
                // node passed in.
                paperSizeTemp.Namespace = dirInfo.GetNamespaceOfPrefix(valueArray[0]);
                paperSizeTemp.PaperSizeName = valueArray[1];
                // The element is written back in case PaperSize is a value type, so that the
                // change is kept in the array.
                printerDeviceData.PaperDefinitions.PaperSizes[i] = paperSizeTemp;
            }
        }

        private static void AssignPaperTypeNamespace(XmlNode prevDoc, PrvOption printerDeviceData)
        {
            for (int i = 0; i < printerDeviceData.PaperDefinitions.PaperTypes.Length; ++i)
            {
                PaperType paperTypeTemp = printerDeviceData.PaperDefinitions.PaperTypes[i];
                string[] valueArray = paperTypeTemp.Value.Split(valueSplit, StringSplitOptions.None);
                XmlNode dirInfo = prevDoc.FirstChild;
                paperTypeTemp.Namespace = dirInfo.GetNamespaceOfPrefix(valueArray[0]);
                paperTypeTemp.PaperTypeName = valueArray[1];
                printerDeviceData.PaperDefinitions.PaperTypes[i] = paperTypeTemp;
            }
        }

        /// <summary>
        /// Get PrinterDevice Data
        /// </summary>
        /// <returns>PrinterDevice</returns>
        public static PrvOption GetPrvOptionData()
        {
            return printerDeviceData;
        }

        private static string[] valueSplit = new string[] { ":" };

        /// <summary>
        /// Load print preview option data
        /// </summary>
        /// <param name="prvOptionXmlFilename">Customized Options data file name with path </param>
        /// <returns>PrintPreviewOptions</returns>
        public static PrvOption Load(string prvOptionXmlFilename)
        {
            using (Stream stream = new FileStream(prvOptionXmlFilename, FileMode.Open))
            {
                return Load(stream);
            }
        }

        /// <summary>
        /// Load print preview option data
        /// </summary>
        /// <param name="prvOptionStream">stream of data file</param>
        /// <returns>PrintPreviewOptions</returns>
        public static PrvOption Load(Stream prvOptionStream)
        {
            XmlSerializer xmlReader = new XmlSerializer(typeof(PrvOption));
            // Unlike LoadPrinterDeviceDataV15, this load does not touch the static data, and it
            // also fills in paper namespaces.
            PrvOption printerDeviceData = (PrvOption)xmlReader.Deserialize(prvOptionStream);
			prvOptionStream.Seek(0, SeekOrigin.Begin);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(prvOptionStream);
            // The second read of the stream is used to resolve the prefixes in PaperSize and
            // PaperType values against the document's namespace declarations.
            AssignPaperSizeNamespace(doc.LastChild, printerDeviceData);
            AssignPaperTypeNamespace(doc.LastChild, printerDeviceData);
            return printerDeviceData;
        }
    }
}
