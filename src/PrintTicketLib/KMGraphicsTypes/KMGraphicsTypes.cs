/*
 * Mutable size and point types with double components. Both are classes, so variables hold
 * references. Their + and - operators combine components pairwise into new instances, and their
 * Equals methods compare components with exact double equality.
 */
namespace PrintTicketLib.KMGraphicsTypes
{
    #region Graphics 

    public class SizeD
    {
        #region trivial accessors

        public double Width
        {
            set
            {
                width = value;
            }
            get
            {
                return width;
            }
        }
        public double Height
        {
            set
            {
                height = value;
            }
            get
            {
                return height;
            }
        }

        #endregion

        #region Structors
        public SizeD()
        {
            Width = 0;
            Height = 0;
        }
        /// <summary>
        /// This copy constructor only reads its ref parameter. The new instance gets its own
        /// values, so later changes to either object do not affect the other.
        /// </summary>
        public SizeD(ref SizeD size)
        {
            Width = size.Width;
            Height = size.Height;
        }
        public SizeD(double width, double height)
        {
            Width = width;
            Height = height;
        }
        #endregion
        #region operator overrides
        /// <summary>
        /// Each operator builds a new SizeD and changes neither operand. For example, (3,4) + (1,2)
        /// gives (4,6).
        /// </summary>
        public static SizeD operator +(SizeD a, SizeD b)
        {
            return new SizeD(a.Width + b.Width, a.Height + b.Height);
        }
        public static SizeD operator -(SizeD a, SizeD b)
        {
            return new SizeD(a.Width - b.Width, a.Height - b.Height);
        }
        #endregion

        /// <summary>
        /// This overload takes a SizeD and does not override object.Equals. Collections and ==
        /// therefore still compare by reference identity.
        /// </summary>
        public bool Equals(SizeD sz)
        {
            return (Width == sz.Width) && (Height == sz.Height);
        }
        /// <summary>
        /// A size is empty only when both sides are exactly 0; a size of (0, 5) is not empty.
        /// </summary>
        public bool Empty()
        {
            return (Width == 0) && (Height == 0);
        }

        #region private variables

        private double width;
        private double height;

        #endregion
    }

    public class PointD
    {
        #region trivial accessors

        public double X
        {
            set
            {
                x = value;
            }
            get
            {
                return x;
            }
        }
        public double Y
        {
            set
            {
                y = value;
            }
            get
            {
                return y;
            }
        }

        #endregion

        #region Structors
        public PointD()
        {
            X = 0;
            Y = 0;
        }
        public PointD(ref PointD point)
        {
            X = point.X;
            Y = point.Y;
        }
        /// <summary>
        /// Turns a size into a point by taking Width as X and Height as Y.
        /// </summary>
        public PointD(ref SizeD size)
        {
            X = size.Width;
            Y = size.Height;
        }
        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }
        #endregion

        #region operator overrides
        public static PointD operator +(PointD a, PointD b)
        {
            return new PointD(a.X + b.X, a.Y + b.Y);
        }
        public static PointD operator -(PointD a, PointD b)
        {
            return new PointD(a.X - b.X, a.Y - b.Y);
        }
        #endregion

        /// <summary>
        /// Uses the same exact-match rule as SizeD.Equals, and likewise overloads rather than
        /// overrides object.Equals.
        /// </summary>
        public bool Equals(PointD point)
        {
            return (X == point.X) && (Y == point.Y);
        }


        #region private variables

        private double x;
        private double y;

        #endregion
    }
    #endregion  // Graphics  

}
