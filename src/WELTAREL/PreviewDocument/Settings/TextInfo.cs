/*
 * Immutable piece of fixed text to draw, made of the string, a FontInfo, a position and an
 * orientation, all set in the constructor with no checks.
 */
using System.Windows;

namespace WELTAREL.PreviewDocument.Settings
{	/// <summary>
/// Represents a static text 
/// </summary>
	public class TextInfo
	{
        #region Private Members
        private string text;

        /// <summary>
        /// FontInfo has only getters, so one instance can be shared by several texts without one
        /// changing another.
        /// </summary>
        private FontInfo textFont;     
   
        /// <summary>
        /// Point is a struct, so this is a copy of the caller's point.
        /// </summary>
        private Point textPosition;

        private TextOrientationEnum textOrientation;
        
        #endregion

        #region Public Members
		
		public TextInfo(string text, FontInfo textFont, Point textPosition, TextOrientationEnum textOrientation)
		{
            this.text = text;
            this.textFont = textFont;
            this.textPosition = textPosition;
            this.textOrientation = textOrientation;
		}

        #endregion
        #region Properties

        /// <summary>
        /// The text in question
        /// </summary>
        public string Text
        {
            get
            {
                return text;
            }
        }

        /// <summary>
        /// The font of the text
        /// </summary>
        public FontInfo TextFont
        {
            get
            {
                return textFont; 
            }
        }

        public Point TextPosition
        {
            get
            {
                return textPosition;
            }
        }

        public TextOrientationEnum TextOrientation
        {
            get
            {
                return textOrientation;
            }
        }


        #endregion


    }
}
