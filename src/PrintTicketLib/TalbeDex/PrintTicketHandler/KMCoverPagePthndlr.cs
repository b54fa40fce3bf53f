/*
 * Reads and writes the front and back cover settings of a KMCoverPageData in the print ticket's
 * devmode features. Each cover is one named feature whose option is on or off. When a cover is on,
 * it holds mode and tray sub-features, and the tray option may carry a device name qualified by a
 * keyword namespace. The Get methods fill the data object's fields in place. The readers that
 * match option names against a table throw when nothing matches. Both Set methods go through
 * SetCoverData, which appends a new cover feature on each call, and DeleteData removes both
 * covers.
 */
using PrintTicketLib;
using PrintTicketLib.TalbeDex;
using PrintTicketLib.TalbeDex.Schema;
using System;
using System.Xml;

namespace PrintTicketLib.TalbeDex.PrintTicketHandler
{

    public class KMCoverPagePthndlr : PTHandler
    {
        public KMCoverPagePthndlr(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }

        /// <summary>
        /// Fills the front-cover fields of pCoverPageData in place; passing them with out requires
        /// them to be fields, not properties. The enable flag is read first and gates the rest.
        /// When the cover is off, the mode, tray, namespace and device name fields keep whatever
        /// values they held before the call.
        /// </summary>
        public void GetFrontCoverData(KMCoverPageData pCoverPageData)
        {
            GetOption(out pCoverPageData.isFrontCoverEnabled, KMCoverPageSchema.FRONT_COVER_FEATURE);
            
            
            if (pCoverPageData.isFrontCoverEnabled)
            {
                /*FrontCoverModeLoad*/
                GetOption(out pCoverPageData.frontCoverMode, KMCoverPageSchema.FRONT_COVER_FEATURE, KMCoverPageSchema.FRONT_COVER_MODE_SUBFEATURE);
                /*FrontCoverTrayLoad*/
                GetOption(out pCoverPageData.frontCoverTray, KMCoverPageSchema.FRONT_COVER_FEATURE, KMCoverPageSchema.FRONT_COVER_TRAY_SUBFEATURE);
                // The device name is looked up under the tray sub-feature, the same place
                // SetCoverData appends it to the tray option.
                GetOption(out pCoverPageData.eFrontNamespace, out pCoverPageData.bstrFrontDevName, KMCoverPageSchema.FRONT_COVER_TRAY_SUBFEATURE);
            }
            
             GetFeatureOptions(pCoverPageData);
        }

        /// <summary>
        /// Writes the front cover feature in the form GetFrontCoverData reads it.
        /// </summary>
        public void SetFrontCoverData(KMCoverPageData pCoverPageData)
        {
            SetCoverData(KMCoverPageSchema.FRONT_COVER_FEATURE, KMCoverPageSchema.FRONT_COVER_MODE_SUBFEATURE, KMCoverPageSchema.FRONT_COVER_TRAY_SUBFEATURE,
                pCoverPageData.isFrontCoverEnabled, pCoverPageData.frontCoverMode, pCoverPageData.frontCoverTray,
                pCoverPageData.eFrontNamespace, pCoverPageData.bstrFrontDevName);
        }

        /// <summary>
        /// Writes the back cover feature in the form GetBackCoverData reads it.
        /// </summary>
        public void SetBackCoverData(KMCoverPageData pCoverPageData)
        {
            SetCoverData(KMCoverPageSchema.BACK_COVER_FEATURE, KMCoverPageSchema.BACK_COVER_MODE_SUBFEATURE, KMCoverPageSchema.BACK_COVER_TRAY_SUBFEATURE,
                pCoverPageData.isBackCoverEnabled, pCoverPageData.backCoverMode, pCoverPageData.backCoverTray,
                pCoverPageData.eBackNamespace, pCoverPageData.bstrBackDevName);
        }

