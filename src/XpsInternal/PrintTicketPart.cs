/*
 * Print ticket part: a StreamPartBase with no behavior of its own that either wraps a given stream
 * or, through the out-stream constructor, creates a temporary stream for the caller to fill.
 */
using System.IO;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Xps;
using System.Windows.Markup;
using WELTAREL.XpsDocument;


namespace XpsInternal
{
    #region XPSパッケージ(プリントチケット)
    internal class PrintTicketPart : StreamPartBase, IPartPrintTicket, IPartBase
    {

        public PrintTicketPart(
            Stream stream,
            string uri,
            EXpsCompressionOptions compression
            )
            : base(stream, uri, compression)
        {
        }

        public PrintTicketPart(
            string uri,
            EXpsCompressionOptions compression,
            out Stream stream
            )
            : base(uri, compression, out stream)
        {
        }
    }
    #endregion

}
