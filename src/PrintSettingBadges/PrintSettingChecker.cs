/*
 * Checks whether a print setting is present in a ticket by passing the ticket's XML to the
 * comparer it was built with. The ticket level and page URI arguments are ignored.
 */
using System;
using PrintSettingLibrary;

namespace PrintSettingBadges
{
    internal class PrintSettingChecker
    {
        private IPrintSettingComparer m_comparer;

        public PrintSettingChecker(IPrintSettingComparer comparer)
        {
            // A null comparer is rejected with a localized message, so m_comparer is never null
            // afterwards.
            if (null != comparer)
            {
                m_comparer = comparer;
            }
            else
            {
                throw new Exception(Locale.CRSET_ID_10.Localize());
            }
        }

        public bool IsApplied(PrintSettingLibrary.PrintTicketLevel ptlevel, PageEditorSharedDataLib.IKmPrintTicket pt, Uri pageUri)
        {
            return m_comparer.IsApplied(pt.PrintTicket);
        }
    }
}
