/*
 * Evaluates media-size conditions over per-page print settings for device warnings.
 * EvaluateFeedDirection asks the printer device info which feed direction one page's media size
 * maps to, then compares that enum's name with a given string. CheckForMixedPaperSize walks the
 * whole page collection once and stores the answer in two flags. Every later call returns the
 * stored answer, so pages added to or changed in the collection after the first call are not seen.
 */
using System.Collections.ObjectModel;
using WELTAREL.XpsDocument;
using WELTAREL.PrintTicketLib.Settings;
using WELTAREL.DeviceSimulation.PrvCstChecker;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;

namespace DeviceWarnings
{
    internal class PageSizeEvaluator
    {
        private Collection<IXpsPrintSettings> m_pagePrintSettings;
        private WELTAREL.PrinterLib.IPrinterDeviceInfo m_printerDeviceInfo;

        /// <summary>
        /// Cached mixed-size answer; it is only ever set to true and never reset.
        /// </summary>
        private bool m_evaluateMixedSizeFlag;
        /// <summary>
        /// Set after the first scan so later calls skip it.
        /// </summary>
        private bool m_parsedFlag;
       
        public PageSizeEvaluator(Collection<IXpsPrintSettings> pagePrintSettings, WELTAREL.PrinterLib.IPrinterDeviceInfo printerDeviceInfo)
        {
            this.m_pagePrintSettings = pagePrintSettings;
            this.m_printerDeviceInfo = printerDeviceInfo;
        }

        /// <summary>
        /// Returns false when the page has no media size or when the operator is neither Equals nor
        /// NotEquals. The match uses the enum member's name, so value must be spelled exactly like
        /// it, case included.
        /// </summary>
        public bool EvaluateFeedDirection(string value, TokenTypes logicalOperator,
            IXpsPrintSettings pagePrintSettings)
        {
            //check currently processing resource's paper size.
            bool evaluateResult = false;
            PageMediaSizeData mediaSize;
            pagePrintSettings.Get(out mediaSize);
            if (mediaSize != null)
            {
                JobFeedDirectionSchema.EJobFeedDirectionOption feedDirection = this.m_printerDeviceInfo.GetFeedDirectionFromMediaSize(mediaSize.Namespace, mediaSize.PageMediaSize);
                switch (logicalOperator)
                {
                    case TokenTypes.Operator_Equals:
                        evaluateResult = (value == feedDirection.ToString());
                        break;
                    case TokenTypes.Operator_NotEquals:
                        evaluateResult = (value != feedDirection.ToString());
                        break;
                    default:
                        break;
                }
            }
            return evaluateResult;
        }

        public bool CheckForMixedPaperSize()
        {
            if (!this.m_parsedFlag)
            {
                PageMediaSizeData prevMediaSize = null;
                PageMediaSizeData curMediaSize;
                foreach (IXpsPrintSettings pagePrintSettings in m_pagePrintSettings)
                {
                    //check currently processing resource's paper size.
                    if (prevMediaSize == null)
                    {
                        // The first page with a media size becomes the reference; while Get yields
                        // null, the next page is tried as the reference instead.
                        pagePrintSettings.Get(out prevMediaSize);
                    }
                    else
                    {
                        pagePrintSettings.Get(out curMediaSize);
                        // Pages without a media size are skipped and cannot make the result mixed.
                        if (curMediaSize != null)
                        {
                            // Sizes differ when either the namespace or the size name differs; for
                            // example, A4 followed by Letter sets the flag and ends the scan at
                            // that page.
                            if (curMediaSize.Namespace != prevMediaSize.Namespace
                                || curMediaSize.PageMediaSize != prevMediaSize.PageMediaSize)
                            {
                                this.m_evaluateMixedSizeFlag = true;
                                break;
                            }
                        }
                    }
                }
                this.m_parsedFlag = true;
            }
            return this.m_evaluateMixedSizeFlag;
        }
    }
}
