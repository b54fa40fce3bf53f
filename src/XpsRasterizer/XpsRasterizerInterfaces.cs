using System.Drawing;
using XpsRasterizer;

namespace XpsRasterizer
{
  /// <summary>
  /// Zero means success; the other members follow in declaration order, so inserting a member
  /// changes the numeric values callers may compare against.
  /// </summary>
  public enum XpsRipResults: int
  {
    XPSRIP_SUCCESS = 0,
    XPSRIP_ERROR,
    XPSRIP_INPUTERR
  }

  /// <summary>
  /// Bmp is zero and so also the default of an unset field.
  /// </summary>
  public enum ImgFormat: int
  {
    Bmp = 0,
    KMJPEG,
  }

  /// <summary>
  /// Rgb is zero and so also the default of an unset field.
  /// </summary>
  public enum ColorModel: int
  {
    Rgb = 0,
    CmBlackWhite,
  }

  /// <summary>
  /// Result of a rasterization of a fixed page
  /// </summary>
  public interface IXpsRasterizeResult
  {
    /// <summary>
    /// Gets the Result type
    /// </summary>
    XpsRipResults ResultType { get; }

    /// <summary>
    /// Gets the size of the Fixed page ( the page that was passed vai FixedPageStream)
    /// </summary>
    System.Drawing.Size FixedPageSize { get; }

    /// <summary>
    /// Gets the image after the rip was run.
    /// </summary>
    IXpsRasterizeImage image { get; }
  }

  /// <summary>
  /// Return value from RIPPage via the IXpsRasterizeResult interface.
  /// </summary>
  public interface IXpsRasterizeImage
  {
    /// <summary>
    /// Holds the encoded image bytes; ImageSize gives the pixel dimensions of that image, which for
    /// a band covers only that band.
    /// </summary>
    System.IO.Stream imageStream { get; }
    System.Drawing.Size ImageSize { get; }
  }

  public interface IXpsPartReader
  {
    //returns a stream of the part with the given uri
    System.IO.Stream GetStream(string Uri);
  }


  /// <summary>
  /// Receives the images of the bands of a XPS page.    
  /// </summary>
  public interface IXpsBandedRasterizeReceiver
  {
    /// <summary>
    /// Sent to the receiver on start of the rip action.  
    /// </summary>
    /// <param name="result">
    /// A result object which contains information such as the image size
    /// </param>
    void Start(IXpsRasterizeResult result);

    /// <summary>
    /// This is called by the rip process after a band is has processed
    /// </summary>
    /// <param name="image">the image of the band</param>
    void Band(IXpsRasterizeImage image);

    /// <summary>
    /// Called at the completation of ripping fixed page content
    /// </summary>
    void Finish();


  }

  /// <summary>
  /// Walks the page's resource parts: call Reset, then read Current and advance with Next while
  /// IsDone returns false.
  /// </summary>
  public interface IXpsPartIterator
  {
    void Reset();
    /// <summary>
    /// The uri returned here is the key the part reader's GetStream expects for the same part.
    /// </summary>
    void Current(out string uri, out string contenttype);
    bool IsDone();
    void Next();
  }

  /// <summary>
  /// The property names keep their leading underscores as part of the contract, so renaming them
  /// breaks implementers.
  /// </summary>
  public interface IOutImageFormat
  {
    ColorModel _ColorModel { get; set; }
    ImgFormat _ImagFormat { get; set; }
  }
}
