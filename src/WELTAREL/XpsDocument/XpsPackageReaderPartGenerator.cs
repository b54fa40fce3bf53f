/*
 * Turns the contents of an IXpsPackageReader into parts built by an IXpsPartFactory, one part per
 * GetNextXpsPart call, while the package may still be growing. A state machine walks the document,
 * the sequence, each fixed document and each of its pages. When the next item is not yet in the
 * reader, loops wait on an event that the reader's change notices set, rechecking at least every
 * 500 ms. GetXpsPartBegin must come first, since it supplies the factory that builds every part; a
 * null part with a null type marks the end. Cancel, also triggered by any change notice other than
 * new content, makes the next step report the end.
 */
using System;
using System.Threading;
using System.Xml;
using System.IO;
using System.IO.Packaging;
using System.Windows.Xps.Serialization;
using System.Xml.Xsl;
using XpsInternal;

namespace WELTAREL.XpsDocument
{
    // pipelineからxps partsをutilizeするクラスの実装方法
    
    public class XpsPackageReaderPartGenerator : IXpsPartGenerator
    {
        #region private variables


       

        
        /// <summary>
        /// Steps in the order nextState moves through them; FixedDocument and FixedPage repeat for
        /// each document and page, and nextState never leaves Finished.
        /// </summary>
        private enum GenerationState
        {
            Begin = 0,
            XpsDocument,
            FixedDocumentSequence,
            FixedDocument,
            FixedPage,
            Finished
        }
        


        private   IXpsPackageReader _packagereader  ;
        private IXpsPartFactory _xpspartfactory;

        
        /// <summary>
        /// Index into GetFixedDocumentUriList of the document being produced.
        /// </summary>
        private int _fixdocumentindex; 
        /// <summary>
        /// Index into the current document's GetFixedPageUriList; reset to 0 whenever a document
        /// starts.
        /// </summary>
        private int _fixedpageindex = 0;
        private GenerationState _state;
        
        /// <summary>
        /// Set by Cancel; every wait loop checks it so that a cancelled run stops waiting and
        /// reports the end.
        /// </summary>
        private bool _isfinish;
        /// <summary>
        /// Held by nextState for its whole step, including its waits, and taken briefly by Cancel.
        /// </summary>
        private object _objlock = new object();
        /// <summary>
        /// Set by the change handler so that a waiting loop rechecks at once instead of after its
        /// 500 ms timeout; being auto-reset, each Set releases one wait.
        /// </summary>
        private AutoResetEvent _notifyevent = new AutoResetEvent(false);
        #endregion
        public XpsPackageReaderPartGenerator(IXpsPackageReader xpspackagereader)
        {
            _packagereader = xpspackagereader;
            _xpspartfactory = null;
            
            _fixdocumentindex = 0;
            _fixedpageindex = 0;
            _state = GenerationState.Begin;
            
            _isfinish = false ;

        }

        /// <summary>
        /// Any notice of new content wakes a waiting loop; every other change type cancels the
        /// whole run.
        /// </summary>
        private void XpsPackgeReaderEventHandler(object sender, XpsPackageChangedEventArgs e)
        {
            if (e.ChangeType == EXpsPackageChangeType.NewFileStream ||
                e.ChangeType == EXpsPackageChangeType.NewFixedDocumentSequence ||
                e.ChangeType == EXpsPackageChangeType.NewFixedDocument ||
                e.ChangeType == EXpsPackageChangeType.NewFixedPage
                ) //wait new xpsdata...
            {
                _notifyevent.Set();
            }
            else  //else close...
            {
                Cancel();
            }
        }


        #region IXPSPartGenerator Member

        public System.Xml.XmlDocument GetFixedDocumentSequencePrintTicket()
        {
            return _packagereader.GetFixedDocumentSequencePrintTicket();
        }

