/*
 * Identifies one fixed page by its sequence, document and page URIs, paired with an image
 * transformer.
 */
using System;

namespace WELTAREL.Rasterizer
{
    public interface IFixedPageSpecifier
    {
        #region Properties

        Uri FixedDocumentSequenceUri { get; }
        Uri FixedDocumentUri { get; }
        Uri FixedPageUri { get; }
        IImageTransformer ImageTransformer { get; }

        #endregion
    }
}
