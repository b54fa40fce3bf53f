using System.Xml;
using PrintTicketLib;
using PrintTicketLib.TalbeDex.PrintTicketHandler;
using PrintTicketLib.TalbeDex.Schema;

namespace PrintTicketLib.TalbeDex
{
    /// <summary>
    /// This class is used to retrieve KMCoverPageSchema data from Print Ticket
    /// </summary>
    public partial class KMCoverPageData : IPrintTicketData
    {
        /// <summary>
        /// Update the state of the cover,
        /// <param name="isFrontCoverEnabled">true if enable front cover otherwise false</param>
        /// </summary>
        public bool isFrontCoverEnabled;
        /// <summary>
        /// Besides Enable and Disable, mode has Blank/Print/Simplex/Duplex
        /// </summary>
        public KMCoverPageSchema.ECoverPageModeOption frontCoverMode;
        /// <summary>
        /// Store the tray index and tray name, and compare tray index and name when change tray
        /// </summary>
        public KMCoverPageSchema.ECoverPageTrayOption frontCoverTray;
        /// <summary>
        /// Store Tray Namespace
        /// </summary>
        public ElteVikTicketSchema.EKeywordNamespaceEnum eFrontNamespace;
        /// <summary>
        /// Store Tray DeviceName
        /// </summary>
        public string bstrFrontDevName;
        /// <summary>
        /// Update the state of the cover,
        /// <param name="isBackCoverEnabled">true if enable back cover otherwise false</param>
        /// </summary>
        public bool isBackCoverEnabled;
        /// <summary>
        /// Besides Enable and Disable, mode has Blank/Print/Simplex/Duplex
        /// </summary>
        public KMCoverPageSchema.ECoverPageModeOption backCoverMode;
        /// <summary>
        /// Store the tray index and tray name, and compare tray index and name when change tray
        /// </summary>
        public KMCoverPageSchema.ECoverPageTrayOption backCoverTray;
        /// <summary>
        /// Store Tray Namespace
        /// </summary>
        public ElteVikTicketSchema.EKeywordNamespaceEnum eBackNamespace;
        /// <summary>
        /// Store Tray DeviceName
        /// </summary>
        public string bstrBackDevName;

        /// <summary>
        /// Default constructor
        /// </summary>
        public KMCoverPageData()
        {
            // A new instance has both covers disabled, blank and on automatic tray selection, and
            // both device names stay null until RetrieveFrom copies them from a ticket.
            isFrontCoverEnabled = false;
            frontCoverMode = KMCoverPageSchema.ECoverPageModeOption.CoverPageBlank;
            frontCoverTray = KMCoverPageSchema.ECoverPageTrayOption.CoverPageAutoSelect;
            // EKeywordNamespaceEnumMin shares the value 0 with KNMSPublicSchemaFramework, so this
            // default cannot be told apart from the public framework namespace.
            eFrontNamespace = ElteVikTicketSchema.EKeywordNamespaceEnum.EKeywordNamespaceEnumMin;

            isBackCoverEnabled = false;
            backCoverMode = KMCoverPageSchema.ECoverPageModeOption.CoverPageBlank;
            backCoverTray = KMCoverPageSchema.ECoverPageTrayOption.CoverPageAutoSelect;
            eBackNamespace = ElteVikTicketSchema.EKeywordNamespaceEnum.EKeywordNamespaceEnumMin;
        }

        #region public methods
        /// <summary>
        /// Disable front cover
        /// </summary>
        public void DisableFrontCover()
        {
            // Only the enabled flag is cleared; mode, tray, namespace and device name keep their
            // values, so enabling again with a direct field write brings back the old settings.
            isFrontCoverEnabled = false;
        }

        /// <summary>
        /// Disable back cover
        /// </summary>
        public void DisableBackCover()
        {
            isBackCoverEnabled = false;
        }

        /// <summary>
        /// Is Front Cover Enabled
        /// </summary>
        /// <returns>True if Enabled</returns>
        public bool IsFrontCoverEnabled()
        {
            return isFrontCoverEnabled;
        }

        /// <summary>
        /// Is Back Cover Enabled
        /// </summary>
        /// <returns>True if Enabled</returns>
        public bool IsBackCoverEnabled()
        {
            return isBackCoverEnabled;
        }

        /// <summary>
        /// Is Front Cover is Blank
        /// </summary>
        /// <returns>True if Front Cover is Blank</returns>
        public bool IsFrontCoverBlank()
        {
            // Every mode check below returns false while the cover is disabled, whatever mode is
            // stored, so a disabled cover never reports as blank, print, simplex or duplex.
            bool bRes = false;
            if (isFrontCoverEnabled)
            {
                if (frontCoverMode == KMCoverPageSchema.ECoverPageModeOption.CoverPageBlank)
                {
                    bRes = true;
                }
            }
            return bRes;
        }

