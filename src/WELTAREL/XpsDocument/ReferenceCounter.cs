/*
 * Ties the lifetime of one IDisposable to a count of holders. AddRef raises the count and Release
 * lowers it. On the Release that lands exactly on zero, the wrapped object is disposed and
 * IsReleased turns true. All three members take the same lock, so they may be called from several
 * threads.
 */
using System;
using System.IO.Packaging;
using WELTAREL.XpsDocument;
using System.Windows.Xps.Packaging;
using System.Printing;
using System.Windows;
using System.Windows.Xps;

namespace WELTAREL.XpsDocument
{
    public class ReferenceCounter: IReferenceCounter
    {
        public ReferenceCounter(IDisposable disposable)
        {
            this.disposable = disposable;
        }

        /// <summary>
        /// The flag is set before Dispose is called, so IsReleased reads true even if Dispose
        /// throws. The field is then cleared, so later Releases cannot dispose the object again.
        /// Callers already hold the lock.
        /// </summary>
        private void DisposeAntuResourceInternal()
        {
            isreleased = true;
            disposable.Dispose();
            disposable = null;
        }


        #region IReferenceCounter Members

        public void AddRef()
        {
            lock(referencecounterlock) {
            ++referencecount;
            }
        }

        public void Release()
        {
            lock (referencecounterlock)
            {
                --referencecount;
                // Disposal needs both conditions. Once disposable is null, further calls only
                // change the count.
                if (disposable != null && referencecount == 0)
                {
                    DisposeAntuResourceInternal();
                }
            }
        }

        public Boolean IsReleased
        {
            get
            {
                // Reading under the lock keeps this value in step with a Release running on
                // another thread.
                Boolean isreleased;
                lock (referencecounterlock) 
                {
                    isreleased = this.isreleased;
                }

                return isreleased;
            }
        }

        #endregion


        private uint referencecount = 0;
        private Boolean isreleased = false;
        private IDisposable disposable = null;

        private object referencecounterlock = new object();
    }
}
