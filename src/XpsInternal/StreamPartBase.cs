/*
 * Common base for stream-backed XPS parts. A part stores its URI, its compression option and its
 * content stream. The stream is either supplied by the caller or created by TempFileStream.Create
 * and returned through an out parameter so the caller can write the part's content. Readers get
 * the content through GetStream, which wraps the stream in a PrintReadStream tied to a lock object
 * owned by the part.
 */
#region

using System;
using System.Runtime.InteropServices;
using System.IO;
using System.IO.Packaging;
using System.Windows;
using System.Printing;
using System.Windows.Xps;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Windows.Controls;
using System.Windows.Documents.Serialization;
using System.Windows.Markup;
using WELTAREL.XpsDocument;

#endregion

namespace XpsInternal
{
    #region StreamPartBase

    internal abstract class StreamPartBase : IPartBase, IDisposable
    {
        /// <summary>
        /// Shared with derived classes; it is null only if a caller passed null to the wrapping
        /// constructor.
        /// </summary>
        protected Stream stream;
        protected EXpsCompressionOptions compression;
        string _strUri;
        private bool _disposed = false;
        /// <summary>
        /// Passed to every PrintReadStream that GetStream creates, so all readers of this part
        /// share one lock object.
        /// </summary>
        private Object m_SyncCXpsObjectModel = new Object();

        public StreamPartBase(Stream stream, string uri, EXpsCompressionOptions compression)
        {
            this.stream = stream;
            this._strUri = uri;
            this.compression = compression;
        }
        public StreamPartBase(string uri, EXpsCompressionOptions compression, out Stream stream)
        {
            // The part and the caller hold the same stream object, so what the caller writes is
            // what GetStream later exposes.
            this.stream = TempFileStream.Create();
            stream = this.stream;
            this._strUri = uri;
            this.compression = compression;
        }

        ~StreamPartBase()
        {
            Dispose(false);
        }

        #region << パブリックメソッド >>

        /// <summary>パート名を取得する</summary>
        /// <param name="uri">取得するパート名</param>
        public void GetUri([MarshalAs(UnmanagedType.BStr)]out string uri)
        {
            uri = this._strUri;
        }

        /// <summary>パートに関連づけられたストリームオブジェクトを取得する</summary>
        /// <param name="ppStream">IPrintStreamをqiしたストリームを戻す</param>
        public void GetStream(out IPrintReadStream ppStream)
        {
            // Each call makes a new PrintReadStream over the same underlying stream; a null stream
            // throws instead of returning null.
            if (this.stream != null)
                ppStream = new PrintReadStream(this.stream, m_SyncCXpsObjectModel);
            else
                throw new Exception(StringTable.DecodedText10());
        }

    
        /// <summary>圧縮形式を取得する</summary>
        /// <param name="pCompression"></param>
        public void GetPartCompression(out EXpsCompressionOptions pCompression)
        {
            pCompression = compression;
        }

        /// <summary>パートを圧縮する</summary>
        /// <param name="compression">圧縮形式を設定する</param>
        public void SetPartCompression(EXpsCompressionOptions compression)
        {
            // Only records the option; nothing in this class recompresses the stream.
            this.compression = compression;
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
                _disposed = true;
            }
        }

        #endregion

    }
    #endregion


}