        /// <summary>
        /// Is Back Cover is Blank
        /// </summary>
        /// <returns>True if Back Cover is Blank</returns>
        public bool IsBackCoverBlank()
        {
            bool bRes = false;
            if (isBackCoverEnabled)
            {
                if (backCoverMode == KMCoverPageSchema.ECoverPageModeOption.CoverPageBlank)
                {
                    bRes = true;
                }
            }
            return bRes;
        }

        /// <summary>
        /// Is Front Cover is 1-sided
        /// </summary>
        /// <returns>True if Front Cover is 1-sided</returns>
        public bool IsFrontCoverSimplex()
        {
            bool bRes = false;
            if (isFrontCoverEnabled)
            {
                // Simplex, duplex and plain print are separate mode values, so a cover set to
                // CoverPagePrint is neither simplex nor duplex here.
                if (frontCoverMode == KMCoverPageSchema.ECoverPageModeOption.CoverPagePrintSimplex)
                {
                    bRes = true;
                }
            }
            return bRes;
        }

        /// <summary>
        /// Is Front Cover is 2-sided
        /// </summary>
        /// <returns>True if Front Cover is 2-sided</returns>
        public bool IsFrontCoverDuplex()
        {
            bool bRes = false;
            if (isFrontCoverEnabled)
            {
                if (frontCoverMode == KMCoverPageSchema.ECoverPageModeOption.CoverPagePrintDuplex)
                {
                    bRes = true;
                }
            }
            return bRes;
        }

        /// <summary>
        /// Is Front Cover Print
        /// </summary>
        public bool IsFrontCoverPrint()
        {
            bool bRes = false;
            if (isFrontCoverEnabled)
            {
                if (frontCoverMode == KMCoverPageSchema.ECoverPageModeOption.CoverPagePrint)
                {
                    bRes = true;
                }
            }
            return bRes;
        }
        /// <summary>
        /// Is Back Cover Simplex
        /// </summary>
        public bool IsBackCoverSimplex()
        {
            bool bRes = false;
            if (isBackCoverEnabled)
            {
                if (backCoverMode == KMCoverPageSchema.ECoverPageModeOption.CoverPagePrintSimplex)
                {
                    bRes = true;
                }
            }
            return bRes;
        }

        /// <summary>
        /// Is Back Cover Duplex
        /// </summary>
        public bool IsBackCoverDuplex()
        {
            bool bRes = false;
            if (isBackCoverEnabled)
            {
                if (backCoverMode == KMCoverPageSchema.ECoverPageModeOption.CoverPagePrintDuplex)
                {
                    bRes = true;
                }
            }
            return bRes;
        }

        /// <summary>
        /// Is Back Cover Print
        /// </summary>
        public bool IsBackCoverPrint()
        {
            bool bRes = false;
            if (isBackCoverEnabled)
            {
                if (backCoverMode == KMCoverPageSchema.ECoverPageModeOption.CoverPagePrint)
                {
                    bRes = true;
                }
            }
            return bRes;
        }
        /// <summary>
        /// Is Front Cover Tray VALLANOR dev PT name valid
        /// </summary>
        public bool IsFrontCoverTrayKMDevPTNameValid()
        {
            bool bRes = false;
            // A null name and an empty name are both treated as invalid.
            if (!string.IsNullOrEmpty(bstrFrontDevName))
            {
                bRes = true;
            }
            return bRes;
        }

        /// <summary>
        /// Is Back Cover Tray VALLANOR dev PT name valid
        /// </summary>
        public bool IsBackCoverTrayKMDevPTNameValid()
        {
            bool bRes = false;
            if (!string.IsNullOrEmpty(bstrBackDevName))
            {
                bRes = true;
            }
            return bRes;
        }

        /// <summary>
        /// Set Front cover blank
        /// </summary>
        /// <param name="tray">tray name</param>
        public void SetFrontCoverBlank(
            KMCoverPageSchema.ECoverPageTrayOption tray)
        {
            // Setting a blank cover also enables it, but the namespace and device name are left as
            // they were.
            isFrontCoverEnabled = true;
            frontCoverMode = KMCoverPageSchema.ECoverPageModeOption.CoverPageBlank;
            frontCoverTray = tray;
        }

        /// <summary>
        /// Set Back cover blank
        /// </summary>
        /// <param name="tray">tray name</param>
        public void SetBackCoverBlank(
            KMCoverPageSchema.ECoverPageTrayOption tray)
        {
            isBackCoverEnabled = true;
            backCoverMode = KMCoverPageSchema.ECoverPageModeOption.CoverPageBlank;
            backCoverTray = tray;
        }

