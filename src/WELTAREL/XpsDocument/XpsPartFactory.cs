/*
 * Creates XPS part objects and keeps every stream-backed part it creates in a level-tagged cache.
 * Each Get method for fixed pages, print tickets, thumbnails, color profiles, fonts, images and
 * resource dictionaries builds a new part whose content stream goes back to the caller for
 * writing. It records the part under its URI with a level and returns it; document, sequence and
 * thumbnail-document objects are created but not cached. Callers raise levels with UpdatePart and
 * drop parts with DeletePart or DeleteLevel, which dispose them. All cache access goes through
 * m_SyncFactory, and Dispose disposes whatever is still cached.
 */
using System;
using System.IO;
using System.Collections.Generic;
using WELTAREL.XpsDocument;
using System.Windows.Controls;
using System.Windows;
using XpsInternal;

namespace WELTAREL.XpsDocument
{
    /// <summary>
    /// クラス名：XpsPartFactory
    /// クラスの説明：
    /// XPS の各パートを生成し、生成したパートをレベル付きでキャッシュして管理する。
    /// </summary>
    public class XpsPartFactory : IXpsPartFactory, IDisposable
    {
        /// <summary>
        /// One entry per created part, in creation order; nothing stops two entries from sharing a
        /// URI.
        /// </summary>
        private List<CachedPart> _CachedPartList;
        private bool _disposed;
        /// <summary>
        /// Guards _CachedPartList and entry levels; Monitor locks are reentrant, so DeletePart can
        /// call GetCachedPart while it already holds this lock.
        /// </summary>
        private object m_SyncFactory = new object();

        #region << コンストラクタ、デストラクタ >>

        /// <summary>コンストラクタ</summary>
        public XpsPartFactory()
        {
            _CachedPartList = new List<CachedPart>();
        }

        /// <summary>
        /// Passes false, so the finalizer disposes no cached parts; only Dispose() does.
        /// </summary>
        ~XpsPartFactory()
        {
            Dispose(false);
        }

        #endregion

        #region << パブリックメソッド >>

        #region "内部クラス"

        /// <summary>
        /// Cache entry: the part, the URI string it was created with, and a level that UpdatePart
        /// can only raise.
        /// </summary>
        internal class CachedPart
        {
            internal StreamPartBase Part = null;
            internal string Uri = null;
            internal int Level = 0;
        }
        #endregion

        #region "キャッシュ操作"

        #region "追加"

        /// <summary>
        /// Appends without checking for an existing URI, so a repeated URI adds a second entry
        /// instead of replacing the first.
        /// </summary>
        private void SetCachedPart(StreamPartBase e, string h, int @as)
        {
            CachedPart by = new CachedPart();
            by.Part = e;
            by.Uri = h;
            by.Level = @as;

            // Only the list append needs the lock; the entry is fully built before it becomes
            // visible to other threads.
            lock(m_SyncFactory) _CachedPartList.Add(by);
        }

        #endregion

        #region "検索"

        /// <summary>
        /// Linear search matching by Equals on the stored part; it returns the first hit or null,
        /// and the lock is released before the caller uses the entry.
        /// </summary>
        private CachedPart GetCachedPart(IPartBase e)
        {
            lock(m_SyncFactory)
            {
                foreach (CachedPart h in _CachedPartList)
                {
                    if (h.Part.Equals(e))
                        return h;
                }
            }
            return null;
        }


        /// <summary>
        /// Ordinal, case-insensitive comparison, so "/Pages/1.fpage" matches "/pages/1.FPAGE"; when
        /// URIs repeat, the oldest entry wins.
        /// </summary>
        private CachedPart GetCachedPart(string e)
        {
            lock(m_SyncFactory)
            {
                foreach (CachedPart h in _CachedPartList)
                {
                    if (h.Uri.Equals(e, StringComparison.OrdinalIgnoreCase))
                        return h;
                }
            }
            return null;
        }
        #endregion

        #endregion

        /// <summary>
        /// URIから、キャッシュされたIPartBaseを取得する
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public IPartBase TryGetCachedPart(string uri)
        {
            // Returns null when nothing is cached under the URI; the lookup neither removes the
            // entry nor changes its level.
            CachedPart e = GetCachedPart(uri);
            if (e != null)
            {
                return e.Part;
            }
            return null;
        }

        /// <summary>
        /// キャッシュのレベルを更新する
        /// </summary>
        /// <param name="partbase"></param>
        /// <param name="level"></param>
        public void UpdatePart(IPartBase partbase, int level)
        {
            // The level only moves up: an entry at level 2 updated with 1 stays at 2, and updated
            // with 5 becomes 5. A part that is not in the cache throws.
            CachedPart e = GetCachedPart(partbase);
            if (e != null)
            {
                lock(m_SyncFactory)
                {
                    if (e.Level < level)
                        e.Level = level;
                }
            }
            else
            {
                throw new Exception(StringTable.DecodedText13());
            }
        }