        /// <summary>
        /// xps read start
        /// </summary>
        public bool GetXpsPartBegin(IXpsPartFactory xpspartfactory)
        {

            // From here on, new-content notices wake the wait loops early and any other notice
            // cancels generation.
            _packagereader.XpsPackageChangedEvent +=  new XpsPackageChangedEventHandler(
                                                                              XpsPackgeReaderEventHandler ); 
                                                //define xps package changed handler

            _xpspartfactory = xpspartfactory;

            _fixdocumentindex = 0;
            _fixedpageindex = 0;
            _state = GenerationState.Begin; 
            
            return true;
        }

        

        /// <summary>
        /// Advances the state first and then builds the part for the state reached, so the first
        /// call after GetXpsPartBegin yields the IXpsDocument part. Once the state is Finished,
        /// both outputs are null. A getter can also return null with a non-null type when Cancel
        /// arrives while it waits.
        /// </summary>
        public void GetNextXpsPart(out object xpspart , out Type xpsparttype)
        {

            nextState();

            switch (_state)
            {
                case GenerationState.XpsDocument:
                    xpspart = getIXpsDocument();
                    xpsparttype = typeof(IXpsDocument);
                    break;
                case GenerationState.FixedDocumentSequence: 
                    xpspart = getFixedDocumentSequence();
                    xpsparttype = typeof (IFixedDocumentSequence); 
                    break ;
                case GenerationState.FixedDocument:
                    xpspart = getFixedDocument();
                    xpsparttype = typeof(IFixedDocument); 
                    break;
                case GenerationState.FixedPage:
                    xpspart = getFixedPage();
                    xpsparttype = typeof(IFixedPage);
                    break;
                case GenerationState.Finished: 
                default:
                    xpspart = null;
                    xpsparttype = null ;
                    break;
            }
           
        }

        public void GetXpsPartEnd()
        {
            // Removing a newly created delegate works because delegates compare equal when they
            // share their target and method.
            _packagereader.XpsPackageChangedEvent  -= new XpsPackageChangedEventHandler(
                                                                        XpsPackgeReaderEventHandler); //remove handler
            _xpspartfactory = null;

            _fixdocumentindex = 0;
            _fixedpageindex = 0;
            _state = GenerationState.XpsDocument;


        }

        /// <summary>
        /// Moves _state one step under _objlock. Example with the write session over and one
        /// document of two pages: Begin, XpsDocument, FixedDocumentSequence, FixedDocument (index
        /// 0), FixedPage (page 0), FixedPage (page 1). Then page 2 is not below 2, so the document
        /// index becomes 1, which is not below the count of 1, giving Finished.
        /// </summary>
        private void nextState()
        {
            
            lock (_objlock)
            {
                if (_isfinish == true)
                {
                    _state = GenerationState.Finished;
                    return;
                }

                switch (_state)
                {
                    case GenerationState.Begin:
                        _state = GenerationState.XpsDocument;
                        break;
                    case GenerationState.XpsDocument:
                        _state = GenerationState.FixedDocumentSequence;
                        break;
                    // Entering the first document resets the document index; later documents
                    // arrive from the FixedPage case with the index already advanced.
                    case GenerationState.FixedDocumentSequence:
                        _state = GenerationState.FixedDocument;
                        _fixdocumentindex = 0;
                        break;
                    case GenerationState.FixedDocument:
                        _state = GenerationState.FixedPage;
                        _fixedpageindex = 0;
                        break;

                    // Moves to the next page. While the writer is active, it waits for that page
                    // or for a later document to appear. Once the current document has no such
                    // page, it moves on to the next document, or to Finished after the last one.
                    case GenerationState.FixedPage:
                      
                            _fixedpageindex++;

                            // Waiting happens only while a write session exists; after it ends,
                            // the lists are read once and used as they are.
                            while (_packagereader.IsWriteSessionExist == true)
                            {

                                if (_fixedpageindex < _packagereader.GetFixedPageUriList(_packagereader.GetFixedDocumentUriList()[_fixdocumentindex]).Length)
                                {
                                    break;   //コンテンツあり
                                }
                                else  //コンテンツリストは使えるが，コンテンツがない
                                {

                                    // A later document exists, so the code treats this one as
                                    // complete and leaves the loop; the check after the loop then
                                    // advances the document index.
                                    if (_fixdocumentindex + 1 < _packagereader.GetFixedDocumentUriList().Length)
                                    {
                                        _state = GenerationState.FixedDocument;                        //別のドキュメントへ
                                        break;
                                    }
                                    else
                                    {

                                        // This is the last document and its next page is not
                                        // listed yet: wait for a change notice or 500 ms, then
                                        // check again.
                                        _notifyevent.WaitOne(500, false); //コンテンツ再チェック
                                    }

                                }
                                if (_isfinish == true)
                                {
                                    _state = GenerationState.Finished;
                                    return;
                                }
                            } //write seesion

                            // The page index is past the end of the current document's list, so
                            // production moves to the next document, or ends when none is left.
                            // Example: with 3 documents and index 2, the index becomes 3, which
                            // equals the count, so Finished.
                            if (_fixedpageindex >= _packagereader.GetFixedPageUriList(_packagereader.GetFixedDocumentUriList()[_fixdocumentindex]).Length)
                            {
                                _state = GenerationState.FixedDocument; //別のドキュメントへ
                                _fixdocumentindex++;  //次のドキュメントへ
                                if (_fixdocumentindex >= _packagereader.GetFixedDocumentUriList().Length)
                                {
                                    _state = GenerationState.Finished;
                                }
                            }

                        break;
                }
            }
        }

