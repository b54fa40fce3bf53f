using PrintTicketLib;
using PrintTicketLib.TalbeDex;
using PrintTicketLib.TalbeDex.Schema;
using System;
using System.Xml;

namespace PrintTicketLib.TalbeDex.PrintTicketHandler
{

    /// <summary>
    /// Reads front and back cover page settings from a print ticket into a KMCoverPageData. Each
    /// getter throws when the ticket holds an option name that is missing from the matching option
    /// table.
    /// </summary>
    public class KMCoverPagePthndlr : PTHandler
    {
        public KMCoverPagePthndlr(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }

        /// <summary>
        /// Mode, tray and device name are read only when the front cover is on. When it is off,
        /// those fields keep whatever the caller's object already held.
        /// </summary>
        public void GetFrontCoverData(KMCoverPageData pCoverPageData)
        {
            GetOption(out pCoverPageData.isFrontCoverEnabled, KMCoverPageSchema.FRONTCOVER_FEATURE);
            
            
            if (pCoverPageData.isFrontCoverEnabled)
            {
                /*FrontCoverModeLoad*/
                GetOption(out pCoverPageData.frontCoverMode, KMCoverPageSchema.FRONTCOVER_FEATURE, KMCoverPageSchema.FRONTCOVERMODE_FEATURE);
                /*FrontCoverTrayLoad*/
                GetOption(out pCoverPageData.frontCoverTray, KMCoverPageSchema.FRONTCOVER_FEATURE, KMCoverPageSchema.FRONTCOVERTRAY_FEATURE);
                // Passes FRONTCOVERTRAY_FEATURE as the cover argument. The overload below then
                // looks up the devmode value under BACKCOVERNAMESPACE_FEATURE for both covers.
                GetOption(out pCoverPageData.eFrontNamespace, out pCoverPageData.bstrFrontDevName, KMCoverPageSchema.FRONTCOVERTRAY_FEATURE);
            }
            
             GetFeatureOptions(pCoverPageData);
        }

        public void GetBackCoverData(KMCoverPageData pCoverPageData)
        {
            // Same order as the front cover: the on/off state decides whether the mode, tray and
            // device fields are read at all.
            GetOption(out pCoverPageData.isBackCoverEnabled, KMCoverPageSchema.BACKCOVER_FEATURE);
            if (pCoverPageData.isBackCoverEnabled)
            {
                /*BackCoverModeLoad*/
                GetOption(out pCoverPageData.backCoverMode, KMCoverPageSchema.BACKCOVER_FEATURE, KMCoverPageSchema.BACKCOVERMODE_FEATURE);
                /*BackCoverTrayLoad*/
                GetOption(out pCoverPageData.backCoverTray, KMCoverPageSchema.BACKCOVER_FEATURE, KMCoverPageSchema.BACKCOVERTRAY_FEATURE);
                GetOption(out pCoverPageData.eBackNamespace, out pCoverPageData.bstrBackDevName, KMCoverPageSchema.BACKCOVERTRAY_FEATURE);
            }

            GetFeatureOptions(pCoverPageData);
        }

        /// <summary>
        /// Maps the cover feature's option name to an on/off flag. A name matching any table entry
        /// other than CoverPageOn yields false. A name matching no entry leaves eOption at
        /// CoverPageOptionMax, and the range check below then throws.
        /// </summary>
        private void GetOption(out bool isCoverEnabled, string sCoverName)
        {
            string sOptionName;
            KMCoverPageSchema.ECoverPageOption eOption;

            GetFeatureOptionValue(sCoverName, out sOptionName);

            isCoverEnabled = false;

            // The loop index must outlive the loop. The range test after it tells a match (break)
            // from running off the end.
            for (eOption = KMCoverPageSchema.ECoverPageOption.CoverPageOff; eOption < KMCoverPageSchema.ECoverPageOption.CoverPageOptionMax; eOption++)
            {
                if (sOptionName == KMCoverPageSchema.COVER_PAGE_OPTIONS[(int)eOption])
                {
                     isCoverEnabled = (eOption == KMCoverPageSchema.ECoverPageOption.CoverPageOn) ? true : false;

                     break;
                }
            }

            if (eOption < KMCoverPageSchema.ECoverPageOption.CoverPageOff || eOption >= KMCoverPageSchema.ECoverPageOption.CoverPageOptionMax)
            {
                throw new Exception("Invalid cover page option.");
            }
        }