        /// <summary>
        /// 指定されたpartbaseを削除する
        /// </summary>
        /// <param name="partbase"></param>
        /// <param name="level"></param>
        public void DeletePart(IPartBase partbase, int level)
        {
            lock(m_SyncFactory)
            {
                // Lookup and removal happen under one lock, so another thread cannot remove the
                // entry between finding and deleting it.
                CachedPart e = GetCachedPart(partbase);
                if (e != null)
                {
                    // Removes only when the given level equals the entry's current level, so a
                    // part raised to 3 by UpdatePart survives DeletePart(part, 1). A level
                    // mismatch is silently ignored, while an uncached part throws.
                    if (e.Level == level)
                    {
                        e.Part.Dispose();
                        _CachedPartList.Remove(e);
                    }
                }
                else
                {
                    throw new Exception(StringTable.DecodedText12());
                }
            }
        }

        /// <summary>
        /// 指定したレベル未満のキャッシュを削除する
        /// </summary>
        /// <param name="level"></param>
        public void DeleteLevel(int level)
        {
            lock(m_SyncFactory)
            {
                // Walks backwards so RemoveAt does not shift entries that have not been visited
                // yet.
                for (Int32 i = _CachedPartList.Count - 1; 0 <= i; i--)
                {
                    // Strictly less than: with entries at levels 0, 1 and 2, DeleteLevel(2)
                    // disposes and removes the first two and keeps the level-2 entry, and
                    // DeleteLevel(0) removes nothing.
                    if (_CachedPartList[i].Level < level)
                    {
                        _CachedPartList[i].Part.Dispose();
                        _CachedPartList.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the thumbnail in a ThumbnailDocumentAdapter; it is not cached, so DeleteLevel and
        /// Dispose never reach it.
        /// </summary>
        public IXpsDocument GetIXpsDocument(
            IPartThumbnail thumbnail)
        {
            return new ThumbnailDocumentAdapter(thumbnail);
        }

        /// <summary>
        /// Not cached; the sequence object only holds the URI and the print ticket.
        /// </summary>
        public IFixedDocumentSequence GetIFixedDocumentSequence(
            string uri,
            IPartPrintTicket printticket)
        {
            return new FixedDocumentSequencePart(uri, printticket);
        }

        /// <summary>
        /// Like the sequence, the fixed document is created without a cache entry.
        /// </summary>
        public IFixedDocument GetIFixedDocument(
            string uri,
            IPartPrintTicket printticket)
        {
            return new XpsFixedDocument(uri, printticket);
        }
        //GetIFixedPage
        public IFixedPage GetIFixedPage(
            string uri,
            EXpsCompressionOptions compression,
            IPartPrintTicket printticket,
            List<IPartBase> partslist,
            out Stream stream)
        {
            // Defaults to level 0, so any DeleteLevel call with a positive level removes the part
            // unless UpdatePart raised it first.
            return GetIFixedPage(uri, compression, printticket, partslist, out stream, 0);
        }

        public IFixedPage GetIFixedPage(
            string uri,
            EXpsCompressionOptions compression,
            IPartPrintTicket printticket,
            List<IPartBase> partslist,
            out Stream stream,
            int level)
        {
            // The caller fills the out stream with the page content; the part is cached before it
            // is returned.
            FixedPagePart e = new FixedPagePart(uri, compression, printticket, partslist, out stream);
            SetCachedPart(e, uri, level);
            return e;
        }

        public IFixedPage GetIFixedPage(
            string uri,
            out IPrintWriteStream pWriteStream)
        {
            return GetIFixedPage(uri,out pWriteStream, 0);
        }

        public IFixedPage GetIFixedPage(
            string uri,
            out IPrintWriteStream pWriteStream,
            int level)
        {
            Stream stream;
            // Writer-stream variant: no compression, no print ticket and an empty resource list.
            IFixedPage fixedpage = GetIFixedPage(
                                           uri,
                                           EXpsCompressionOptions.Compression_NotCompressed,
                                           null,
                                           new List<IPartBase>(),
                                           out stream,
                                           level);

            // Wraps the stream the part handed out, for callers that write through
            // IPrintWriteStream.
            pWriteStream = new PrintWriteStreamAdapter(stream);
            return fixedpage;
        }

        //GetIPartPrintTicket
        public IPartPrintTicket GetIPartPrintTicket(
            string uri,
            EXpsCompressionOptions compression,
            out Stream stream)
        {
            return GetIPartPrintTicket(uri, compression, out stream, 0);
        }

        public IPartPrintTicket GetIPartPrintTicket(
            string uri,
            EXpsCompressionOptions compression,
            out Stream stream,
            int level)
        {
            // Through the out-stream constructor of StreamPartBase, the part creates its own
            // temporary stream and returns it in stream.
            PrintTicketPart e = new PrintTicketPart(uri, compression, out stream);
            SetCachedPart(e, uri, level);
            return e;
        }

        public IPartPrintTicket GetIPartPrintTicket(
            string uri,
            out IPrintWriteStream pWriteStream)
        {
            return GetIPartPrintTicket(uri, out pWriteStream, 0);
        }

        public IPartPrintTicket GetIPartPrintTicket(
            string uri,
            out IPrintWriteStream pWriteStream,
            int level)
        {
            Stream stream;
            // Same pattern as for pages: uncompressed, and the out stream is wrapped in a
            // PrintWriteStreamAdapter.
            IPartPrintTicket printticket = GetIPartPrintTicket(uri,
                           EXpsCompressionOptions.Compression_NotCompressed,
                           out stream,
                           level);

            pWriteStream = new PrintWriteStreamAdapter(stream);
            return printticket;
        }

        //GetIPartThumbnail
        public IPartThumbnail GetIPartThumbnail(
            string uri,
            EXpsCompressionOptions compression,
            string contenttype,
            out Stream stream)
        {
            return GetIPartThumbnail(uri, compression, contenttype, out stream, 0);
        }

        public IPartThumbnail GetIPartThumbnail(
            string uri,
            EXpsCompressionOptions compression,
            string contenttype,
            out Stream stream,
            int level)
        {
            XpsThumbnailPart e = new XpsThumbnailPart(uri, compression, contenttype, out stream);
            SetCachedPart(e, uri, level);
            return e;
        }

        public IPartThumbnail GetIPartThumbnail(
            string uri,
            out IPrintWriteStream pWriteStream)
        {
            return GetIPartThumbnail(uri, out pWriteStream, 0);
        }

        public IPartThumbnail GetIPartThumbnail(
            string uri,
            out IPrintWriteStream pWriteStream,
            int level)
        {
            Stream stream;
            // Passes StringTable.DecodedText11 as the content type, the same value the image
            // writer-stream overload uses.
            IPartThumbnail thumbnail = GetIPartThumbnail(
                                               uri,
                                               EXpsCompressionOptions.Compression_NotCompressed,
                                               StringTable.DecodedText11(),
                                               out stream,
                                               level);

            pWriteStream = new PrintWriteStreamAdapter(stream);
            return thumbnail;
        }

        //GetIColorProfile
        public IPartColorProfile GetIPartColorProfile(
            string uri,
            EXpsCompressionOptions compression,
            out Stream stream)
        {
            return GetIPartColorProfile(uri, compression, out stream, 0);
        }

        public IPartColorProfile GetIPartColorProfile(
            string uri,
            EXpsCompressionOptions compression,
            out Stream stream,
            int level)
        {
            ColorProfilePart e = new ColorProfilePart(uri, compression, out stream);
            SetCachedPart(e, uri, level);
            return e;
        }

        public IPartColorProfile GetIPartColorProfile(
            string uri,
            out IPrintWriteStream pWriteStream)
        {
            return GetIPartColorProfile(uri, out pWriteStream, 0);
        }

        public IPartColorProfile GetIPartColorProfile(
            string uri,
            out IPrintWriteStream pWriteStream,
            int level)
        {
            Stream stream;
            IPartColorProfile colorprofile = GetIPartColorProfile(
                                                     uri,
                                                     EXpsCompressionOptions.Compression_NotCompressed,
                                                     out stream,
                                                     level);

            pWriteStream = new PrintWriteStreamAdapter(stream);
            return colorprofile;
        }

        //GetIFont
        public IPartFont GetIPartFont(
            string uri,
            EXpsCompressionOptions compression,
            string contenttype,
            EXpsFontOptions fontoption,
            out Stream stream)
        {
            return GetIPartFont(uri, compression, contenttype, fontoption, out stream, 0);
        }

        public IPartFont GetIPartFont(
            string uri,
            EXpsCompressionOptions compression,
            string contenttype,
            EXpsFontOptions fontoption,
            out Stream stream,
            int level)
        {
            // FontPart stores contenttype and fontoption exactly as given, without checking that
            // they agree.
            FontPart e = new FontPart(uri, compression, contenttype, fontoption, out stream);
            SetCachedPart(e, uri, level);
            return e;
        }

        public IPartFont GetIPartFont(
            string uri,
            EXpsCompressionOptions compression,
            string contenttype,
            out Stream stream)
        {
            return GetIPartFont(uri, compression, contenttype, out stream, 0);
        }

        public IPartFont GetIPartFont(
            string uri,
            EXpsCompressionOptions compression,
            string contenttype,
            out Stream stream,
            int level)
        {
            // Without a font option, FontPart derives one from contenttype and throws unless
            // contenttype is one of its two recognized font types.
            FontPart e = new FontPart(uri, compression, contenttype, out stream);
            SetCachedPart(e, uri, level);
            return e;
        }

        public IPartFont GetIPartFont(
            string uri,
            out IPrintWriteStream pWriteStream)
        {

            return GetIPartFont(uri, out pWriteStream, 0);
        }

        public IPartFont GetIPartFont(
            string uri,
            out IPrintWriteStream pWriteStream,
            int level)
        {
            Stream stream;
            // Uses StringTable.DecodedText08, which FontPart pairs with Font_Normal.
            IPartFont font = GetIPartFont(uri,
                                                EXpsCompressionOptions.Compression_NotCompressed,
                                                StringTable.DecodedText08(),
                                                out stream,
                                                level);

            pWriteStream = new PrintWriteStreamAdapter(stream);
            return font;
        }

        //GetIImage
        public IPartImage GetIPartImage(
            string uri,
            EXpsCompressionOptions compression,
            string contenttype,
            out Stream stream)
        {
            return GetIPartImage(uri, compression, contenttype, out stream, 0);
        }

        public IPartImage GetIPartImage(
            string uri,
            EXpsCompressionOptions compression,
            string contenttype,
            out Stream stream,
            int level)
        {
            XpsImagePart e = new XpsImagePart(uri, compression, contenttype, out stream);
            SetCachedPart(e, uri, level);
            return e;
        }

        public IPartImage GetIPartImage(
            string uri,
            out IPrintWriteStream pWriteStream)
        {
            return GetIPartImage(uri, out pWriteStream, 0);
        }

        public IPartImage GetIPartImage(
            string uri,
            out IPrintWriteStream pWriteStream,
            int level)
        {
            Stream stream;
            // Image writer parts are always created uncompressed with DecodedText11; callers that
            // need another content type use the overload with contenttype.
            IPartImage image = GetIPartImage(uri,
                                                EXpsCompressionOptions.Compression_NotCompressed,
                                                StringTable.DecodedText11(),
                                                out stream,
                                                level);

            pWriteStream = new PrintWriteStreamAdapter(stream);
            return image;
        }

        //GetIIResourceDictionary
        public IPartResourceDictionary GetIPartResourceDictionary(
            string uri,
            EXpsCompressionOptions compression,
            out Stream stream)
        {
            return GetIPartResourceDictionary(uri, compression, out stream, 0);
        }

        public IPartResourceDictionary GetIPartResourceDictionary(
            string uri,
            EXpsCompressionOptions compression,
            out Stream stream,
            int level)
        {
            // Cached under uri like the other parts, so DeletePart, DeleteLevel or Dispose will
            // dispose it.
            ResourceDictionaryPart e = new ResourceDictionaryPart(uri, compression, out stream);
            SetCachedPart(e, uri, level);
            return e;
        }

        public IPartResourceDictionary GetIPartResourceDictionary(
            string uri,
            out IPrintWriteStream pWriteStream)
        {

            return GetIPartResourceDictionary(uri, out pWriteStream, 0);
        }

        public IPartResourceDictionary GetIPartResourceDictionary(
            string uri,
            out IPrintWriteStream pWriteStream,
            int level)
        {
            Stream stream;
            IPartResourceDictionary resourcedicitionary = GetIPartResourceDictionary(
                                                                      uri,
                                                                      EXpsCompressionOptions.Compression_NotCompressed,
                                                                      out stream,
                                                                      level);

            pWriteStream = new PrintWriteStreamAdapter(stream);
            return resourcedicitionary;
        }

        public void Dispose()
        {
            Dispose(true);

            // このインスタンスは Finalize で破棄されるので
            // これ以降の GC による自動破棄は不要
            GC.SuppressFinalize(this);
        }
        #endregion

        #region << プライベートメソッド >>

        private void Dispose(bool disposing)
        {
            if (_disposed == false)
            {
                if (disposing)
                {
                    lock(m_SyncFactory)
                    {
                        // 廃棄中に新しい要素が追加、削除されないようロックする。

                        for (Int32 i = _CachedPartList.Count - 1; 0 <= i; i--)
                        {
                            // Disposes every remaining part regardless of level, newest first, and
                            // leaves the list empty.
                            _CachedPartList[i].Part.Dispose();
                            _CachedPartList.RemoveAt(i);
                        }
                    }
                }
                // Set whether or not disposing was true, so a second Dispose() call does nothing.
                _disposed = true;
            }
        }
        #endregion



    }

}