        /// <summary>
        /// Removes both cover features together with their sub-features.
        /// </summary>
        public void DeleteData()
        {
            DeleteFeature(KMCoverPageSchema.FRONT_COVER_FEATURE);
            DeleteFeature(KMCoverPageSchema.BACK_COVER_FEATURE);
        }

        /// <summary>
        /// Same steps as GetFrontCoverData, applied to the back cover feature and the back-cover
        /// fields.
        /// </summary>
        public void GetBackCoverData(KMCoverPageData pCoverPageData)
        {
            GetOption(out pCoverPageData.isBackCoverEnabled, KMCoverPageSchema.BACK_COVER_FEATURE);
            if (pCoverPageData.isBackCoverEnabled)
            {
                /*BackCoverModeLoad*/
                GetOption(out pCoverPageData.backCoverMode, KMCoverPageSchema.BACK_COVER_FEATURE, KMCoverPageSchema.BACK_COVER_MODE_SUBFEATURE);
                /*BackCoverTrayLoad*/
                GetOption(out pCoverPageData.backCoverTray, KMCoverPageSchema.BACK_COVER_FEATURE, KMCoverPageSchema.BACK_COVER_TRAY_SUBFEATURE);
                GetOption(out pCoverPageData.eBackNamespace, out pCoverPageData.bstrBackDevName, KMCoverPageSchema.BACK_COVER_TRAY_SUBFEATURE);
            }

            GetFeatureOptions(pCoverPageData);
        }

        /// <summary>
        /// Maps the cover feature's option name to an on/off flag. A name matching any table entry
        /// other than CoverPageOn yields false. A name matching no entry leaves eOption at
        /// ECoverPageOptionMax, and the range check below then throws.
        /// </summary>
        private void GetOption(out bool isCoverEnabled, string sCoverName)
        {
            string sOptionName;
            KMCoverPageSchema.ECoverPageOption eOption;

            GetFeatureOptionValue(sCoverName, out sOptionName);

            isCoverEnabled = false;

            // eOption is declared outside the loop so the check after it can tell a match, where
            // break leaves it below Max, from no match, where it ends at Max.
            for (eOption = KMCoverPageSchema.ECoverPageOption.CoverPageOff; eOption < KMCoverPageSchema.ECoverPageOption.ECoverPageOptionMax; eOption++)
            {
                // String == compares ordinally and case-sensitively, so an option name that
                // differs from a table entry only in case matches nothing and leads to the throw.
                if (sOptionName == KMCoverPageSchema.COVER_PAGE_OPTIONS[(int)eOption])
                {
                     isCoverEnabled = (eOption == KMCoverPageSchema.ECoverPageOption.CoverPageOn) ? true : false;

                     break;
                }
            }

            if (eOption < KMCoverPageSchema.ECoverPageOption.CoverPageOff || eOption >= KMCoverPageSchema.ECoverPageOption.ECoverPageOptionMax)
            {
                throw new Exception("Invalid cover page option.");
            }
        }

        /// <summary>
        /// Reads the mode sub-feature of a cover. Without a match, the loop ends at
        /// ECoverPageModeOptionMax and the method throws. The CoverPageBlank default only survives
        /// if a match is found.
        /// </summary>
        private void GetOption(out KMCoverPageSchema.ECoverPageModeOption outModeOption, string sCover, string sMode)
        {
            string sOptionName;
            KMCoverPageSchema.ECoverPageModeOption eOption;

            GetFeatureValueForPair(sCover, sMode, out sOptionName);

            outModeOption = KMCoverPageSchema.ECoverPageModeOption.CoverPageBlank;

            // Position in COVER_PAGE_MODE_OPTIONS decides the result: if the name equals the entry
            // at index 1, the loop breaks with eOption at enum value 1, and that value is
            // returned.
            for (eOption = KMCoverPageSchema.ECoverPageModeOption.CoverPageBlank; eOption < KMCoverPageSchema.ECoverPageModeOption.ECoverPageModeOptionMax; eOption++)
            {
                if (sOptionName == KMCoverPageSchema.COVER_PAGE_MODE_OPTIONS[(int)eOption])
                {
                    outModeOption = eOption;
                    break;
                }
            }

            if (eOption < KMCoverPageSchema.ECoverPageModeOption.CoverPageBlank || eOption >= KMCoverPageSchema.ECoverPageModeOption.ECoverPageModeOptionMax)
            {
                throw new Exception("Invalid cover page mode option.");
            }
        }

