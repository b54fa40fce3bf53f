using System;
using System.ComponentModel;
using System.Windows;
using System.Xml;

using PageEditorLib;
using PageEditorLib.PageEditorWarnings;

using PageEditorSharedDataLib;

using PageEditorViewModelViewLib;
using PageEditorViewModelViewLib.LogicalDocumentViewViewModel;
using WELTAREL.Rasterizer;
using WELTAREL.XpsDocument;

using Localization;

namespace PageEditorLib
{
    /// <summary>
    /// Represents a page within a document. It can be the first, second, third, fourth page, etc.
    /// 
    /// When a page has been marked as deleted, this class will not output the contents of the page.
    /// The intended purpose of this class is to read, modify, and erase properties of a page.
    /// The view model of this class will decide whether to output the page to a file.
    /// </summary>
    public class PageEditorPage : INotifyPropertyChanged
    {
        // fields:
        private IPageEditorXpsPackageBridge packageBridge; // bridge to the XPS package file containing the XPS reader.
        private IPageLevelSettingsContainer pageLevelSettingsContainer; // reference to page level settings container.
        private Uri uri;                    // identifies this page in the package file
        private GetXpsPackageReaderDelegate getReader;     // allows retrieval of an XPS package reader interface at the proper XPS location. 

        /// <summary>
        /// Size and orientation are read lazily from the merged page print ticket and then cached;
        /// reading either one fills in both.
        /// </summary>
        private Nullable<Size> pageSize = null; // stores the page size of this page. null if not memoized.
        private Nullable<bool> orient = null;   // stores whether this page is in portrait mode or landscape mode. null if not memoized.

        // events:
        private PropertyChangedEventHandler m_PropertyChanged;

        // constructor:
        // retrieves the page from the xps package as determined by the address.
        // along with the page is retrieved the print ticket that corresponds to this property.
        // properties related to the pagesize and orientation of the page are extracted from the print ticket
        // if they are not already present.
        public PageEditorPage(IPageEditorXpsPackageBridge xpsPackage, Uri pageUri, IPageLevelSettingsContainer pageLevelSettingsContainer, GetXpsPackageReaderDelegate getReader)
        {
            if ((xpsPackage != null)
                && (pageUri != null)
                && (pageLevelSettingsContainer != null)
                && (getReader != null))
            {
                packageBridge = xpsPackage;
                uri = pageUri;

                this.pageLevelSettingsContainer = pageLevelSettingsContainer;
                this.getReader = getReader;
            }
            else
            {
                // A null in any of the four arguments throws the same generic exception.
                throw new Exception(StringResources.mdl_404_4);
            }
        }

        private bool GetIsLandscapeFromPrintTicket(XmlDocument pt)
        {
            // derive landscape or portrait.
            PrintTicketLib.Device.PrintSettingsData.PageOrientationData pd = new PrintTicketLib.Device.PrintSettingsData.PageOrientationData();
            pd.RetrieveFrom(pt);

            // Any orientation other than Landscape, including reverse landscape, counts as not
            // landscape here.
            if (pd.Orientation == PrintTicketLib.Device.PrintTicketSchema.PageOrientationDataSchema.EOrientationOption.Landscape)
            {
                return true;
            }

            return false;
        }

        private Size GetPageSizeFromPrintTicket(XmlDocument pt)
        {
            // derive page ize.
            PrintTicketLib.Device.PrintSettingsData.PageMediaSizeData mds = new PrintTicketLib.Device.PrintSettingsData.PageMediaSizeData();
            mds.RetrieveFrom(pt);

            PrintTicketLib.TalbeDex.KMPrintQualityResolutionData qr = new PrintTicketLib.TalbeDex.KMPrintQualityResolutionData();
            qr.RetrieveFrom(pt);

            // The media size comes in 1/1000 mm units and is converted to XPS units of 1/96 inch;
            // for example, 210000 comes to about 793.7.
            double width = qr.ToXPSFromMm1000(mds.PageMediaSizeWidth);
            double height = qr.ToXPSFromMm1000(mds.PageMediaSizeHeight);

            return new Size(width, height);
        }

        private XmlDocument ReadPrintTicket()
        {
            IXpsPackageReader xpsPackageReader = getReader();
            XmlDocument gntDoc = null;
            XmlDocument pageDoc = null;
            try
            {
                // Settings flow downward: the sequence ticket is merged with the document ticket
                // first, and the page ticket is applied on top of that result.
                gntDoc = PrintTicketLib.PTHandler.MergeAndValidatePrintTicket(xpsPackageReader.GetFixedDocumentSequencePrintTicket(),
                                                                                xpsPackageReader.GetFixedDocumentPrintTicket(xpsPackageReader.GetFixedDocumentUriOfFixedPage(uri)),
                                                                                PrintTicketLib.EPrintTicketScope.DocumentScope);
                pageDoc = PrintTicketLib.PTHandler.MergeAndValidatePrintTicket(gntDoc,
                                                                                xpsPackageReader.GetFixedPagePrintTicket(uri),
                                                                                PrintTicketLib.EPrintTicketScope.PageScope);
            }
            finally
            {
                // The reader is closed even when a merge fails, and the exception then reaches the
                // caller.
                xpsPackageReader.CloseReader();
            }

            return pageDoc;
        }
        
        // returns the width and height of the page excluding the margins measured in 1/96 fractional points.
        public Nullable<Size> PageSize
        {
            get
            {
                if (pageSize == null)
                {
                    GetPrintTicket();
                }

                return pageSize;
            }
            set
            {
                pageSize = value;
                OnPropertyChanged(StringResources.mdl_404_2);
            }
        }

        // returns the print ticket as an XML document.

        public XmlDocument GetPrintTicket()
        {
            // Every call reads and merges the tickets again; only size and orientation are cached.
            XmlDocument printTicket = ReadPrintTicket();

            if (pageSize == null)
            {
                // This assigns through the property setter, so a change notification is raised the
                // first time the value is read.
                PageSize = GetPageSizeFromPrintTicket(printTicket);
            }

            if (orient == null)
            {
                IsLandscape = GetIsLandscapeFromPrintTicket(printTicket);
            }

            return printTicket;
        }

        // allows setting the print ticket for this page.
        public void SetPrintTicket(XmlDocument pt)
        {
            // A ticket written here does not clear the cached size or orientation.
            packageBridge.SetPagePrintTicket(uri, pt);
        }

        // returns the uri of this page in the package file
        public Uri Uri
        {
            get { return uri; }
        }

        // returns or sets whether this page is marked as deleted.
        public bool Deleted
        {
            get
            {
                // A new reader is opened on every read; if IsFixedPageDeleted throws, the reader
                // is not closed.
                IXpsPackageReader packageReader = getReader();
                bool retVal = packageReader.IsFixedPageDeleted(uri);
                packageReader.CloseReader();
                return retVal;
            }
            set
            {
                if (value == true)
                {
                    packageBridge.DeletePage(uri);
                }
                else if (value == false)
                {
                    packageBridge.UndeletePage(uri);
                }
            }
        }

        public GetXpsPackageReaderDelegate GetXpsReaderDelegate 
        { 
            get { return getReader; } 
        }

        // returns whether or not the page has orientation landscape.
        public Nullable<bool> IsLandscape
        {
            get
            {
                if (orient == null)
                {
                    GetPrintTicket();
                }

                return orient;
            }
            set
            {
                orient = value;
                OnPropertyChanged(StringResources.mdl_404_3);
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChanged, value); }
            remove { m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChanged, value); }
        }

        #endregion

        private void OnPropertyChanged(string propertyName)
        {
            if (m_PropertyChanged != null)
            {
                m_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
