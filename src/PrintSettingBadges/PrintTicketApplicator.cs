/*
 * Adapts an IPrintSettingApplicator to the apply-delegate signature that print setting tools use,
 * and applies it to a print ticket's XML.
 */
using System;
using System.Xml;
using PageEditorSharedDataLib;
using PrintSettingLibrary;
using PrintTicketLib.TalbeDex.Schema;

namespace PrintSettingBadges
{
    internal class PrintTicketApplicator
    {
        public PrintTicketApplicator(IPrintSettingApplicator applicator)
        {
            if (applicator != null)
            {
                _applicator = applicator;
                return;
            }
            // A null applicator is rejected at construction, so Apply never has to check for it.
            throw new Exception("applicator is NULL");
        }

        public void Apply(PrintTicketLevel ptlevel, IKmPrintTicket pt, Uri pageUri)
        {
            XmlDocument printTicket = pt.PrintTicket;
            // The document is passed by ref so the applicator may replace it, and the result is
            // written back to pt either way. ptlevel and pageUri are not used.
            _applicator.Apply(ref printTicket);
            pt.PrintTicket = printTicket;
        }

        private IPrintSettingApplicator _applicator;
    }
}
