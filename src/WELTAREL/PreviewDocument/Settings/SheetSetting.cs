/*
 * Immutable paper description holding size, media type, weight range, colour and orientation, all
 * fixed in the constructor and read through getters. It holds no link to a sheet; where it applies
 * depends on which settings dictionary stores it, and GetSetting falls back to the parent handler
 * when a level lacks it.
 */
using System.Windows;

namespace WELTAREL.PreviewDocument.Settings
{	/// <summary>
/// This setting class reprsents the default papersize setting for the document
/// </summary>
	public class SheetSetting : ISetting
	{
        #region Private Members
        /// <summary>
        /// System.Windows.Size rejects negative width or height, so this size is never negative.
        /// </summary>
        private Size sheetSize;
        private MediaTypeEnum mediaType;
        private PaperWeightEnum paperWeight;
        private PaperColorEnum paperColor;
        /// <summary>
        /// An unset OrientationEnum value is Portrait, value zero.
        /// </summary>
        private OrientationEnum orientation;
        #endregion

        #region Public Members
        public SheetSetting(Size size, MediaTypeEnum mediaType, PaperWeightEnum paperWeight,PaperColorEnum paperColor,OrientationEnum orientation)
        {
            this.sheetSize = size;
            this.mediaType = mediaType;
            this.paperWeight = paperWeight;
            this.paperColor = paperColor;
            this.orientation = orientation;
        }
        #endregion

        #region Properties

        public Size Size
        {
            get
            {
                return sheetSize;
            }
        }

        public MediaTypeEnum MediaType
        {
            get
            {
                return mediaType;
            }
        }

        public PaperWeightEnum PaperWeight
        {
            get
            {
                return paperWeight;
            }
        }
        public PaperColorEnum PaperColor
        {
            get
            {
                return paperColor;
            }
        }
        public OrientationEnum Orientation
        {
            get
            {
                return orientation;
            }
        }
        #endregion
    }
}
