using System.IO.Packaging;

namespace WELTAREL.XpsDocument
{
    /// <summary>
    /// Handler for package-changed events.
    /// </summary>
    public delegate void XpsPackageChangedEventHandler(object sender, XpsPackageChangedEventArgs jce);   // call by its client
    /// <summary>
    /// Handler for new-page events.
    /// </summary>
    public delegate void XpsPackageNewPageEventHandler(object sender, XpsPackageNewPageEventArgs jce);   // callback function      
    /// <summary>
    /// Handler raised when a writer opens on the package.
    /// </summary>
    public delegate void XpsPackageOpenWriterEventHandler(object sender, XpsPackageOpenWriterEventArgs jce);
    /// <summary>
    /// Handler raised when a writer closes on the package.
    /// </summary>
    public delegate void XpsPackageCloseWriterEventHandler(object sender, XpsPackageCloseWriterEventArgs jce);
    /// <summary>
    /// Hands out a reader of a job's package; the caller closes it with CloseReader.
    /// </summary>
    public delegate IXpsPackageReader GetXpsPackageReaderDelegate();
    /// <summary>
    /// Hands out a writer of a job's package, or null while another write session is open; the
    /// caller closes it with CloseWriter.
    /// </summary>
    public delegate IXpsPackageWriter GetXpsPackageWriterDelegate();
}
