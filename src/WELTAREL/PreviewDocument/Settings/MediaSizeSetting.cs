/*
 * Wraps print ticket media size data plus an orientation and derives sizes from them. Width and
 * height come from the data in microns. Every Effective member swaps them unless the orientation
 * is Portrait, and EffectiveMediaSize also converts microns to WPF device-independent pixels.
 * Equality and hashing use only the media size name, so two settings with the same name but
 * different orientations count as equal.
 */
using System;
using System.Windows;
using PrintTicketLib.Device.PrintSettingsData;

namespace WELTAREL.PreviewDocument.Settings
{
    public class MediaSizeSetting : ISetting
    {
        private PageMediaSizeData _mediaSizePTData;
        private OrientationEnum _mediaOrientation;

        public MediaSizeSetting(PageMediaSizeData mediaSizePTData, OrientationEnum mediaOrientation)
        {
            _mediaSizePTData = mediaSizePTData;
            _mediaOrientation = mediaOrientation;
        }

        public PageMediaSizeData MediaSizePTData
        {
            get
            {
                return _mediaSizePTData;
            }
        }

        public OrientationEnum MediaOrientation
        {
            get
            {
                return _mediaOrientation;
            }
        }

        public string MediaSizeName
        {
            get { return _mediaSizePTData.PageMediaSize; }
        }

        public string MediaSizeNamespace
        {
            get { return _mediaSizePTData.Namespace; }
        }

        /// <summary>
        /// For example, portrait media of 210000 by 297000 microns gives about 793.7 by 1122.5
        /// pixels; any other orientation returns about 1122.5 by 793.7.
        /// </summary>
        public Size EffectiveMediaSize
        {
            get
            {
                if (_mediaOrientation == OrientationEnum.Portrait)
                    return new Size(MicronToPixel(_mediaSizePTData.PageMediaSizeWidth),
                                        MicronToPixel(_mediaSizePTData.PageMediaSizeHeight));
                else
                    return new Size(MicronToPixel (_mediaSizePTData.PageMediaSizeHeight),
                                        MicronToPixel (_mediaSizePTData.PageMediaSizeWidth));
            }
        }

        /// <summary>
        /// Applies the same width and height swap as EffectiveMediaSize but with no conversion, so
        /// the value stays an int in microns.
        /// </summary>
        public int EffectiveMediaSizeWidthInMicrons
        {
            get
            {
                if (_mediaOrientation == OrientationEnum.Portrait)
                    return _mediaSizePTData.PageMediaSizeWidth;
                else
                    return _mediaSizePTData.PageMediaSizeHeight;
            }
        }

        public int EffectiveMediaSizeHeightInMicrons
        {
            get
            {
                if (_mediaOrientation == OrientationEnum.Portrait)
                    return _mediaSizePTData.PageMediaSizeHeight;
                else
                    return _mediaSizePTData.PageMediaSizeWidth;
            }
        }

        /// <summary>
        /// Raw width from the data, whatever the orientation.
        /// </summary>
        public int MediaSizeWidthInMicrons
        {
            get
            {
                return _mediaSizePTData.PageMediaSizeWidth;
            }
        }

        public int MediaSizeHeightInMicrons
        {
            get
            {
                return _mediaSizePTData.PageMediaSizeHeight;
            }
        }

        private static double MicronToPixel(int micron)
        {
            // The factor is 96 pixels per inch divided by 25.4 mm per inch and by 1000 microns per
            // mm. Because 25.4 is a double, the factor is computed in floating point and is not
            // truncated. For example, 1000 microns gives about 3.78 pixels.
            return micron * (96 / 25.4 / 1000);
        }

        
        public bool IsTabPaperSize
        {
            get
            {
                return _mediaSizePTData.IsTabPaperSize;
            }
        }

        #region オーバーライド
        public override bool Equals(object obj)
        {
            return obj != null &&
                    obj.GetType() == GetType() &&
                    ((MediaSizeSetting)obj).MediaSizeName.Equals(MediaSizeName);
        }

        public override int GetHashCode()
        {
            // Built from the same name that Equals compares, so settings that are equal get equal
            // hash codes.
            return GetType().GetHashCode() ^ MediaSizeName.GetHashCode();
        }
        #endregion
    }
}
