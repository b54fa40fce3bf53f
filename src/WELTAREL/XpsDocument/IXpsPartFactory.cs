/*
 * Builds the COM-interface part objects of an XPS package from URI strings, compression options,
 * content types and print tickets. An IXpsPartGenerator receives a factory in GetXpsPartBegin to
 * create its parts with. Document-level parts take an existing IPartPrintTicket, which links each
 * part to its ticket. Content parts also return a Stream through an out parameter, alongside the
 * part itself.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace WELTAREL.XpsDocument
{
    public interface IXpsPartFactory
    {
        /// <summary>
        /// Lookup by URI string that returns the base IPartBase type, so the caller must cast the
        /// result to the specific part interface it expects.
        /// </summary>
        IPartBase TryGetCachedPart(String uri);

        IXpsDocument GetIXpsDocument(IPartThumbnail thumbnail);

        IFixedDocumentSequence GetIFixedDocumentSequence(String uri, IPartPrintTicket printticket);

        IFixedDocument GetIFixedDocument(String uri, IPartPrintTicket printticket);

        /// <summary>
        /// Besides its print ticket, a page takes a list of other parts that are passed along with
        /// it.
        /// </summary>
        IFixedPage GetIFixedPage(String uri, EXpsCompressionOptions compression, IPartPrintTicket printticket,
                                 List<IPartBase> partslist, out Stream stream);

        IPartPrintTicket GetIPartPrintTicket(String uri, EXpsCompressionOptions compression,
                                             out Stream stream);

        IPartThumbnail GetIPartThumbnail(String uri, EXpsCompressionOptions compression, String contenttype,
                                         out Stream stream);

        IPartColorProfile GetIPartColorProfile(String uri, EXpsCompressionOptions compression,
                                               out Stream stream);

        IPartFont GetIPartFont(String uri, EXpsCompressionOptions compression, String contenttype,
                               EXpsFontOptions fontoption,
                               out Stream stream);

        IPartImage GetIPartImage(String uri, EXpsCompressionOptions compression, String contenttype,
                                 out Stream stream);

        IPartResourceDictionary GetIPartResourceDictionary(String uri, EXpsCompressionOptions compression,
                                                           out Stream stream);
    }
}
