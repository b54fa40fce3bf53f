using System.Linq;
using System.Xml;

using PrintTicketLib;
using PrintTicketLib.TalbeDex;
using EMediaTypeOption = PrintTicketLib.TalbeDex.Schema.KMMediaTypeSchema.EMediaTypeOption;
using EInputTrayOption = PrintTicketLib.TalbeDex.Schema.KMInputTraySchema.EInputTrayOption;
using ENIn1OrderTypeOption = PrintTicketLib.TalbeDex.Schema.NIn1DataSchema.ENIn1OrderTypeOption;
using EOutputTrayOption = PrintTicketLib.TalbeDex.Schema.KMOutputTraySchema.EOutputTrayOption;
using EBindingPositionOption = PrintTicketLib.TalbeDex.Schema.BriroRoSchema.EBindingPositionOption;
using BriroRoSchema = PrintTicketLib.TalbeDex.Schema.BriroRoSchema;

namespace PageEditorLib
{
    /// <summary>
    /// PageEditor-specific printing settings for examining the type
    /// of pages.
    /// </summary>
    public class PageEditorPageClassifierPrintSettings
    {

        /// <summary>
        /// A page is forced to use front side of the sheet
        /// </summary>
        private bool forceFrontSide;

        /// <summary>
        /// number of pages in a sheet side
        /// </summary>
        private uint pagesInSheetSide;

        /// <summary>
        /// Gets the flag that indicates whether this page is forced to be in the front side.
        /// </summary>
        public bool IsForceFrontSide
        {
            get
            {
                return this.forceFrontSide;
            }
        }

        /// <summary>
        /// Gets the number of pages in a sheet of the document.
        /// </summary>
        public uint PagesInSheetSide
        {
            get
            {
                return this.pagesInSheetSide;
            }
        }
        private ENIn1OrderTypeOption nin1OrderType;
        public ENIn1OrderTypeOption Nin1OrderType
        {
            get { return nin1OrderType; }
        }

        #region added physical settings for preview paginator logic
        /// <summary>
        /// The output paper size
        /// </summary>
        private SybeTecProp outputPaperSize;

        private EMediaTypeOption mediaType;
        private EInputTrayOption inputTray;
        private EOutputTrayOption outputTray;
        public SybeTecProp OutputPaperSize { get { return outputPaperSize; } }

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
        /// <summary>
        /// This binding position is clockwise representation, needed for paginator.
        /// </summary>
        private EBindingPositionOption bindingPosition;

        /// <summary>
        /// This binding position is according to UI representation, needed to position stables content.
        /// </summary>
        private EBindingPositionOption uiBindingPosition;
        public EBindingPositionOption BindingPosition
        {
            get
            {
                return this.bindingPosition;
            }
        }

        public EBindingPositionOption UIBindingPosition
        {
            get { return uiBindingPosition; }
        }

        /// <summary>
        /// indicates if duplex
        /// </summary>
        private bool isDuplex;
        /// <summary>
        /// indicates if booklet
        /// </summary>
        private bool isBooklet;

        /// <summary>
        /// Returns if this is a duplex document
        /// </summary>
        public bool IsDuplex
        {
            get { return isDuplex; }
        }

        /// <summary>
        /// Returns if this is a booklet document
        /// </summary>
        public bool IsBooklet
        {
            get { return isBooklet; }
        }
        #endregion

        #region constructor
        /// <summary>
        /// initialize page editor specific page print settings
        /// </summary>
        /// <param name="printsettings">PrintSchema object</param>
        public PageEditorPageClassifierPrintSettings(System.Xml.XmlDocument printsettings)
        {
            NIn1Data nIn1Info = new NIn1Data();
            nIn1Info.RetrieveFrom(printsettings);
            pagesInSheetSide = nIn1Info.GetNIn1PageCount();
            nin1OrderType = nIn1Info.GetNormalizedOrderType();
            // A count below 1 is treated as 1 so that later division or paging by this value
            // always sees at least one page.
            if (pagesInSheetSide < 1)
            {
                //handle known bad setting from some applications when
                //page size is 1 during print.
                pagesInSheetSide = 1;
            }
            KMPageDuplexData pageDuplex = new KMPageDuplexData();
            pageDuplex.RetrieveFrom(printsettings);
            // Booklet implies duplex, so isDuplex is set for either.
            if (pageDuplex.IsBooklet() || pageDuplex.IsDuplex())
            {
                this.isDuplex = true;
            }
            else
            {
                this.isDuplex = false;
            }
            if (pageDuplex.IsBooklet())
            {
                this.isBooklet = true;
            }
            // The same reader is used twice, once per feature name: the clockwise binding for the
            // paginator and the UI binding for placing staples.
            DocumentBindingPositionData docBindPosData = new DocumentBindingPositionData(BriroRoSchema.BINDING_POSITION_FEATURE);
            docBindPosData.RetrieveFrom(printsettings);
            this.bindingPosition = docBindPosData.bindingPosition;
            DocumentBindingPositionData docUIBindPosData = new DocumentBindingPositionData(BriroRoSchema.UI_BINDING_POSITION_FEATURE);
            docUIBindPosData.RetrieveFrom(printsettings);
            this.uiBindingPosition = docUIBindPosData.bindingPosition;
            PrintTicketLib.ElteVikSchema.PageForceFrontSideData forceFrontSideData = new PrintTicketLib.ElteVikSchema.PageForceFrontSideData();
            forceFrontSideData.RetrieveFrom(printsettings);
            this.forceFrontSide = forceFrontSideData.IsForceFrontSide();

            KMMediaTypeData mediaTypeOption = new KMMediaTypeData();
            mediaTypeOption.RetrieveFrom(printsettings);
            mediaType = mediaTypeOption.mediatype;

            KMInputTrayData inputTrayOption = new KMInputTrayData();
            // This reader uses Get, where the others use RetrieveFrom.
            inputTrayOption.Get(printsettings);
            inputTray = inputTrayOption.inputtray;

            KMOutputTrayData outputTrayOption = new KMOutputTrayData();
            outputTrayOption.RetrieveFrom(printsettings);
            outputTray = outputTrayOption.outputtray;

            SybeTecData outputPaperSizeData = new SybeTecData();
            outputPaperSizeData.RetrieveFrom(printsettings);
            this.outputPaperSize = outputPaperSizeData.outputPage;
        }
        #endregion
    }
}
