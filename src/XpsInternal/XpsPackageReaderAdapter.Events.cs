/*
 * Relays the package's changed, new-page, open-writer and close-writer events to this reader's
 * subscribers, passing the reader instead of the package as sender. Each forwarder copies its
 * handler field into a local before the null test, so a subscriber removed between the test and
 * the call does not lead to a null invocation.
 */
namespace XpsInternal
{
    using WELTAREL.XpsDocument;

    internal partial class XpsPackageReaderAdapter
    {
        /// <summary>
        /// Hands the package's changed event on to this reader's subscribers, with the reader as
        /// sender.
        /// </summary>
        private void fr(object sender, XpsPackageChangedEventArgs e)
        {
            XpsPackageChangedEventHandler handler = this.changedHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void fs(object sender, XpsPackageNewPageEventArgs e)
        {
            XpsPackageNewPageEventHandler handler = this.newPageHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The fs overloads differ only in their event-args type, so which one runs depends on the
        /// event it is attached to.
        /// </summary>
        private void fs(object sender, XpsPackageOpenWriterEventArgs e)
        {
            XpsPackageOpenWriterEventHandler handler = this.openWriterHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void fs(object sender, XpsPackageCloseWriterEventArgs e)
        {
            XpsPackageCloseWriterEventHandler handler = this.closeWriterHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
