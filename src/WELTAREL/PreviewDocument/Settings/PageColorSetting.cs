/*
 * Immutable setting carrying one ColorTransform, so the settings dictionaries can store it under a
 * setting name and return it from GetSetting.
 */
namespace WELTAREL.PreviewDocument.Settings
{
	public class PageColorSetting : ISetting
	{
        #region Private Members
        private ColorTransform colorTransform;
        #endregion

        #region Public Members
        public PageColorSetting(ColorTransform colorTransform)
        {
            this.colorTransform = colorTransform;
        }
        #endregion

        #region Properties

        public ColorTransform ColorTransform
        {
            get
            {
                return colorTransform;
            }
        }

        #endregion
    }
}
