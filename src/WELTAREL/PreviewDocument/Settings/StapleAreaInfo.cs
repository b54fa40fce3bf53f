using System.Windows;

namespace WELTAREL.PreviewDocument.Settings
{	/// <summary>
/// Stores information that describes an area where staples are located
/// </summary>
	public class StapleAreaInfo
	{
    #region Private Members
        private Point position;
        private double width;
        private double height;
        /// <summary>
        /// The unit of the angle, degrees or radians, is set by the producer and is not fixed here.
        /// </summary>
        private double orientationAngle;
        private StapleInfo stapleInfo; 
        #endregion

    #region Public Members
        /// <summary>
        /// Width and height are stored independently of stapleInfo, so the two length values may
        /// disagree; nothing here checks them against each other.
        /// </summary>
        public StapleAreaInfo(Point position, double width,double height,double orientationAngle, StapleInfo stapleInfo)
		{
            this.position = position;
            this.width = width; // the width of the staple 
            this.height = height; // the length of the staple
            this.orientationAngle = orientationAngle; // the angle at which the staple is placed on the page
            this.stapleInfo = stapleInfo; // information about the position of the staple and its length
        }
    #endregion
        #region Properties
        
        /// <summary>
        /// The position of the staple
        /// </summary>
        public Point Position
        {
            get
            {
                return this.position;
            }
        }


        /// <summary>
        /// The width of the staple 
        /// </summary>
        public double Width
        {
            get
            {
                return this.width; 
            }
        }

        /// <summary>
        /// The length of the staple
        /// </summary>
        public double Height
        {
            get
            {
                return this.height; 
            }
        }

        /// <summary>
        /// The angle at which the staple is placed on the page
        /// </summary>
        public double OrientationAngle
        {
            get
            {
                return orientationAngle;
            }
        }


        /// <summary>
        /// information about the position of the staple and its length
        /// </summary>
        public StapleInfo StapleInfo
        {
            get
            {
                return this.stapleInfo; 
            }
        }


        #endregion


    }
}