        /// <summary>
        /// Reads the mode sub-feature of a cover. Without a match, the loop ends at
        /// CoverPageModeOptionMax and the method throws. The CoverPageBlank default only survives
        /// if a match is found.
        /// </summary>
        private void GetOption(out KMCoverPageSchema.ECoverPageModeOption outModeOption, string sCover, string sMode)
        {
            string sOptionName;
            KMCoverPageSchema.ECoverPageModeOption eOption;

            GetFeatureValueForPair(sCover, sMode, out sOptionName);

            outModeOption = KMCoverPageSchema.ECoverPageModeOption.CoverPageBlank;

            for (eOption = KMCoverPageSchema.ECoverPageModeOption.CoverPageBlank; eOption < KMCoverPageSchema.ECoverPageModeOption.CoverPageModeOptionMax; eOption++)
            {
                if (sOptionName == KMCoverPageSchema.COVER_PAGE_MODE_OPTIONS[(int)eOption])
                {
                    outModeOption = eOption;
                    break;
                }
            }

            if (eOption < KMCoverPageSchema.ECoverPageModeOption.CoverPageBlank || eOption >= KMCoverPageSchema.ECoverPageModeOption.CoverPageModeOptionMax)
            {
                throw new Exception("Invalid cover page mode option.");
            }
        }

        /// <summary>
        /// Reads the tray sub-feature. CoverPageAutoSelect is only the starting value. An unknown
        /// tray name throws rather than falling back to it.
        /// </summary>
        private void GetOption(out KMCoverPageSchema.ECoverPageTrayOption tray, string sCover, string keyword)
        {
            string sOptionName;
            KMCoverPageSchema.ECoverPageTrayOption eOption;

            GetFeatureValueForPair(sCover, keyword, out sOptionName);

            tray = KMCoverPageSchema.ECoverPageTrayOption.CoverPageAutoSelect;

            for (eOption = KMCoverPageSchema.ECoverPageTrayOption.CoverPageAutoSelect; eOption < KMCoverPageSchema.ECoverPageTrayOption.CoverPageTrayMax; eOption++)
            {
                if (sOptionName == KMCoverPageSchema.COVER_PAGE_TRAY_OPTIONS[(int)eOption])
                {
                    tray = eOption;
                    break;
                }
            }

            if (eOption < KMCoverPageSchema.ECoverPageTrayOption.CoverPageAutoSelect || eOption >= KMCoverPageSchema.ECoverPageTrayOption.CoverPageTrayMax)
            {
                throw new Exception("Invalid cover page tray option.");
            }
        }

        /// <summary>
        /// Fetches the device-specific tray name from the devmode. The namespace enum is set from
        /// the name's prefix before the prefix is stripped, so these two steps must stay in this
        /// order.
        /// </summary>
        private void GetOption(out ElteVikTicketSchema.EKeywordNamespaceEnum outEKeywordNamespaceEnum, out string outDeviceName, string sCover)
        {
            outEKeywordNamespaceEnum = ElteVikTicketSchema.EKeywordNamespaceEnum.EKeywordNamespaceEnumMin;
            outDeviceName = null;

            // The sCover argument is passed as received. The second key is always
            // BACKCOVERNAMESPACE_FEATURE, whichever cover is being read.
            GetDevmodeValue(sCover, PelroRiaSchema.BACKCOVERNAMESPACE_FEATURE,
                out outDeviceName);

            // An empty or missing value leaves the namespace at EKeywordNamespaceEnumMin and the
            // name null.
            if (!String.IsNullOrEmpty(outDeviceName))
            {
                GetKeywordNamespaceEnum(outDeviceName,
                    out outEKeywordNamespaceEnum);
                StripNamespacePrefix(ref outDeviceName);

                return;
            }

            outDeviceName            = null;

        }

        /// <summary>
        /// Every case here only breaks, so this call changes no data. The switches list the mode
        /// and tray values the enums are expected to take.
        /// </summary>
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
