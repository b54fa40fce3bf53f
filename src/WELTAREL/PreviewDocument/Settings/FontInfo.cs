/*
 * Immutable font description holding a name, a size and a style, all set in the constructor.
 */
namespace WELTAREL.PreviewDocument.Settings
{	/// <summary>
/// Carries information about a specific font such as the font neme/size/style
/// </summary>
	public class FontInfo
	{
        #region Private Members
        private string fontName;

		/// <summary>
		/// A whole-number size; this class attaches no unit to it.
		/// </summary>
		private int fontSize;
        
        private FontStyleEnum fontStyle;
		#endregion

        #region Public Members
		/// <summary>
		/// Values are stored as given, so a null name or a zero or negative size is not rejected
		/// here.
		/// </summary>
		public FontInfo(string fontName, int fontSize, FontStyleEnum fontStyle)
		{
			this.fontName = fontName;
			this.fontSize = fontSize;
			this.fontStyle = fontStyle;
		}

        #endregion
        #region Properties

        public string FontName 
		{
			get
			{
				return fontName;
			}
		}

		public int FontSize
		{
			get
			{
				return fontSize;
			}
		}

        public FontStyleEnum FontStyle
        {
            get
            {
                return fontStyle; 
            }

        }
        #endregion
    }
}