        /// <summary>
        /// Maps the tray sub-feature's option name to ECoverPageTrayOption by its position in
        /// COVER_PAGE_TRAY_OPTIONS; the first equal entry gives the enum value of its index. If no
        /// entry matches, the loop ends at ECoverPageTrayOptionMax and the method throws, so the
        /// CoverPageAutoSelect default is never returned on its own.
        /// </summary>
        private void GetOption(out KMCoverPageSchema.ECoverPageTrayOption tray, string sCover, string keyword)
        {
            string sOptionName;
            KMCoverPageSchema.ECoverPageTrayOption eOption;

            GetFeatureValueForPair(sCover, keyword, out sOptionName);

            tray = KMCoverPageSchema.ECoverPageTrayOption.CoverPageAutoSelect;

            for (eOption = KMCoverPageSchema.ECoverPageTrayOption.CoverPageAutoSelect; eOption < KMCoverPageSchema.ECoverPageTrayOption.ECoverPageTrayOptionMax; eOption++)
            {
                if (sOptionName == KMCoverPageSchema.COVER_PAGE_TRAY_OPTIONS[(int)eOption])
                {
                    tray = eOption;
                    break;
                }
            }

            if (eOption < KMCoverPageSchema.ECoverPageTrayOption.CoverPageAutoSelect || eOption >= KMCoverPageSchema.ECoverPageTrayOption.ECoverPageTrayOptionMax)
            {
                throw new Exception("Invalid cover page tray option.");
            }
        }

        /// <summary>
        /// Reads the device name stored under the given tray sub-feature and, when one is present,
        /// the keyword namespace it belongs to. Unlike the other readers, it never throws when the
        /// value is absent.
        /// </summary>
        private void GetOption(out ElteVikTicketSchema.EKeywordNamespaceEnum outEKeywordNamespaceEnum, out string outDeviceName, string sCover)
        {
            // These defaults are what callers get when the tray holds no device name: the Min
            // namespace and a null name.
            outEKeywordNamespaceEnum = ElteVikTicketSchema.EKeywordNamespaceEnum.EKeywordNamespaceEnumMin;
            outDeviceName = null;

            GetDevmodeValue(sCover, PelroRiaSchema.BACKCOVERNAMESPACE_FEATURE,
                out outDeviceName);

            // A null name and an empty name are both treated as absent.
            if (!String.IsNullOrEmpty(outDeviceName))
            {
                // The namespace is taken from the name before StripNamespacePrefix rewrites that
                // same string through ref, so the two calls must stay in this order.
                GetKeywordNamespaceEnumOfName(outDeviceName,
                    out outEKeywordNamespaceEnum);
                StripNamespacePrefix(ref outDeviceName);

                return;
            }

            outDeviceName            = null;

        }

