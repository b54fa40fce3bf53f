/*
 * Implements IXpsRasterizer. It rebuilds one fixed page and its supporting parts into an in-memory
 * XPS package, then passes that package to GetPageFromXps together with a PJL command string built
 * from IEmpRIPParam. Rasterize returns a single whole-page BMP inside an IXpsRasterizeResult;
 * BandedRasterize pushes bands to a receiver. Both methods validate input first with
 * argumentCheckRip. They report input errors and later exceptions as result codes instead of
 * throwing. For the receiver, Start comes before any Band call, and Finish is called at the end of
 * both the input-error path and the rendering path.
 */
using System;
using System.IO;
using System.Drawing;

using System.Runtime.InteropServices;
using System.Windows.Xps.Packaging;
using System.IO.Packaging;
using System.Windows.Xps;

using EmperorCOMLib;


namespace XpsRasterizer
{
    public partial class SampleRasterizer : IXpsRasterizer
    {
        public IXpsRasterizeResult Rasterize( 
            Stream FixedDocSeqPTStream,
            Stream FixedDocPTStream,
            Stream FixedPageStream,
            IXpsPartIterator FixedPageParts, 
            IXpsPartReader PartReader,
            IEmpRIPParam EmpRIPParam)
        {
            IXpsRasterizeResult rasterResult = null;

            // 入力チェック.
            try
            {
                this.argumentCheckRip(FixedPageStream, FixedPageParts, PartReader, EmpRIPParam);

                // 戻り先バンド処理したとき.
                if (EmpRIPParam.BandLines != 0)
                {
                    // Whole-page rendering needs BandLines to be 0, so any band size counts as
                    // invalid input here.
                    throw new ArgumentOutOfRangeException("BandLines");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // An input error becomes an XPSRIP_INPUTERR result with an empty size and no
                // image.
                rasterResult = new RasterizeResultData(XpsRipResults.XPSRIP_INPUTERR, Size.Empty, null);
                return rasterResult;
            }

            try
            {
                string commandLine = createPjlString(EmpRIPParam);

                // Nested using blocks unwind from the inside out, so the rasterizer is disposed
                // before the package stream it was given.
                using (var msFixedDocSeqPT = createPackage(FixedDocSeqPTStream,
                        FixedDocPTStream, FixedPageStream, FixedPageParts, PartReader))
                using (GetPageFromXps rasterizer = new GetPageFromXps(msFixedDocSeqPT, commandLine))
                {
                    var pageSize = rasterizer.xpsPageSize;
                    // GetPageImage throws if no header was read; that exception lands in the catch
                    // below as XPSRIP_ERROR.
                    var msBmp = rasterizer.GetPageImage();
                    // The result wraps msBmp in RasterizeImageData, which decodes it once to
                    // measure it; the stream is not disposed here and goes back to the caller.
                    rasterResult = new RasterizeResultData(XpsRipResults.XPSRIP_SUCCESS, pageSize, msBmp);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // Any failure while packaging, rendering or decoding gives XPSRIP_ERROR with no
                // image.
                rasterResult = new RasterizeResultData(XpsRipResults.XPSRIP_ERROR, Size.Empty, null);
            }

            return rasterResult;
        }

        public void BandedRasterize( // XPS data to band output
            Stream FixedDocSeqPTStream,
            Stream FixedDocPTStream,
            Stream FixedPageStream,
            IXpsPartIterator FixedPageParts,
            IXpsPartReader PartReader,
            IXpsBandedRasterizeReceiver Receiver,
            IEmpRIPParam EmpRIPParam)
        {
            IXpsRasterizeResult rasterResult = null;

            // 入力チェック
            try
            {
                this.argumentCheckRip(FixedPageStream, FixedPageParts, PartReader, EmpRIPParam);

                if (Receiver == null)
                {
                    throw new ArgumentNullException("Receiver");
                }

                // Accepted band heights are 0 or a power of two from 256 to 4096. Zero also keeps
                // the BandLines line out of the PJL.
                switch (EmpRIPParam.BandLines)
                {
                    case UInt16.MinValue:
                    case 256:
                    case 512:
                    case 1024:
                    case 2048:
                    case 4096:
                        {
                            // 正常な値.
                            break;
                        }
                    default:
                        {
                            // 異常な値.
                            throw new ArgumentOutOfRangeException("EmpRIPParam.BandLines");
                        }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                rasterResult = new RasterizeResultData(XpsRipResults.XPSRIP_INPUTERR, Size.Empty, null);
                // Even on an input error the receiver gets Start with the error result, followed
                // by Finish.
                Receiver.Start(rasterResult);
                Receiver.Finish();
                return;
            }

            // Records that Start has already been sent with the success result, so the catch does
            // not send a second Start.
            bool isSuccess = false;
            try
            {
                string commandLine = createPjlString(EmpRIPParam);

                using (var msFixedDocSeqPT = createPackage(FixedDocSeqPTStream,
                    FixedDocPTStream, FixedPageStream, FixedPageParts, PartReader))
                using (GetPageFromXps rasterizer = new GetPageFromXps(msFixedDocSeqPT, commandLine))
                {
                    var pageSize = rasterizer.xpsPageSize;
                    rasterResult = new RasterizeResultData(XpsRipResults.XPSRIP_SUCCESS, pageSize, null);
                    Receiver.Start(rasterResult);
                    isSuccess = true;
                    // Loops until GetBandImage returns null, which happens once its line counter
                    // reaches zero or below.
                    while (true)
                    {
                        var msBands = rasterizer.GetBandImage(EmpRIPParam.BandLines);
                        if (msBands == null)
                            break;

                        // RasterizeImageData decodes the band to read its size, so a band that
                        // cannot be decoded ends the loop through the catch.
                        IXpsRasterizeImage image = new RasterizeImageData(msBands);
                        Receiver.Band(image);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                rasterResult = new RasterizeResultData(XpsRipResults.XPSRIP_ERROR, Size.Empty, null);
                // After a successful Start, an error mid-stream only stops the bands; the receiver
                // gets Finish but never sees the error result.
                if (!isSuccess)
                    Receiver.Start(rasterResult);
            }
            finally
            {
                // Running Finish in finally makes it follow both a completed band loop and any
                // caught failure.
                Receiver.Finish();
            }
        }

        /// <summary>
        /// Throws for null page inputs and for out-of-range resolutions; both callers catch this
        /// and report XPSRIP_INPUTERR. The two print-ticket streams are not checked because
        /// createPackage skips them when they are null.
        /// </summary>
        void argumentCheckRip(
            Stream FixedPageStream,
            IXpsPartIterator FixedPageParts, 
            IXpsPartReader PartReader,
            IEmpRIPParam EmpRIPParam)
        {
            // 入力チェック.
            if (FixedPageStream == null)
            {
                throw new ArgumentNullException("FixedPageStream");
            }
            if (FixedPageParts == null)
            {
                throw new ArgumentNullException("FixedPageParts");
            }
            if (PartReader == null)
            {
                throw new ArgumentNullException("PartReader");
            }

            // A Resolution of 0 means unset, and both this check and its PJL line are skipped;
            // otherwise only 300, 600 or 1200 pass.
            if (EmpRIPParam.Resolution != 0)
            {
                switch (EmpRIPParam.Resolution)
                {
                    case 300:
                    case 600:
                    case 1200:
                    {
                        // 正常な値.
                        break;
                    }
                    default:
                    {
                        // 異常な値.
                        throw new ArgumentOutOfRangeException("EmpRIPParam.Resolution");
                    }
                }
            }
            // OutputRes is always required and must be between 24 and 1200 inclusive.
            if ((EmpRIPParam.OutputRes < 24) || (EmpRIPParam.OutputRes > 1200))
            {
                throw new ArgumentOutOfRangeException("EmpRIPParam.OutputRes");
            }
            // An out-of-range ForceRes is not an error. It is written back as 0 through the
            // interface, which drops it from the PJL; both 12 and 2400 become 0.
            if (EmpRIPParam.ForceRes != 0)
            {
                if ((EmpRIPParam.ForceRes < 24) || (EmpRIPParam.ForceRes > 1200))
                {
                    EmpRIPParam.ForceRes = 0;
                }
            }
        }

        static string createPjlString(
            IEmpRIPParam EmpRIPParam)
        {
            String commandLine;

            // The numbered placeholders refer to the format arguments below in the order they are
            // passed: {0} the image format, {1} the color model, {2} to {5} the numbers.
            commandLine = "@PJL ENTER LANGUAGE = EMPERORIMAGE\r\n";
            // Optional lines appear only for nonzero values, matching the rule that 0 means unset.
            // Example: Resolution 600, OutputRes 300, ForceRes 0 and BandLines 0 give the lines
            // Resolution=600, OutputRes = 300, and ColorModel followed by the upper-cased enum
            // name.
            commandLine += (EmpRIPParam.Resolution != 0) ? "Resolution={2}\r\n" : "";
            commandLine += "OutputRes = {3}\r\n";
            commandLine += (EmpRIPParam.ForceRes != 0) ? "ForceRes = {4}\r\n" : "";
            commandLine += "ColorModel = {1}\r\n";
            if (EmpRIPParam.BandLines != 0)
            {
                commandLine += "BandLines = {5}\r\n";
            }

            // Enum.GetName turns the format and colour-model values into member names, which are
            // then upper-cased; an undefined value gives null, and ToUpper then throws.
            string formattedCL = String.Format(commandLine,
                System.Enum.GetName(typeof(ImgFormat), EmpRIPParam.OutImageFormat._ImagFormat).ToUpper(),
                System.Enum.GetName(typeof(ColorModel), EmpRIPParam.OutImageFormat._ColorModel).ToUpper(),
                EmpRIPParam.Resolution,
                EmpRIPParam.OutputRes,
                EmpRIPParam.ForceRes,
                EmpRIPParam.BandLines);
            Console.WriteLine("PJL: " + formattedCL);
            Console.WriteLine("----- END PJL:");
            return formattedCL;
        }

        /// <summary>
        /// Builds an in-memory XPS package with one document and one page. The parts are added in
        /// this order: the sequence, an optional job print ticket, the document, an optional
        /// document print ticket, the page markup, and then every part from FixedPageParts linked
        /// to the page. The stream is rewound so that GetPageFromXps reads it from the start.
        /// </summary>
        static MemoryStream createPackage(
            Stream FixedDocSeqPTStream,
            Stream FixedDocPTStream,
            Stream FixedPageStream,
            IXpsPartIterator FixedPageParts,
            IXpsPartReader PartReader)
        {
            Stream msPackage = new MemoryStream();
            // Disposing a Package opened over a caller's stream flushes it without closing the
            // stream, and the Seek after this block depends on that.
            using (Package package = Package.Open(msPackage, FileMode.Create))
            {

                // Open a document as a package
                try
                {
                    XpsDocument xdocWrite = new XpsDocument(package);

                    IXpsFixedDocumentSequenceWriter docSeqWriter = xdocWrite.AddFixedDocumentSequence();

                    // Add a PrintTicket part to the package
                    if (FixedDocSeqPTStream != null)
                    {
                        // The job print ticket becomes a new part at /Metadata/Job_PT.xml, linked
                        // from the sequence part by a print-ticket relationship.
                        var part1 = package.GetPart(docSeqWriter.Uri);
                        var part1PTUri = PackUriHelper.CreatePartUri(
                            new System.Uri("/Metadata/Job_PT.xml", System.UriKind.Relative)
                        );
                        var part1PT = package.CreatePart(part1PTUri, ContentTypes.PrintTicket);
                        copyPart(FixedDocSeqPTStream, part1PT);
                        part1.CreateRelationship(part1PTUri, TargetMode.Internal, RelationshipTypes.PrintTicket);
                    }

                    // Add a FixedDocument to the document
                    IXpsFixedDocumentWriter docWriter = docSeqWriter.AddFixedDocument();

                    // Add a PrintTicket part to the package
                    if (FixedDocPTStream != null)
                    {
                        var part2 = package.GetPart(docWriter.Uri);
                        var part2PTUri = PackUriHelper.CreatePartUri(
                            new System.Uri("/Metadata/Document_PT.xml", System.UriKind.Relative)
                        );
                        var part2PT = package.CreatePart(part2PTUri, ContentTypes.PrintTicket);
                        copyPart(FixedDocPTStream, part2PT);
                        part2.CreateRelationship(part2PTUri, TargetMode.Internal, RelationshipTypes.PrintTicket);
                    }

                    // Copy a FixedPage
                    IXpsFixedPageWriter fixedPageWriter = docWriter.AddFixedPage();
                    var partPage = package.GetPart(fixedPageWriter.Uri);

                    // The page markup is copied into the part that the page writer created, so the
                    // page's content comes from FixedPageStream.
                    copyPart(FixedPageStream, partPage);

                    // Resetting first makes the walk start at the first entry even if the iterator
                    // was used before.
                    FixedPageParts.Reset();
                    while (!FixedPageParts.IsDone())
                    {
                        string path, contentType;
                        FixedPageParts.Current(out path, out contentType);
                        using (Stream partStream = PartReader.GetStream(path))
                        {
                            // Each entry's path becomes its part name in the new package, so paths
                            // must be valid part URIs; a path repeated or already used makes
                            // CreatePart throw.
                            Uri uri = PackUriHelper.CreatePartUri(new System.Uri(path, System.UriKind.Relative));
                            var part = package.CreatePart(uri, contentType);

                            copyPart(partStream, part);

                            // Print-ticket entries get a print-ticket relationship from the page;
                            // every other entry is linked as a required resource.
                            if (contentType == ContentTypes.PrintTicket)
                                partPage.CreateRelationship(uri, TargetMode.Internal, 
                                    RelationshipTypes.PrintTicket);
                            else
                                partPage.CreateRelationship(uri, TargetMode.Internal,
                                    RelationshipTypes.Resource);
                        }
                        FixedPageParts.Next();
                    }

                    // Commit the parts and finish
                    fixedPageWriter.Commit();
                    // Commits go from the innermost writer outward (page, then document, then
                    // sequence), and the document is closed before the Package block disposes the
                    // package.
                    docWriter.Commit();
                    docSeqWriter.Commit();
                    xdocWrite.Close();
                }
                catch (Exception e)
                {
                    throw e;
                }
            }

            // Rewinds the buffer so the reader starts at the package's first byte.
            msPackage.Seek(0, SeekOrigin.Begin);

            return (MemoryStream)msPackage;
        }

        /// <summary>
        /// Copies source into destination in 64 KB chunks, starting at position 0 of both streams,
        /// so source must be seekable.
        /// </summary>
        static void copyPart(
            Stream source, PackagePart destination)
        {
            var buffer = new byte[64 * 1024]; // 64k buffer

            int len;

            var outputStream = destination.GetStream();
            source.Seek(0, SeekOrigin.Begin);
            outputStream.Seek(0, SeekOrigin.Begin);
            // Only the first chunk is read before the loop, so its leading bytes can be changed
            // before anything is written.
            len = source.Read(buffer, 0, buffer.Length);
            if (len > 0 && destination.ContentType == 
                ContentTypes.Obfuscated)
            {
                // The key text is the part name after its last slash and before its last dot; it
                // must parse as a GUID, or the Guid constructor throws.
                string filename = destination.Uri.ToString();
                filename = filename.Substring(filename.LastIndexOf('/') + 1);
                filename = filename.Substring(0, filename.LastIndexOf('.'));
                Guid guid = new Guid(filename);
                byte[] guidBytes = guid.ToByteArray();

                // The first 32 bytes are XORed with bytes of Guid.ToByteArray in a fixed order,
                // and the same 16-byte order is used for bytes 0-15 and 16-31; applying the XOR
                // again restores the original bytes.
                buffer[0] ^= guidBytes[15];
                buffer[1] ^= guidBytes[14];
                buffer[2] ^= guidBytes[13];
                buffer[3] ^= guidBytes[12];
                buffer[4] ^= guidBytes[11];
                buffer[5] ^= guidBytes[10];
                buffer[6] ^= guidBytes[9];
                buffer[7] ^= guidBytes[8];
                buffer[8] ^= guidBytes[6];
                buffer[9] ^= guidBytes[7];
                buffer[10] ^= guidBytes[4];
                buffer[11] ^= guidBytes[5];
                buffer[12] ^= guidBytes[0];
                buffer[13] ^= guidBytes[1];
                buffer[14] ^= guidBytes[2];
                buffer[15] ^= guidBytes[3];
                buffer[16] ^= guidBytes[15];
                buffer[17] ^= guidBytes[14];
                buffer[18] ^= guidBytes[13];
                buffer[19] ^= guidBytes[12];
                buffer[20] ^= guidBytes[11];
                buffer[21] ^= guidBytes[10];
                buffer[22] ^= guidBytes[9];
                buffer[23] ^= guidBytes[8];
                buffer[24] ^= guidBytes[6];
                buffer[25] ^= guidBytes[7];
                buffer[26] ^= guidBytes[4];
                buffer[27] ^= guidBytes[5];
                buffer[28] ^= guidBytes[0];
                buffer[29] ^= guidBytes[1];
                buffer[30] ^= guidBytes[2];
                buffer[31] ^= guidBytes[3];
            }
            // Writes the first chunk, changed or not, then copies the rest unchanged until Read
            // returns 0.
            while (len > 0)
            {
                outputStream.Write(buffer, 0, len);
                len = source.Read(buffer, 0, buffer.Length);
            }
        }
    }
}