        /// <summary>
        /// Sets the flag first and then takes the lock once, so Cancel returns only after any
        /// nextState step on another thread has left the lock; that step sees the flag at its next
        /// check. The getter loops run outside the lock and notice the flag on their next pass.
        /// </summary>
        public void Cancel()
        {
            _isfinish = true;

            lock (_objlock)
            {
            }
        }

        /// <summary>
        /// The document part carries the package thumbnail, or null when the package has none.
        /// </summary>
        private IXpsDocument getIXpsDocument()
        {
            IPartThumbnail ipartthumbnail = getIPartThumbnail();
            return _xpspartfactory.GetIXpsDocument(ipartthumbnail);
        }
        

        /// <summary>
        /// Waits until the reader knows the sequence URI and returns null if cancelled first; the
        /// sequence's print ticket, if any, is attached.
        /// </summary>
        private IFixedDocumentSequence getFixedDocumentSequence()
        {
            Uri fixeddocumentsequenceUri = _packagereader.GetFixedDocumentSequenceUri();
            while (fixeddocumentsequenceUri == null)
            {
                if (_isfinish == true)
                {
                    return null;
                }
                _notifyevent.WaitOne(500, false); //コンテンツ再チェック

                fixeddocumentsequenceUri = _packagereader.GetFixedDocumentSequenceUri();
            }

            Uri tickeruri = _packagereader.GetPrintTicketUri(fixeddocumentsequenceUri);
            IPartPrintTicket ipartprintTicket = GetPartPrintTicket(tickeruri);
            return _xpspartfactory.GetIFixedDocumentSequence(fixeddocumentsequenceUri.ToString(), ipartprintTicket);
        }

        private IFixedDocument  getFixedDocument()
        {
            // Waits until the document list exists and covers the current index; for index 1, it
            // needs at least 2 entries.
            while (_packagereader.GetFixedDocumentUriList() == null || _packagereader.GetFixedDocumentUriList().Length <= _fixdocumentindex)
            {
                if (_isfinish == true)
                {
                    return null;
                }
                _notifyevent.WaitOne(500, false); //コンテンツ再チェック
            }

            Uri fixeddocumentUri = _packagereader.GetFixedDocumentUriList()[_fixdocumentindex];
            
            Uri tickeruri = _packagereader.GetPrintTicketUri(fixeddocumentUri);
            IPartPrintTicket ipartprintTicket = GetPartPrintTicket(tickeruri);
            return _xpspartfactory.GetIFixedDocument(fixeddocumentUri.ToString(), ipartprintTicket);
        }

