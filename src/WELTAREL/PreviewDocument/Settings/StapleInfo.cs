/*
 * Immutable staple description holding a position and a length, both set once in the constructor.
 * StapleAreaInfo keeps one of these alongside the area's own size and angle.
 */
using System.Windows;

namespace WELTAREL.PreviewDocument.Settings
{	/// <summary>
/// Stores information about a staple setting
/// </summary>
	public class StapleInfo
	{
        #region Private Members
        private Point staplePosition;
        private double stapleLength;
        #endregion

        #region Public Members
		public StapleInfo(Point position, double length)
		{
            this.staplePosition = position;
            this.stapleLength = length;
        }
        #endregion
        #region Properties

        public Point Position
        {
            get
            {
                return staplePosition;
            }
        }

        public double Length
        {
            get
            {
                return stapleLength;
            }
        }


        #endregion


    }
}
