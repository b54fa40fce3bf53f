/*
 * Lets callers open any number of read cursors over one shared stream. Each GetStream call returns
 * a new PrintReadStream that keeps its own position, and all of them lock on the same object
 * whenever they touch the stream. Disposing the factory closes that stream.
 */
using System;
using System.Windows.Xps.Serialization;
using System.IO;
using XpsInternal;

namespace WELTAREL.XpsDocument
{
    public class KMPrintReadStreamFactory
        : IPrintReadStreamFactory, IDisposable
    {
        private Stream  _stream;
        private bool _disposed;
        private object _objlock = new object();

        public KMPrintReadStreamFactory(Stream  stream)
        {
            _stream = stream;
        }

        ~KMPrintReadStreamFactory()
        {
            Dispose(false) ;
        }

        #region IPrintReadStreamFactory メンバ

        public void GetStream(out IPrintReadStream ppStream)
        {
            ppStream = new PrintReadStream(_stream, _objlock);
        }

        #endregion

        #region IDisposable メンバ
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only an explicit Dispose closes the stream; the finalizer path leaves it alone and only
        /// marks the factory as disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _stream.Close();
                    _stream = null;
                }

                _disposed = true;

            }
        }


        #endregion

    }
}
