/*
 * Provides a double-precision point and a box with left, top, right and bottom edges that can be
 * rotated and shifted in place. Rotate maps each of the four corners through RotatePoint and
 * replaces the edges with the bounds of the results. Translate adds an offset to each edge.
 */
using System;
using System.Collections.Generic;

namespace DeviceWarnings2
{
    /// <summary>
    /// A point with double precision coordinates
    /// </summary>
    internal struct PointD
    {
        public double X;
        public double Y;

        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// An axis aligned rectangle that can be rotated and translated
    /// </summary>
    internal partial class BoundingBox
    {
        public double Left;
        public double Top;
        public double Right;
        public double Bottom;

        public BoundingBox(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        /// <summary>
        /// Rotates the corners of the box and takes the bounds of the rotated corners
        /// </summary>
        /// <param name="rotationAngle">angle in degrees</param>
        public void Rotate(int rotationAngle)
        {
            // Converts degrees to radians; for example, 90 gives pi/2, about 1.5708.
            double radians = rotationAngle * Math.PI / 180d;
            // All four corners are needed because, after rotation, any of them can be the extreme
            // in either axis.
            PointD[] corners = new PointD[] { new PointD(Left, Top), new PointD(Left, Bottom), new PointD(Right, Top), new PointD(Right, Bottom) };
            List<PointD> rotatedCorners = new List<PointD>();
            PointD rotatedCorner;
            foreach (PointD corner in corners)
            {
                RotatePoint(radians, corner, out rotatedCorner);
                rotatedCorners.Add(rotatedCorner);
            }

            // Infinite starting values make the first corner set both the minimum and the maximum.
            PointD minimum = new PointD(double.PositiveInfinity, double.PositiveInfinity);
            PointD maximum = new PointD(double.NegativeInfinity, double.NegativeInfinity);
            foreach (PointD point in rotatedCorners)
            {
                if (point.X < minimum.X)
                {
                    minimum.X = point.X;
                }
                if (point.Y < minimum.Y)
                {
                    minimum.Y = point.Y;
                }
                if (point.X > maximum.X)
                {
                    maximum.X = point.X;
                }
                if (point.Y > maximum.Y)
                {
                    maximum.Y = point.Y;
                }
            }
            // Taking the min and max keeps Left <= Right and Top <= Bottom; for example, rotated X
            // values -1, 0, 2 and 1 give Left -1 and Right 2.
            Left = minimum.X;
            Top = minimum.Y;
            Right = maximum.X;
            Bottom = maximum.Y;
        }

        /// <summary>
        /// Edges are shifted without bounds checks, and the width and height stay the same.
        /// </summary>
        public void Translate(double offsetX, double offsetY)
        {
            Left += offsetX;
            Right += offsetX;
            Top += offsetY;
            Bottom += offsetY;
        }
    }
}
