using System.IO;
using EmperorCOMLib;

namespace XpsRasterizer
{
  #region public interfaces

  /// <summary>
  /// Both methods take the same page inputs; they differ only in whether the image is returned
  /// whole or pushed to a receiver band by band.
  /// </summary>
  public interface IXpsRasterizer
  {
    /// <summary>
    /// This method takes a XPS FixedPage content and rasterize in to a bitmap
    /// </summary>
    /// <param name="FixedDocSeqPTStream">
    /// The stream pointing to the FixedDocSeqPT part
    /// </param>
    /// <param name="FixedDocPTStream">
    /// The stream pointing to the FixedDocPT part
    /// </param>
    /// <param name="FixedPageStream">
    /// The stream pointing to the Fixed Page part
    /// </param>
    /// <param name="FixedPageParts">
    /// an iterator to all the FixedPage resources
    /// </param>
    /// <param name="PartReader">
    /// an object that has handler the GetStream method
    /// </param>
    /// <param name="EmpRIPParam">
    /// The output image format
    /// </param>
    /// <returns>
    /// IXpsRasterizeResult object
    /// </returns>
    IXpsRasterizeResult
        Rasterize(Stream FixedDocSeqPTStream,
                  Stream FixedDocPTStream,
                  Stream FixedPageStream,
                  IXpsPartIterator FixedPageParts,
                  IXpsPartReader PartReader,
                  IEmpRIPParam EmpRIPParam);

    /// <summary>
    /// This method takes a XPS FixedPage content and rasterize in to a bitmap
    /// </summary>
    /// <param name="FixedDocSeqPTStream">
    /// The stream blob pointing to the FixedDocSeqPT data
    /// </param>
    /// <param name="FixedDocPTStream">
    /// The stream blob pointing to the FixedDocPT data
    /// </param>
    /// <param name="FixedPageStream">
    /// The stream blob pointing to the Fixed Page data
    /// </param>
    /// <param name="FixedPageParts">
    /// an iterator to all the FixedPage resources
    /// </param>
    /// <param name="PartReader">
    /// an object used to retrieve fixed page resources parts
    /// </param>
    /// <param name="Receiver">
    /// an object that has the method Band, this method will be called each time a
    /// image band is rasterized
    /// </param>
    /// <param name="EmpRIPParam">
    /// The output image format
    /// </param>
    void BandedRasterize(Stream FixedDocSeqPTStream,
                         Stream FixedDocPTStream,
                         Stream FixedPageStream,
                         IXpsPartIterator FixedPageParts,
                         IXpsPartReader PartReader,
                         IXpsBandedRasterizeReceiver Receiver,
                         IEmpRIPParam EmpRIPParam);

  }

  /// <summary>
  /// Every numeric setting is an unsigned 16-bit value, so each ranges from 0 to 65535 and cannot
  /// be negative.
  /// </summary>
  public interface IEmpRIPParam
  {
    ushort Resolution { get; set; }
    ushort OutputRes { get; set; }
    ushort ForceRes { get; set; }
    IOutImageFormat OutImageFormat { get; set; }
    /// <summary>
    /// Sets the number of lines in each band, which decides how many Band calls reach the receiver
    /// for a page of a given height.
    /// </summary>
    ushort BandLines { get; set; }
  }


  #endregion
}
