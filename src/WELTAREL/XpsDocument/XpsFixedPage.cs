/*
 * Turns one page held by an IXpsPackageReader into a WPF FixedPage. On the first GetFixedPage call
 * it opens a new Package on a stream from TempFileStream.Create and copies in the page part and
 * every resource part the reader lists for that page. It then registers the package in
 * PackageStore under a fresh URI and parses the page XAML with a base URI inside that package, so
 * relative resource references resolve. Later calls reuse the same package and parse the page
 * again. Dispose unregisters and closes the package and its stream.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.IO;
using System.IO.Packaging;
using System.Windows.Xps.Packaging;
using System.Windows.Markup;
using System.Runtime.InteropServices;
using XpsInternal;



namespace WELTAREL.XpsDocument
{
    public class XpsFixedPage: IXpsFixedPage,IDisposable
    {
        /// <summary>
        /// Source of the page bytes and the resource bytes; this class only reads from it and never
        /// disposes it.
        /// </summary>
        IXpsPackageReader _xpspackagereader;
        Uri _uriPageName;
        Stream _xpsstream;
        Package _xpspackage;
        /// <summary>
        /// Null until InitPackageFixedPage runs and null again after cleanup; GetFixedPage and
        /// CleanupPackageFixedPage test it to decide whether the temporary package exists.
        /// </summary>
        Uri _xpspackageuri;
        private bool _disposed = false;
        #region << コンストラクタ、デストラクタ >>
       /// <summary>コンストラクタ</summary>
        public XpsFixedPage(IXpsPackageReader xpspackagereader, Uri pageuri)
        {
            _uriPageName = pageuri;
            _xpspackagereader = xpspackagereader;
            _xpsstream = null;
            _xpspackage = null;
            _xpspackageuri = null;
        }

        ~XpsFixedPage()
        {
            // Passes false, so only the disposed flag is set; package cleanup happens only through
            // Dispose().
            Dispose(false);
        }
        #endregion

        public void Dispose()
        {
            Dispose(true);

            // このインスタンスは Finalize で破棄されるので
            // これ以降の GC による自動破棄は不要
            GC.SuppressFinalize(this);
        }

        #region << プライベートメソッド >>

        private void Dispose(bool disposing)
        {
            if (_disposed == false)
            {
                if (disposing)
                {
                    CleanupPackageFixedPage();
                }
                _disposed = true;
            }
        }
        #endregion

        public FixedPage GetFixedPage()
        {
            // The temporary package is built only once; each later call reparses the page part
            // already in it and returns a new FixedPage object every time.
            if (_xpspackageuri == null)
                InitPackageFixedPage();

            // FixedPage 要素をロードする
            FixedPage fixedpage;
            PackagePart packagepart = _xpspackage.GetPart(_uriPageName);
            ParserContext ctx = new ParserContext();
            // A pack URI made from the registered package URI and the page part name, so relative
            // image, font and dictionary references in the XAML resolve through PackageStore to
            // the parts copied by CreateFixedPagePack.
            ctx.BaseUri = PackUriHelper.Create(_xpspackageuri, _uriPageName);

            using (Stream stream = packagepart.GetStream())
            {
                // If the root element is some other type, the as-cast yields null and the caller
                // receives null.
                fixedpage = XamlReader.Load(stream, ctx) as FixedPage;
            }
            return fixedpage;
        }

        private void InitPackageFixedPage()
        {
            CleanupPackageFixedPage();

            _xpsstream = TempFileStream.Create();
            _xpspackage = Package.Open(_xpsstream, FileMode.Create, FileAccess.ReadWrite);

            do
            {
                // Appends a new GUID to a fixed prefix and retries while PackageStore already
                // holds a package under that URI, because AddPackage rejects a URI that is already
                // in use.
                _xpspackageuri = new Uri(StringTable.DecodedText06() + Guid.NewGuid());
            }
            while (PackageStore.GetPackage(_xpspackageuri) != null);


            PackageStore.AddPackage(_xpspackageuri, _xpspackage);
            CreateFixedPagePack();
            // Flush writes the copied parts to the stream before GetFixedPage reads the page part
            // back.
            _xpspackage.Flush();
        }

        /// <summary>
        /// Copies the page part and then each resource part into _xpspackage under the same part
        /// URIs and content types. The page goes through WriteToStream and the resources through
        /// WriteToStreamRaw. Package.CreatePart throws if a URI repeats, including a resource URI
        /// equal to the page URI.
        /// </summary>
        private void CreateFixedPagePack()
        {
            Stream stream;

            // ページをパッケージコンポーネントに配置し直す
            String strcontenttype =
                _xpspackagereader.GetContentType(_uriPageName);
            PackagePart newpackagepart =
                _xpspackage.CreatePart(_uriPageName, strcontenttype);

            using (stream =
                newpackagepart.GetStream(FileMode.Create, FileAccess.ReadWrite))
            {
                _xpspackagereader.WriteToStream(_uriPageName, out strcontenttype, stream);
            }

            // FixedPage のリソース
            Uri[] arry_fixedpageuri = _xpspackagereader.GetFixedPageResourceUriList(_uriPageName);

            foreach (Uri fixedpageuri in arry_fixedpageuri)
            {

                // リソースをパッケージコンポーネントに配置し直す
                strcontenttype = _xpspackagereader.GetContentType(fixedpageuri);
                newpackagepart = _xpspackage.CreatePart(fixedpageuri, strcontenttype);

                using (stream = newpackagepart.GetStream(FileMode.Create, FileAccess.ReadWrite))
                {
                    _xpspackagereader.WriteToStreamRaw(fixedpageuri, out strcontenttype, stream);
                }
            }
        }

        private void CleanupPackageFixedPage()
        {
            if (_xpspackageuri != null)
            {

                // Unregister first so no PackageStore lookup reaches a closed package; the stream
                // is closed last because the package writes through it.
                PackageStore.RemovePackage(_xpspackageuri);
                _xpspackageuri = null;
                _xpspackage.Close();
                _xpspackage = null;
                _xpsstream.Close();
                _xpsstream = null;
            }
        }
    }
}
