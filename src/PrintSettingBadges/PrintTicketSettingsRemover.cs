/*
 * Strips the settings of one group from a print ticket. The group id fixed at construction picks
 * the remover from the factory on each call, the remover edits the ticket's XmlDocument, and the
 * document is then assigned back to the ticket.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using PrintSettingLibrary;

namespace PrintSettingBadges
{
    internal class PrintTicketSettingsRemover
    {
        private IPrintSettingLibraryFactory _PrintSettingLibraryFactory;
        private PrintSettingIdType _GroupId;

        public PrintTicketSettingsRemover(IPrintSettingLibraryFactory factory, PrintSettingIdType groupId)
        {
            // Both arguments are required; if either is null, a plain Exception with a localized
            // message is thrown.
            if (factory != null && groupId != null)
            {
                _PrintSettingLibraryFactory = factory;
                _GroupId = groupId;
            }
            else
            {
                throw new Exception(WELTAREL.PrintPreview.Localization.LocalizationData.Strings.FactoryIntilizeNullPointer);
            }
        }
        public void Remove(PrintTicketLevel ptlevel, PageEditorSharedDataLib.IKmPrintTicket pt, Uri pageUri)
        {
            IPrintSettingRemover remover = _PrintSettingLibraryFactory.GetRemover(_GroupId);
            XmlDocument ticket = pt.PrintTicket;
            remover.Remove(ticket);
            // The document was edited in place, and assigning it back runs whatever the
            // PrintTicket setter does on assignment.
            pt.PrintTicket = ticket;
        }
    }
}