        /// <summary>
        /// Builds the current page. It waits for the page to be listed, has the factory create the
        /// page part with a stream and copies the page content into that stream. Then it attaches
        /// each resource the reader lists for the page as a typed part. Returns null if cancelled,
        /// or if the write session ends before the page appears.
        /// </summary>
        private IFixedPage getFixedPage()
        {
            // The current document must already be listed; only its page list is waited for.
            while (_packagereader.GetFixedPageUriList(_packagereader.GetFixedDocumentUriList()[_fixdocumentindex]) == null ||
                _packagereader.GetFixedPageUriList(_packagereader.GetFixedDocumentUriList()[_fixdocumentindex]).Length <= _fixedpageindex)
            {
                if (_isfinish == true || _packagereader.IsWriteSessionExist == false)
                {
                    return null;
                }
                _notifyevent.WaitOne(500, false); //コンテンツ再チェック
            }

            Uri fixedpageUri = _packagereader.GetFixedPageUriList(_packagereader.GetFixedDocumentUriList()[_fixdocumentindex])[_fixedpageindex];
            Uri tickeruri = _packagereader.GetPrintTicketUri(fixedpageUri);
            string contenttype ;
            Stream stream;
            Uri[] resuriarray = _packagereader.GetFixedPageResourceUriList(fixedpageUri);

            IPartPrintTicket ipartprintTicket = GetPartPrintTicket(tickeruri);
            // The factory hands back a stream along with the part; WriteToStream copies the page
            // content from the package into it, and the loop below overwrites the content type it
            // reports.
            IFixedPage ipagefixed =  _xpspartfactory.GetIFixedPage(fixedpageUri.ToString(), EXpsCompressionOptions.Compression_Normal,ipartprintTicket, null, out stream);
            _packagereader.WriteToStream(fixedpageUri, out contenttype, stream);

            // Each resource is sorted by its content type into a font, image, resource dictionary
            // or color profile part; a content type matching none of these throws and aborts the
            // page.
            foreach (Uri resuri  in  resuriarray  )
            {
                contenttype = _packagereader.GetContentType(resuri);
                // Two font content types share one path; GetPartFont picks the font option from
                // which of the two matched.
                if (contenttype == StringTable.DecodedText08() || contenttype == StringTable.DecodedText07())
                {
                    ipagefixed.SetPagePart(GetPartFont(resuri, contenttype));
                }
                else if (contenttype == StringTable.ImageContentText1() || contenttype == StringTable.ImageContentText2() ||
                    contenttype == StringTable.ImageContentText3() || contenttype == StringTable.DecodedText11())
                {
                    ipagefixed.SetPagePart(GetPartThumbnail(resuri, contenttype));
                }
                else if (contenttype == StringTable.DecodedText03())
                {
                    ipagefixed.SetPagePart(GetPartResourceDictionary(resuri));
                }
                else if (contenttype == StringTable.DecodedText02())
                {
                    ipagefixed.SetPagePart(GetPartColorProfile(resuri));
                }
                else
                {
                    throw new System.Exception(StringTable.UnknownContentTypeText());
                }
            }
            return ipagefixed;
        }

        /// <summary>
        /// Returns null when there is no print ticket URI. Otherwise it reuses a part the factory
        /// already holds under that URI, or creates one and copies the ticket's bytes into its
        /// stream, so content is copied only when that lookup misses.
        /// </summary>
        private IPartPrintTicket GetPartPrintTicket(Uri printticketUri)
        {
            if (printticketUri == null)
            {
                return null;
            }
            IPartPrintTicket ipartprintTicket = _xpspartfactory.TryGetCachedPart(printticketUri.ToString()) as IPartPrintTicket ;
            if (ipartprintTicket == null)
            {
                string contenttype  ;
                Stream stream;
                ipartprintTicket = _xpspartfactory.GetIPartPrintTicket(printticketUri.ToString(), EXpsCompressionOptions.Compression_Normal, out stream);
                _packagereader.WriteToStream(printticketUri, out contenttype, stream);
            }
            return ipartprintTicket;
        }

