/*
 * Sends the fixed pages of one or more package readers to a WPF XpsDocumentWriter as a single job
 * and answers the writer's print ticket requests from the source packages.
 * WriteToXpsDocumentWriter gathers the pages across readers in order, wraps them in a paginator
 * and hooks WritingPrintTicketRequired before calling Write. The handler maps each request's
 * sequence number back to the reader and part it came from. Dispose closes every reader, so the
 * printer owns the readers it is given.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Collections.Generic;
using System.Xml;

using System.Windows.Xps;
using System.Windows.Xps.Serialization;
using System.Windows.Xps.Packaging;
using System.Windows.Documents.Serialization;
using System.Windows.Documents;
using System.Printing;

using WELTAREL.XpsDocument;
using PrintTicketLib;
using XpsInternal;

namespace WELTAREL.XpsDocument
{
    public class XpsPackagePrinter : IDisposable
    {
        /// <summary>
        /// Readers in print order. The print ticket lookup relies on this order to turn a job-wide
        /// index back into a per-reader one.
        /// </summary>
        private IXpsPackageReader[] xpspackagereader;
        private IDocumentPaginatorSource document;
        private List<XpsFixedPage> fixedpages;

        public XpsPackagePrinter(IXpsPackageReader xpspackagereader)
        {
            // A single reader is wrapped in a one-element array, so both constructors share the
            // same code path.
            this.xpspackagereader = new IXpsPackageReader[1];
            this.xpspackagereader[0] = xpspackagereader;
            this.fixedpages = new List<XpsFixedPage>();
        }

        public XpsPackagePrinter(IXpsPackageReader[] xpspackagereaders)
        {
            this.xpspackagereader = xpspackagereaders;
            this.fixedpages = new List<XpsFixedPage>();
        }

        public void WriteToXpsDocumentWriter(XpsDocumentWriter xpsdocumentwriter)
        {
            // 各ドキュメント内のページリストを作る。
            foreach (IXpsPackageReader reader in this.xpspackagereader)
            {
                foreach (Uri uri in reader.GetFixedPageUriList())
                {
                    this.fixedpages.Add(new XpsFixedPage(reader, uri));
                }
            }

            this.document = new DocumentPaginatorSource(this.fixedpages.ToArray());
            // Subscribed before Write, because the writer raises this event while it writes.
            xpsdocumentwriter.WritingPrintTicketRequired += this.OnWritingPrintTicketRequired;
            try
            {
                xpsdocumentwriter.Write(this.document.DocumentPaginator);
            }
            finally
            {
                // The pages are disposed after Write finishes, whether or not it throws.
                foreach (XpsFixedPage page in this.fixedpages)
                {
                    page.Dispose();
                }
                this.fixedpages.Clear();
            }
        }

        private void OnWritingPrintTicketRequired(Object sender, WritingPrintTicketRequiredEventArgs e)
        {
            // 該当するPrintTicket
            string partconteltype;

            // どこで発生したイベントか判定して、それに対応するプリントチケットを吐く。
            if (e.CurrentPrintTicketLevel == PrintTicketLevel.FixedDocumentSequencePrintTicket)
            {
                // ドキュメントシーケンスは最初のパッケージのPTを使う
                Uri fixeddocumentsequenceuri = this.xpspackagereader[0].GetFixedDocumentSequenceUri();

                // FixedDocumentSequenceのプリントチケット
                Uri printticketuri = this.xpspackagereader[0].GetPrintTicketUri(fixeddocumentsequenceuri);

                // プリントチケット作成
                if (printticketuri != null)
                {
                    // The sequence ticket comes from the first reader only. It is loaded as XML so
                    // PrintPreviewData can apply Enabled=false, then saved to memory. The stream
                    // is rewound to position 0 so PrintTicket reads it from the start.
                    using (Stream pt = this.xpspackagereader[0].GetStream(printticketuri, out partconteltype))
                    {
                        XmlDocument orgpt = new XmlDocument();
                        orgpt.Load(pt);

                        PrintPreviewData printpreview = new PrintPreviewData { Enabled = false };
                        printpreview.ApplyTo(orgpt);

                        using (Stream s = new MemoryStream())
                        {
                            orgpt.Save(s);
                            s.Seek(0, SeekOrigin.Begin);
                            e.CurrentPrintTicket = new PrintTicket(s);
                        }
                    }
                }
            }
            else if (e.CurrentPrintTicketLevel == PrintTicketLevel.FixedDocumentPrintTicket)
            {
                // mergeしたxpsデータ内のおなじドキュメントのFDにPTをつける
                // 該当するreaderを探す。
                IXpsPackageReader reader = null;
                // Sequence is 1-based across the whole job. Example: with readers holding 2 and 3
                // documents, Sequence 4 gives index 3. The first reader has only 2, so 3-2=1
                // selects the second document of the second reader.
                int documentsequence = e.Sequence - 1;
                foreach (IXpsPackageReader r in this.xpspackagereader)
                {
                    int count = r.GetFixedDocumentUriList().Length;
                    if (count > documentsequence)
                    {
                        reader = r;
                        break;
                    }
                    else
                    {
                        documentsequence -= count;
                    }
                }

                // If the index falls past every reader, the event's ticket is left unchanged.
                if (reader != null)
                {
                    Uri uri = reader.GetFixedDocumentUriList()[documentsequence];
                    Uri printticketuri = reader.GetPrintTicketUri(uri);
                    if (printticketuri != null)
                    {
                        using (Stream stream = reader.GetStream(printticketuri, out partconteltype))
                        {
                            e.CurrentPrintTicket = new PrintTicket(stream);
                        }
                    }
                    else
                    {
                        // A document with no ticket part is reported with a null ticket.
                        e.CurrentPrintTicket = null;
                    }

                }
            }
            else
            {
                // mergeしたxpsデータ内の該当ページのPT。
                // 該当するreaderを探す。
                IXpsPackageReader reader = null;
                // The same mapping for pages. Example: with readers holding 5 and 4 pages,
                // Sequence 7 gives index 6. Since 5<=6, the index becomes 1, which is page index 1
                // of the second reader.
                int pagesequence = e.Sequence - 1;
                foreach (IXpsPackageReader r in this.xpspackagereader)
                {
                    int count = r.GetFixedPageUriList().Length;
                    if (count <= pagesequence)
                    {
                        pagesequence -= count;
                    }
                    else
                    {
                        reader = r;
                        break;
                    }
                }

                if (reader != null)
                {
                    // Takes the per-reader page index computed above, not the job-wide one.
                    Uri uri = reader.GetFixedPageUri(pagesequence);
                    Uri printticketuri = reader.GetPrintTicketUri(uri);
                    if (printticketuri != null)
                    {
                        using (Stream stream = reader.GetStream(printticketuri, out partconteltype))
                        {
                            e.CurrentPrintTicket = new PrintTicket(stream);
                        }
                    }
                    else
                    {
                        e.CurrentPrintTicket = null;
                    }

                }
            }
        }

        /// <summary>
        /// Closes every reader passed in, including those given to the array constructor, then
        /// drops the array.
        /// </summary>
        public void Dispose()
        {
            // 開放
            foreach (IXpsPackageReader reader in this.xpspackagereader)
            {
                reader.CloseReader();
            }
            this.xpspackagereader = null;
        }
    }
}
