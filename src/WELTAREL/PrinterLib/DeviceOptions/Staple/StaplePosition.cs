/*
 * Holds one staple placement: an orientation type, an angle and three points, all fixed at
 * construction and exposed through read-only properties that have no setters.
 */
namespace WELTAREL.PrinterLib.DeviceOptions.Staple
{
    /// <summary>
    /// This struct contains the information of Staple position and staple orientation(orientation type and orientation angle).
    /// </summary>
    public class StaplePosition
    {
        private EStapleOrientationType orientationType;
        /// <summary>
        /// Kept as the double passed in; no unit conversion or range check is applied here.
        /// </summary>
        private double orientationAngle;
        private StaplePoint pointA;
        private StaplePoint pointB;
        private StaplePoint pointC;

        public EStapleOrientationType OrientationType
        {
            get { return orientationType; }
        }

        public double OrientationAngle
        {
            get { return orientationAngle; }
        }

        public StaplePoint PointA
        {
            get { return pointA; }
        }

        public StaplePoint PointB
        {
            get { return pointB; }
        }

        public StaplePoint PointC
        {
            get { return pointC; }
        }

        /// <summary>
        /// Stores the arguments exactly as given, with no checks, so null points are kept
        /// unchanged.
        /// </summary>
        public StaplePosition(EStapleOrientationType orientationType,
            double orientationAngle, StaplePoint pointA, StaplePoint pointB, StaplePoint pointC)
        {
            this.orientationType = orientationType;
            this.orientationAngle = orientationAngle;
            this.pointA = pointA;
            this.pointB = pointB;
            this.pointC = pointC;
        }
    }
}