        /// <summary>
        /// Same lookup-or-create pattern as for the print ticket, but the content type is read
        /// first because the factory needs it to create the part.
        /// </summary>
        private IPartThumbnail getIPartThumbnail()
        {
            IPartThumbnail ipartthumbnail =  null;
            Uri thumbanilUri = _packagereader.GetXpsDocumentThumbnailUri();
            if (thumbanilUri != null)
            {
                ipartthumbnail = _xpspartfactory.TryGetCachedPart(thumbanilUri.ToString()) as IPartThumbnail;
                if (ipartthumbnail == null)
                {
                    string type = _packagereader.GetContentType(thumbanilUri);
                    Stream stream;
                    ipartthumbnail = _xpspartfactory.GetIPartThumbnail(thumbanilUri.ToString(), EXpsCompressionOptions.Compression_Normal, type, out stream);
                    _packagereader.WriteToStream(thumbanilUri, out type, stream);
                }
            }
            return ipartthumbnail;
        }

        /// <summary>
        /// Lookup-or-create for a color profile: reuse the factory's part for this URI, or else
        /// create it and copy its bytes.
        /// </summary>
        private IPartColorProfile GetPartColorProfile(Uri resuri)
        {
            IPartColorProfile impartcolorprofile = _xpspartfactory.TryGetCachedPart(resuri.ToString()) as IPartColorProfile;
            if (impartcolorprofile == null)
            {
                string format;
                Stream stream;
                impartcolorprofile = _xpspartfactory.GetIPartColorProfile(resuri.ToString(), EXpsCompressionOptions.Compression_Normal, out stream);
                _packagereader.WriteToStream(resuri, out format,stream);
            }
            return impartcolorprofile;
        }
        
        /// <summary>
        /// Lookup-or-create for a font. The factory receives the content type matched in
        /// getFixedPage; WriteToStream then overwrites the local copy, which is not used
        /// afterwards.
        /// </summary>
        private IPartFont GetPartFont(Uri resuri  ,string type)
        {
            IPartFont iPartfont = _xpspartfactory.TryGetCachedPart(resuri.ToString()) as IPartFont; ;
            if (iPartfont == null)
            {
                EXpsFontOptions fontoption;
                // This content type gets a different font option; the other font type accepted by
                // getFixedPage gets Font_Normal.
                if (type  ==  StringTable.DecodedText07() )
                {
                    fontoption = EXpsFontOptions.Font_Obfusticate;
                }
                else
                {
                    fontoption = EXpsFontOptions.Font_Normal;
                }

                Stream stream;
                iPartfont = _xpspartfactory.GetIPartFont(resuri.ToString(),EXpsCompressionOptions.Compression_Normal, type ,fontoption, out stream);
                _packagereader.WriteToStream(resuri, out type , stream );
            }
            return iPartfont;
        }
       
        /// <summary>
        /// Lookup-or-create for an image resource, passing its content type to the factory.
        /// </summary>
        private IPartImage GetPartThumbnail(Uri resuri, string type)
        {
            IPartImage  impartimage = _xpspartfactory.TryGetCachedPart(resuri.ToString()) as IPartImage; ; 
            if (impartimage == null)
            {
                Stream stream;
                impartimage = _xpspartfactory.GetIPartImage(resuri.ToString(), EXpsCompressionOptions.Compression_Normal, type, out stream);
                _packagereader.WriteToStream(resuri, out type, stream);
            }
            return impartimage;
        }

        /// <summary>
        /// Lookup-or-create for a resource dictionary; no content type is needed.
        /// </summary>
        private IPartResourceDictionary  GetPartResourceDictionary(Uri resuri  )
        {
            IPartResourceDictionary ipartresourcedictionary = _xpspartfactory.TryGetCachedPart(resuri.ToString()) as IPartResourceDictionary; ; 
            if (ipartresourcedictionary == null)
            {
                string type;
                Stream stream;
                ipartresourcedictionary = _xpspartfactory.GetIPartResourceDictionary(resuri.ToString(), EXpsCompressionOptions.Compression_Normal, out stream);
                _packagereader.WriteToStream(resuri, out type,stream);
            }
            return ipartresourcedictionary ; 
        }
        #endregion



    }
}
