using System;

namespace DeviceWarnings2
{
    internal partial class BoundingBox
    {
        /// <summary>
        /// Rotates a point about the origin by the given angle in radians.
        /// </summary>
        private static void RotatePoint(double radians, PointD point, out PointD rotatedPoint)
        {
            double cos = Math.Cos(radians);
            double sin = Math.Sin(radians);
            rotatedPoint = new PointD(point.X * cos - point.Y * sin, point.X * sin + point.Y * cos);
        }
    }
}