        #region Front cover tray
        /// <summary>
        /// Returns the Front Cover tray
        /// </summary>
        /// <returns>Front Cover tray name</returns>
        public KMCoverPageSchema.ECoverPageTrayOption GetFrontCoverTray()
        {
            return frontCoverTray;
        }
        #endregion //Front cover tray

        #region Back cover tray
        /// <summary>
        /// Returns the Back Cover tray
        /// </summary>
        /// <returns>Back Cover tray name</returns>
        public KMCoverPageSchema.ECoverPageTrayOption GetBackCoverTray()
        {
            return backCoverTray;
        }

        /// <summary>
        /// Sets Back Cover tray
        /// </summary>
        /// <param name="tray">Back Cover Default Tray name</param>
        public void SetBackCoverTray(KMCoverPageSchema.ECoverPageTrayOption tray)
        {
            backCoverTray = tray;
        }
        #endregion //Back cover tray

        /// <summary>
        /// Set default front cover
        /// </summary>
        public void SetFrontCoverDefault()
        {
            // Resetting to the default only disables the cover; it does not restore the blank mode
            // or the automatic tray that the constructor sets.
            isFrontCoverEnabled = false;
        }

        /// <summary>
        /// Set default back cover
        /// </summary>
        public void SetBackCoverDefault()
        {
            isBackCoverEnabled = false;
        }
        #endregion //public methods
        #region IPrintTicketData Members

        /// <summary>
        /// Reads CoverPage Data from Print Ticket
        /// </summary>
        /// <param name="printTicket">Print Ticket XML document</param>
        /// <returns>True if success, otherwise false</returns>
        public bool RetrieveFrom(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;

            return RetrieveFrom(printTicket, out result);
        }

        /// <summary>
        /// Reads CoverPage Data from Print Ticket
        /// </summary>
        /// <param name="printTicket">Print Ticket XML document</param>
        /// <param name="result">Operation  result</param>
        /// <returns>True if success, otherwise false</returns>
        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The handler fills a fresh instance first, so any field the handler does not set
            // comes in with the constructor defaults instead of a value left over from this
            // instance.
            KMCoverPageData cpData = new KMCoverPageData();

            KMCoverPagePthndlr cpHnd = new KMCoverPagePthndlr(printTicket);
            cpHnd.GetFrontCoverData(cpData);
            cpHnd.GetBackCoverData(cpData);
            // Every field is copied, including a device name of null when the ticket holds none,
            // so earlier values on this instance are always replaced.
            isFrontCoverEnabled = cpData.isFrontCoverEnabled;
            frontCoverMode = cpData.frontCoverMode;
            frontCoverTray = cpData.frontCoverTray;
            eFrontNamespace = cpData.eFrontNamespace;
            bstrFrontDevName = cpData.bstrFrontDevName;

            isBackCoverEnabled = cpData.isBackCoverEnabled;
            backCoverMode = cpData.backCoverMode;
            backCoverTray = cpData.backCoverTray;
            eBackNamespace = cpData.eBackNamespace;
            bstrBackDevName = cpData.bstrBackDevName;

            // This path always reports success and returns true; a ticket with no cover data just
            // gives disabled covers.
            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// Writes CoverPage Data to Print Ticket, replacing the cover features it holds
        /// </summary>
        /// <param name="printTicket">Print Ticket XML document</param>
        /// <returns>True if success, otherwise false</returns>
        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;

            return ApplyTo(printTicket, out result);
        }

        /// <summary>
        /// Writes CoverPage Data to Print Ticket, replacing the cover features it holds
        /// </summary>
        /// <param name="printTicket">Print Ticket XML document</param>
        /// <param name="result">Operation  result</param>
        /// <returns>True if success, otherwise false</returns>
        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            RemoveFrom(printTicket);

            KMCoverPagePthndlr cpHnd = new KMCoverPagePthndlr(printTicket);
            cpHnd.SetFrontCoverData(this);
            cpHnd.SetBackCoverData(this);

            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// Removes CoverPage Data from Print Ticket
        /// </summary>
        /// <param name="printTicket">Print Ticket XML document</param>
        /// <returns>True if success, otherwise false</returns>
        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;

            return RemoveFrom(printTicket, out result);
        }

        /// <summary>
        /// Removes CoverPage Data from Print Ticket
        /// </summary>
        /// <param name="printTicket">Print Ticket XML document</param>
        /// <param name="result">Operation  result</param>
        /// <returns>True if success, otherwise false</returns>
        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            KMCoverPagePthndlr cpHnd = new KMCoverPagePthndlr(printTicket);
            cpHnd.DeleteData();

            result = EPrintTicketResult.Success;
            return true;
        }
        #endregion //IPrintTicketData Members
    }
}
