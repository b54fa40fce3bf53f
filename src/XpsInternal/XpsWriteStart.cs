/*
 * Feeds XPS object-model parts into an IXpsPackage. XpsPackagePartWriter takes a reference on the
 * package and opens its writer in the constructor; callers then add the document, sequence,
 * documents and pages, and finish with CloseWriter, which closes the writer and drops the
 * reference. For each object, an optional print ticket or thumbnail is turned into a package part
 * first, and then the object itself is registered by URI. A page also has its resource parts
 * written, with their URIs passed along. FixedDocumentInfo groups a document URI, its print ticket
 * URI and its page entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using WELTAREL.XpsDocument;

namespace XpsInternal
{
    #region サブクラス
    internal partial class XpsPackagePartWriter : IXpsPackagePartWriter
    {
        /// <summary>
        /// Null after CloseWriter, so any Add call made after that throws NullReferenceException.
        /// </summary>
        IXpsPackage _package;

        public XpsPackagePartWriter(IXpsPackage xpspackage)
        {
            _package = xpspackage;
            // This AddRef pairs with the Release in CloseWriter.
            _package.AddRef();
            _package.OpenWriter();
        }

        /// <summary>
        /// Only the thumbnail is taken from the document; when there is none, nothing is added to
        /// the package.
        /// </summary>
        public void AddIXpsDocument(IXpsDocument xpsdoc)
        {
            IPartThumbnail thumbnail;
            Uri uriThumbnail = null;

            try
            {
                // GetThumbnail may throw E_ElementNotFound when there is no thumbnail; that
                // exception is swallowed below and uriThumbnail stays null.
                xpsdoc.GetThumbnail(out thumbnail);
                if (thumbnail != null)
                {
                    CreatePackagePart(thumbnail, out uriThumbnail);
                }
            }
            catch (E_ElementNotFound)
            {
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // サムネイルを設定
            if (uriThumbnail != null)
            {
                _package.SetThumbnail(uriThumbnail);
            }
        }

        public void AddIFixedDocumentSequence(IFixedDocumentSequence fixeddocseq)
        {
            IPartPrintTicket printticket;
            String str;
            Uri uri;

            // パッケージコンポーネントを作成し、パッケージに追加する
            Uri printticketuri = null;

            // プリントチケットパートを作成する
            try
            {
                // A FixedDocumentSequencePart with a null ticket throws E_ElementNotFound, which
                // is caught below, so the sequence is added with a null print ticket URI.
                fixeddocseq.GetPrintTicket(out printticket);
                if (printticket != null)
                {
                    CreatePackagePart(printticket, out printticketuri);
                }
            }
            catch (E_ElementNotFound)
            {
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // ドキュメントシーケンス
            fixeddocseq.GetUri(out str);
            // RelativeOrAbsolute accepts a bare part name such as "/doc.fdoc" as well as an
            // absolute URI.
            uri = new Uri(str, UriKind.RelativeOrAbsolute);
            // ドキュメント作成したら、パッケージに追加する
            _package.AddFixedDocumentSequence(uri, printticketuri);

        }

        /// <summary>
        /// Same steps as AddIFixedDocumentSequence, ending in AddFixedDocument.
        /// </summary>
        public void AddIFixedDocument(IFixedDocument fixeddoc)
        {
            IPartPrintTicket printticket;
            String str;
            Uri uri;

            // パッケージコンポーネントを作成し、パッケージに追加する
            Uri printticketuri = null;

            // プリントチケットパートを作成する
            try
            {
                fixeddoc.GetPrintTicket(out printticket);
                if (printticket != null)
                {
                    CreatePackagePart(printticket, out printticketuri);
                }
            }
            catch (E_ElementNotFound)
            {
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // ドキュメント
            fixeddoc.GetUri(out str);
            uri = new Uri(str, UriKind.RelativeOrAbsolute);
            // ドキュメント作成したら、パッケージに追加する
            _package.AddFixedDocument(uri, printticketuri);
        }

        public void AddIFixedPage(IFixedPage fixedpage)
        {
            IPartPrintTicket printticket;
            IXpsPartIterator iterator;
            IPartBase partbase;
            IntPtr ptr;
            String str;
            Uri uri;
            EXpsCompressionOptions p;
            IPrintReadStream stream;


            // URIs of the font, image, color profile and resource dictionary parts, in iterator
            // order, passed to AddFixedPage.
            List<Uri> arlist = new List<Uri>();

            // パッケージコンポーネントを作成し、パッケージに追加する
            Uri printticketuri = null;
            // Set only in the IPartThumbnail branch below; with several such parts the last URI is
            // kept, and it stays null when there are none.
            Uri resourcedictionaryuri = null;

            // プリントチケットパートを作成する
            try
            {
                fixedpage.GetPrintTicket(out printticket);
                if (printticket != null)
                {
                    CreatePackagePart(printticket, out printticketuri);
                }
            }
            catch (E_ElementNotFound)
            {
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // リソースパートをイテレータで列挙する
            fixedpage.GetXpsPartIterator(out iterator);
            // Each pass reads the current entry's name and interface pointer and turns the pointer
            // into a managed object before its type is tested.
            while (iterator.IsDone() == false)
            {
                iterator.Current(out str, out ptr);
                // The type tests run in order, so a part implementing several interfaces is
                // handled by the first match; a part matching none is skipped.
                partbase = Marshal.GetObjectForIUnknown(ptr) as IPartBase;
                do { } while (0 < Marshal.Release(ptr));

                // パッケージコンポーネントを作成し、パッケージに追加する
                if (partbase is IPartFont)
                {
                    CreatePackagePart((partbase as IPartFont), out uri);

                    // パッケージにリソースを追加
                    arlist.Add(uri);
                }
                else if (partbase is IPartImage)
                {
                    CreatePackagePart((partbase as IPartImage), out uri);

                    // パッケージにリソースを追加
                    arlist.Add(uri);
                }
                else if (partbase is IPartColorProfile)
                {
                    CreatePackagePart((partbase as IPartColorProfile), out uri);

                    // パッケージにリソースを追加
                    arlist.Add(uri);
                }
                else if (partbase is IPartResourceDictionary)
                {
                    CreatePackagePart((partbase as IPartResourceDictionary), out uri);

                    // パッケージにリソースを追加
                    arlist.Add(uri);
                }
                else if (partbase is IPartThumbnail)
                {
                    CreatePackagePart((partbase as IPartThumbnail), out resourcedictionaryuri);
                }

                // Next is called for every entry, skipped ones included, so the loop ends only
                // when IsDone reports true.
                iterator.Next();
            }

            // 新しいページのパッケージパートを見つける
            fixedpage.GetStream(out stream);
            // The page's own stream, URI and compression are read only after all of its resources
            // are in the package.
            fixedpage.GetUri(out str);
            fixedpage.GetPartCompression(out p);
            // ページパートの URI を作成する
            uri = new Uri(str, UriKind.RelativeOrAbsolute);

            // パッケージに新しいページを追加する
            _package.AddFixedPage(stream, uri, GetCompression(p), printticketuri, resourcedictionaryuri, arlist);

        }

        /// <summary>
        /// Must be the last call, because after Release the package field is null.
        /// </summary>
        public void CloseWriter()
        {
            // パッケージ取り込みの Finalization
            _package.CloseWriter();
            _package.Release();
            _package = null;
        }
    }

    /// <summary>
    /// 固定ドキュメント(シーケンス)の URI、プリントチケットの URI、
    /// および下層のページ情報のリストを持つクラスです。
    /// </summary>
    internal class FixedDocumentInfo
    {
        private Uri _uri;
        private Uri _ptUri;
        /// <summary>
        /// Created in the constructor and exposed read-only, so it is never null; callers add page
        /// entries to it directly.
        /// </summary>
        private List<FixedPageEntry> _fixedDocumentContentsList;

        /// <summary>URi</summary> 
        public Uri Uri
        {
            get { return _uri; }
            set { _uri = value; }
        }
        /// <summary>PTUri</summary> 
        public Uri PTUri
        {
            get { return _ptUri; }
            set { _ptUri = value; }
        }
        /// <summary>下層情報のリスト</summary> 
        public List<FixedPageEntry> FixedDocumentContentsList
        {
            get { return _fixedDocumentContentsList; }
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="uri">URI</param>
        /// <param name="pturi">PTURI</param>
        public FixedDocumentInfo(Uri uri, Uri pturi)
        {
            _uri = uri;
            _ptUri = pturi;
            _fixedDocumentContentsList = new List<FixedPageEntry>();
        }
    }
    #endregion
}