        /// <summary>
        /// Appends a cover feature whose option is on or off. An enabled cover also gets the mode
        /// and tray sub-features; the tray option carries the device name, with the prefix of its
        /// namespace, when there is one.
        /// </summary>
        private void SetCoverData(string sCover, string sMode, string sTray, bool isCoverEnabled,
            KMCoverPageSchema.ECoverPageModeOption mode, KMCoverPageSchema.ECoverPageTrayOption tray,
            ElteVikTicketSchema.EKeywordNamespaceEnum eNamespace, string deviceName)
        {
            XmlElement coverFeature, coverOption;
            // For example, true picks CoverPageOn, whose string in COVER_PAGE_OPTIONS becomes the
            // cover feature's option, the same table GetOption(bool) matches against when reading.
            KMCoverPageSchema.ECoverPageOption eOption = isCoverEnabled ? KMCoverPageSchema.ECoverPageOption.CoverPageOn : KMCoverPageSchema.ECoverPageOption.CoverPageOff;
            CreateDevmodeNamedFeature(sCover, KMCoverPageSchema.COVER_PAGE_OPTIONS[(int)eOption], out coverFeature, out coverOption);

            // A disabled cover is written as the bare feature with its off option, and the Get
            // methods skip the sub-features in that case.
            if (isCoverEnabled)
            {
                XmlElement modeFeature, modeOption, trayFeature, trayOption;
                // mode and tray are cast to int and used as array indexes, so a value outside
                // either table throws IndexOutOfRangeException before anything is appended to the
                // ticket.
                CreateDevmodeNamedFeature(sMode, KMCoverPageSchema.COVER_PAGE_MODE_OPTIONS[(int)mode], out modeFeature, out modeOption);
                CreateDevmodeNamedFeature(sTray, KMCoverPageSchema.COVER_PAGE_TRAY_OPTIONS[(int)tray], out trayFeature, out trayOption);
                // A null or empty name adds no child to the tray option, which matches the reader
                // treating both as absent.
                if (!String.IsNullOrEmpty(deviceName))
                {
                    string prefix;
                    XmlElement deviceNameElement;
                    // The value is written as one QName string: the prefix from
                    // GetKeywordNamespaceUri followed directly by the device name. The reader
                    // splits this back into a namespace and a bare name.
                    GetKeywordNamespaceUri(eNamespace, out prefix);
                    AppendTypedValue(PelroRiaSchema.BACKCOVERNAMESPACE_FEATURE, ElteVikTicketSchema.SCHEMA_QNAME, prefix + deviceName, out deviceNameElement);
                    trayOption.AppendChild(deviceNameElement);
                }
                // The mode and tray features are nested inside the cover feature, the same
                // cover/sub-feature pairs the readers pass to GetFeatureValueForPair.
                coverFeature.AppendChild(modeFeature);
                coverFeature.AppendChild(trayFeature);
            }

            // The cover feature is appended only after its children are attached, so the whole
            // subtree enters the ticket in one step.
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, coverFeature);
        }

        private void GetFeatureOptions(KMCoverPageData pCoverPageData)
        {
            if (pCoverPageData.isFrontCoverEnabled)
            {
                switch (pCoverPageData.frontCoverMode)
                {
                    case KMCoverPageSchema.ECoverPageModeOption.CoverPageBlank:
                        break;
                    case KMCoverPageSchema.ECoverPageModeOption.CoverPagePrintSimplex:
                        break;
                    case KMCoverPageSchema.ECoverPageModeOption.CoverPagePrintDuplex:
                        break;
                }

                switch (pCoverPageData.frontCoverTray)
                {
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPageAutoSelect:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPageManual:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPageTray1:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPageTray2:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPageTray3:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPageTray4:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPageTray5:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPagePiTray1:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPagePiTray2:
                        break;
                }
            }

            if (pCoverPageData.isBackCoverEnabled)
            {
                switch (pCoverPageData.backCoverMode)
                {
                    case KMCoverPageSchema.ECoverPageModeOption.CoverPageBlank:
                        break;
                    case KMCoverPageSchema.ECoverPageModeOption.CoverPagePrintSimplex:
                        break;
                    case KMCoverPageSchema.ECoverPageModeOption.CoverPagePrintDuplex:
                        break;
                }
                switch (pCoverPageData.backCoverTray)
                {
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPageAutoSelect:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPageManual:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPageTray1:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPageTray2:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPageTray3:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPageTray4:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPageTray5:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPagePiTray1:
                        break;
                    case KMCoverPageSchema.ECoverPageTrayOption.CoverPagePiTray2:
                        break;
                }
            }
        }

    }
    
}
