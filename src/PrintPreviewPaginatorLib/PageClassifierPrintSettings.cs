/*
 * Reads a print-settings XML document once, in the constructor, into the values a page classifier
 * needs: pages per sheet side and their order, duplex, both binding edges, force-front-side, media
 * type, input and output trays, and output paper size. Each value comes from its own helper
 * object. The helper is created, filled from the same document and then read. Most helpers are
 * filled with RetrieveFrom; the input-tray helper uses Get. After construction the object is
 * read-only, since every property only returns a field set there.
 */
#region

using PrintTicketLib.TalbeDex;
using PrintTicketLib.ElteVikSchema;
using ENIn1OrderTypeOption = PrintTicketLib.TalbeDex.Schema.NIn1DataSchema.ENIn1OrderTypeOption;
using EMediaTypeOption = PrintTicketLib.TalbeDex.Schema.KMMediaTypeSchema.EMediaTypeOption;
using EInputTrayOption = PrintTicketLib.TalbeDex.Schema.KMInputTraySchema.EInputTrayOption;
using EOutputTrayOption = PrintTicketLib.TalbeDex.Schema.KMOutputTraySchema.EOutputTrayOption;
using EBindingPositionOption = PrintTicketLib.TalbeDex.Schema.BriroRoSchema.EBindingPositionOption;
using BriroRoSchema = PrintTicketLib.TalbeDex.Schema.BriroRoSchema;

#endregion

namespace PrintPreviewPaginatorLib
{
    public class PageClassifierPrintSettings
    {
        #region Fields(public)

        public bool IsForceFrontSide
        {
            get { return isForceFrontSide; }
        }

        /// <summary>
        /// Number of pages placed on one side of a sheet by N-in-1. The constructor raises any
        /// count below 1 to 1, so a count of 0 becomes 1.
        /// </summary>
        public uint PagesInSheetSide
        {
            get { return pagesInSheetSide; }
        }

        public ENIn1OrderTypeOption Nin1OrderType
        {
            get { return nin1OrderType; }
        }

        public SybeTecProp OutputPaperSize
        {
            get { return outputPaperSize; }
        }

        public EMediaTypeOption MediaType
        {
            get { return mediaType; }
        }

        public EInputTrayOption InputTray
        {
            get { return inputTray; }
        }

        public EOutputTrayOption OutputTray
        {
            get { return outputTray; }
        }

        public EBindingPositionOption BindingPosition
        {
            get { return bindingPosition; }
        }

        /// <summary>
        /// Read through the UI binding-position feature, while BindingPosition is read through the
        /// binding-position feature. The two are filled independently and are not compared here.
        /// </summary>
        public EBindingPositionOption UIBindingPosition
        {
            get { return uiBindingPosition; }
        }

        /// <summary>
        /// True when the duplex data reports either booklet or duplex, so booklet output counts as
        /// two-sided here.
        /// </summary>
        public bool IsDuplex
        {
            get { return isDuplex; }
        }

        #endregion

        #region Fields(private)

        private bool isForceFrontSide;
        private uint pagesInSheetSide;
        private ENIn1OrderTypeOption nin1OrderType;
        private SybeTecProp outputPaperSize;
        private EMediaTypeOption mediaType;
        private EInputTrayOption inputTray;
        private EOutputTrayOption outputTray;
        private EBindingPositionOption bindingPosition;
        private EBindingPositionOption uiBindingPosition;
        private bool isDuplex;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PageClassifierPrintSettings"/> class.
        /// </summary>
        /// <param name="printsettings">print settings to read the values from.</param>
        public PageClassifierPrintSettings(System.Xml.XmlDocument printsettings)
        {
            NIn1Data nin1 = new NIn1Data();
            nin1.RetrieveFrom(printsettings);

            // The count is clamped after it is read. The order type is read independently and is
            // not adjusted when the count is clamped.
            pagesInSheetSide = nin1.GetNIn1PageCount();
            nin1OrderType = nin1.GetNormalizedOrderType();
            if (pagesInSheetSide < 1)
            {
                pagesInSheetSide = 1;
            }

            KMPageDuplexData duplexData = new KMPageDuplexData();
            duplexData.RetrieveFrom(printsettings);
            if (duplexData.IsBooklet() || duplexData.IsDuplex())
            {
                isDuplex = true;
            }
            else
            {
                isDuplex = false;
            }
            

            // Both binding edges use the same helper type. The feature it reads is chosen by the
            // schema constant passed to its constructor.
            DocumentBindingPositionData pageBindingEdge = new DocumentBindingPositionData(BriroRoSchema.BINDING_POSITION_FEATURE);
            pageBindingEdge.RetrieveFrom(printsettings);
            bindingPosition = pageBindingEdge.bindingPosition;

            DocumentBindingPositionData pageUIBindingEdge = new DocumentBindingPositionData(BriroRoSchema.UI_BINDING_POSITION_FEATURE);
            pageUIBindingEdge.RetrieveFrom(printsettings);
            uiBindingPosition = pageUIBindingEdge.bindingPosition;

            // PageForceFrontSide data
            PageForceFrontSideData pffsd = new PageForceFrontSideData();
            pffsd.RetrieveFrom(printsettings);
            isForceFrontSide = pffsd.IsForceFrontSide();

            // MediaType data
            KMMediaTypeData mediaTypeData = new KMMediaTypeData();
            mediaTypeData.RetrieveFrom(printsettings);
            mediaType = mediaTypeData.mediatype;

            // InputTray data
            KMInputTrayData inputTrayData = new KMInputTrayData();
            // This helper is filled through Get rather than RetrieveFrom. Its result is still
            // taken from a public field, like the others.
            inputTrayData.Get(printsettings);
            inputTray = inputTrayData.inputtray;

            // OutputTray data
            KMOutputTrayData outputTrayData = new KMOutputTrayData();
            outputTrayData.RetrieveFrom(printsettings);
            outputTray = outputTrayData.outputtray;

            // PaperSize
            SybeTecData paperSize = new SybeTecData();
            paperSize.RetrieveFrom(printsettings);
            // The output paper size is the helper's outputPage value, kept as a SybeTecProp.
            outputPaperSize = paperSize.outputPage;
        }

        #endregion
    }
}
