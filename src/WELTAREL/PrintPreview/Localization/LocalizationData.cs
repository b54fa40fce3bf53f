/*
 * Keeps process-wide tables of localized text. The general table is filled from a
 * protobuf-serialized ini-style file, by default the localized file beside the executing assembly,
 * and is read with Query. Three driver tables are filled per printer and read with the paper-size
 * and media-type queries. Lookups return an empty string for unknown keys. The nested Strings
 * class holds constant keys and property names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PrintPreview;
using WELTAREL.PrinterLib;
using System.Reflection;

namespace WELTAREL.PrintPreview.Localization
{
    public class LocalizationData
    {
        /// <summary>
        /// General key-to-text table; keys are matched case-sensitively, and the table lives for
        /// the whole process.
        /// </summary>
        private static Dictionary<string, string> s_localizationDict = new Dictionary<string, string>();
        /// <summary>
        /// The three driver tables stay null until InitializeDriverInterfaceLocalizationData
        /// assigns them.
        /// </summary>
        private static Dictionary<string, string> s_driverOutputPaperSizeDictionary;
        private static Dictionary<string, string> s_driverMediaTypeDictionary;
        private static Dictionary<string, string> s_driverInputPaperSizeDictionary;

        /// <returns>Path to localization file</returns>
        public static string LocalizationFile
        {
            get
            {
                // CodeBase is a file URI, so it is turned into a path and unescaped (for example,
                // %20 back to a space) before the directory is taken.
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
                return Path.Combine(path, WELTAREL.DeviceSimulation.PreviewConstants.LocalizedFileName);
            }
        }
        public static void Load(string key, string value)
        {
            // The indexer overwrites, so a key loaded twice keeps the later value.
            s_localizationDict[key] = value;
        }

        /// <summary>
        /// A missing key yields an empty string rather than an exception.
        /// </summary>
        public static string Query(string key)
        {
            string result;
            bool found = s_localizationDict.TryGetValue(key, out result);
            if (found)
                return result;
            else
                return "";
        }

        /// <summary>
        /// Throws if driver data has not been loaded, since the table is still null; otherwise a
        /// missing key gives an empty string.
        /// </summary>
        public static string QueryOutputPaperSize(string key)
        {
            string result;
            bool found = s_driverOutputPaperSizeDictionary.TryGetValue(key, out result);
            if (found)
                return result;
            else
                return "";
        }

        /// <summary>
        /// Follows the same rule as QueryOutputPaperSize, using the media type table.
        /// </summary>
        public static string QueryMediaType(string key)
        {
            string result;
            bool found = s_driverMediaTypeDictionary.TryGetValue(key, out result);
            if (found)
                return result;
            else
                return "";
        }

        public static void InitializeLocalizationData()
        {
            LocalizationData.InitializeLocalizationData(LocalizationFile);
        }

        /// <summary>
        /// Values are processed before storing: keys with the access-key prefix go through
        /// ConvertAccessKey first, then every value goes through ConvertParameteredText. A missing
        /// or unreadable file raises IOException, which is swallowed, keeping whatever was loaded
        /// so far, so unloaded keys query as empty strings. Other exceptions, such as those from
        /// deserialization, are not caught.
        /// </summary>
        public static void InitializeLocalizationData(string localizationFile)
        {
            try
            {
                using (FileStream fileStream = File.OpenRead(localizationFile))
                {
                    var iniFile = ProtoBuf.Serializer.Deserialize<global::PrintPreview.Ini>(fileStream);
                    foreach (global::PrintPreview.Section section in iniFile.section)
                    {
                        foreach (global::PrintPreview.Item item in section.item)
                        {
                            string value = item.value;
                            if (item.key.StartsWith(LocalizationKeyStrings.AccessKeyPrefix()))
                            {
                                value = LocalizationContentProcessor.ConvertAccessKey(value);
                            }
                            value = LocalizationContentProcessor.ConvertParameteredText(value);
                            LocalizationData.Load(item.key, value);
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Replaces all three driver tables for the named printer; calling it again for another
        /// printer discards the previous tables.
        /// </summary>
        public static void InitializeDriverInterfaceLocalizationData(string printername)
        {
            s_driverInputPaperSizeDictionary = KMPreviewInterfaceDataLoader.RetreiveInputPaperSizeLocalizationDictionary(printername);
            s_driverOutputPaperSizeDictionary = KMPreviewInterfaceDataLoader.RetreiveOutputPaperSizeLocalizationDictionary(printername);
            s_driverMediaTypeDictionary = KMPreviewInterfaceDataLoader.RetreiveMediaTypeLocalizationDictionary(printername);
        }

        /// <summary>
        /// Hidden strings: the program's own texts are not in the tree, so each value is its
        /// member's own name. The members that a view model raises as property names hold the
        /// name of that property.
        /// </summary>
        public static class Strings
        {
            public const string FactoryIntilizeNullPointer = "FactoryIntilizeNullPointer";
            public const string ErrorPageIsNULL = "ErrorPageIsNULL";
            public const string ZoomMinimum = "ZoomMinimum";
            public const string ZoomMaximum = "ZoomMaximum";
            public const string ZoomValueTypeActualSize = "ZoomValueTypeActualSize";
            public const string ZoomValueTypeFitPage = "ZoomValueTypeFitPage";
            public const string ZoomValueTypeFitWidth = "ZoomValueTypeFitWidth";
            public const string ZoomValueTypeFitHeight = "ZoomValueTypeFitHeight";
            public const string Staple = "Staple";
            // Property names of PageEditorSheetSidePageViewModel.
            public const string Deleted = "Deleted";
            public const string Selected = "Selected";
            public const string Focused = "Focused";
            // Property names of ChildSheetOffset.StapleAreaViewModel3.
            public const string S = "StapleAreaPosition";
            public const string S_1 = "StapleAreaWidth";
            public const string S_2 = "StapleAreaHeight";
            public const string S_3 = "StapleOrientationAngle";
            public const string S_4 = "StaplePosition";
            public const string S_5 = "StapleLength";
            public const string S_6 = "PointA";
            public const string S_7 = "PointB";
            public const string S_8 = "PointC";
            public const string S_9 = "PointD";
            public const string S_10 = "PointE";
            public const string S_11 = "PointF";
            public const string S_12 = "StapleThickness";
            public const string S_13 = "OffSet";
            public const string S_14 = "StapleImagePosition";
            public const string S_15 = "StapleImageWidth";
            public const string S_16 = "StapleImageHeight";
        }
    }
}
