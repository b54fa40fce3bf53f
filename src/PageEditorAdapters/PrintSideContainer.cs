/*
 * Collects paginated print sides. Each side passed to AddNewSide is stored in Sides and announced
 * through NewPrintSideEvent, and setting Completed to true fires PrintSideCollectionCompleteEvent.
 * Settings reads the print ticket XML of the badged document given to the constructor.
 */
using System.Collections.ObjectModel;
using System.Xml;
using PageEditorLib;
using PrintPreviewPaginatorLib;

namespace PageEditorAdapters
{
    /// <summary>
    /// Collects print sides, notifies when the collection is complete and provides the document's print settings.
    /// </summary>
    internal class PrintSideContainer : IPrintSideCollection, ISettingContainer
    {
        /// <summary>
        /// Holds sides in the order they were added. Sides returns this same collection, so callers
        /// can change it without raising any event.
        /// </summary>
        private Collection<IPrintSide> mSides;
        private PageEditorBadgedDocument mBadgedDocument;
        private bool mCompleted;

        public PrintSideContainer(PageEditorBadgedDocument badgedDocument)
        {
            mSides = new Collection<IPrintSide>();
            mBadgedDocument = badgedDocument;
        }

        /// <summary>
        /// The side is stored before the event is raised, so handlers already find it at the end of
        /// Sides. With no subscribers the side is only stored.
        /// </summary>
        public void AddNewSide(IPrintSide newSide)
        {
            mSides.Add(newSide);
            if (NewPrintSideEvent != null)
            {
                NewPrintSideEventArgs args = new NewPrintSideEventArgs();
                args.NewSheetSide = newSide;
                NewPrintSideEvent(args);
            }
        }

        public Collection<IPrintSide> Sides
        {
            get { return mSides; }
        }

        public bool Completed
        {
            get
            {
                return mCompleted;
            }
            set
            {
                mCompleted = value;
                // The event fires on every assignment of true, repeats included, and never on
                // false. Assigning false only resets the stored flag.
                if (mCompleted && PrintSideCollectionCompleteEvent != null)
                {
                    PrintSideCollectionCompleteEvent();
                }
            }
        }

        public event NewPrintSideEventDelegate NewPrintSideEvent;

        public event PrintSideCollectionCompleteEventDelegate PrintSideCollectionCompleteEvent;

        /// <summary>
        /// Calls GetPrintTicket on the badged document on each read; no copy is kept here.
        /// </summary>
        public XmlDocument Settings
        {
            get { return mBadgedDocument.GetPrintTicket().PrintTicket; }
        }
    }
}
