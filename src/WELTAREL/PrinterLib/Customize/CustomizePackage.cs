using System;
using System.IO;

using Ionic.Zip;
using CustomizeReaders;

namespace WELTAREL.PrinterLib.Customize
{
    /// <summary>
    /// This class represents the device package information contained in prt file.
    /// </summary>
    public abstract class CustomizePackage : IDisposable
    {
        /// <summary>
        /// The package is in Zip format
        /// </summary>
        protected ZipFile zipFile;
        /// <summary>
        /// The object has been disposed
        /// </summary>
        protected bool isDisposed;

        /// <summary>
        /// Contructs a CustomizeZipReader object.
        /// </summary>
        /// <param name="customizeFile">File path of device package</param>
        /// <returns>A CustomizeZipReader object</returns>
        public static ICustomizeReader GetReader(string customizeFile)
        {
            // Only IOException becomes null; other exceptions from reading the zip reach the
            // caller.
            try
            {
                return new CustomizeZipReader(customizeFile);
            }
            catch (IOException)
            {
                return null;
            }
        }

        /// <summary>
        /// Contructs a CustomizeZipReader object.
        /// </summary>
        /// <param name="customizeStream">memory stream of device pacakge</param>
        /// <returns>A CustomizeZipReader object</returns>
        public static ICustomizeReader GetReader(Stream customizeStream)
        {
            // The stream is handed to the zip reader as it is, so the caller must keep it open
            // while the reader is in use.
            try
            {
                return new CustomizeZipReader(customizeStream);
            }
            catch (IOException)
            {
                return null;
            }
        }

        private void ClosePackage()
        {
            zipFile.Dispose();
        }

        /// <summary>
        /// Releases all managed resources used by this <see cref="CustomizePackage"/>.
        /// </summary>
        public virtual void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Implements display object <seealso cref="Dispose()"/> .
        /// </summary>
        /// <param name="isDisposing">Indicates whether the object is being disposed</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // The flag stops a second Dispose from disposing the zip file again.
            if (isDisposing && !isDisposed)
            {
                ClosePackage();
                isDisposed = true;
            }
        }
    }
}
