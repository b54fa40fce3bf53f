using System.IO;

// IXpsPartReader defines features required for the XpsPackageParts class IXpsPartReader knows how to turn an 
// XPS Part URI into a stream

namespace WELTAREL.Rasterizer.XpsUtilities
{
    /// <summary>
    /// Turns an XPS part URI into a stream so XpsPackageParts can read that part's contents.
    /// </summary>
    public interface IXpsPartReader
    {
        // return a stream for a URI
        Stream GetStream(string Uri);
    }
}
