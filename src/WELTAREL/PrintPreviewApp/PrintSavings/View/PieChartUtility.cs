using System;
using System.Windows;

namespace WELTAREL.PrintPreviewApp.PrintSavings.View
{
    /// <summary>
    /// Helper that turns a pie slice angle into a point on the chart's circle.
    /// </summary>
    public static class PieChartUtility
    {
        #region Public Static Methods

        /// <summary>
        /// Computes the cartesian coordinate using the specified angle and radius.
        /// </summary>
        /// <param name="angle">The angle.</param>
        /// <param name="radius">The radius.</param>
        public static Point ComputeCartesianCoordinate(double angle, double radius)
        {
            // convert to radians
            double angleRad = (Math.PI / 180.0) * (angle - 90);

            // Because of the 90 degree shift, angle 0 lies at the top of the circle, and angles
            // grow clockwise in screen coordinates. For example, angle 90 with radius 10 gives
            // (10, 0).
            double x = radius * Math.Cos(angleRad);
            double y = radius * Math.Sin(angleRad);

            return new Point(x, y);
        }

        #endregion
    }
}
