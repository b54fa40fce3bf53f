using System;

namespace PrintTicketLib.KMGraphicsTypes {

#region RectD class (from KMGraphicsTypes.cs)

//==============================================================
/// <summary>
/// This class emulate the functionality of System::Drawing::RectangleF class
/// </summary>
public class RectD
{
    private double x;

    public double X
    {
        get
        {
            return this.x;
        }
        set
        {
            this.x = value;
        }
    }

    private double y;

    public double Y
    {
        get
        {
            return this.y;
        }
        set
        {
            this.y = value;
        }
    }

    private double width;

    public double Width
    {
        get
        {
            return this.width;
        }
        set
        {
            this.width = value;
        }
    }

    private double height;

    public double Height
    {
        get
        {
            return this.height;
        }
        set
        {
            this.height = value;
        }
    }

    /// <summary>
    ///constructor
    /// </summary>
    public RectD()
    {
        this.X = 0;
        this.Y = 0;
        this.Width = 0;
        this.Height = 0;
    }

    /// <summary>
    /// constructor
    /// </summary>
    public RectD(double x, double y, double width, double height)
    {
        this.X = x;
        this.Y = y;
        this.Width = width;
        this.Height = height;
    }

    /// <summary>
    /// constructor
    /// </summary>
    public RectD(ref PointD location, ref SizeD size)
    {
        X = location.X;
        Y = location.Y;
        Width = size.Width;
        Height = size.Height;
    }

    /// <summary>
    /// returns a copy of a RectD object
    /// </summary>
    public RectD Clone()
    {
        return new RectD(this.X, this.Y, this.Width, this.Height);
    }

    /// <summary>
    /// Gets a PointD representing the upper-left corner of RectD. 
    /// </summary>
    public void GetLocation(ref PointD point)
    {
        point.X = X;
        point.Y = Y;
    }

    /// <summary>
    /// Gets a SizeD value representing the size of this RectD. 
    /// </summary>
    public void GetSize(ref SizeD size)
    {
        size.Width = Width;
        size.Height = Height;
    }

    /// <summary>
    /// Gets a RectD value representing the value of this RectD. 
    /// </summary>
    public void GetBounds(ref RectD rect)
    {
        rect.X = X;
        rect.Y = Y;
        rect.Width = Width;
        rect.Height = Height;
    }

    /// <summary>
    /// Return left of RectD rectangle.
    /// </summary>

    public double GetLeft()
    {
        return this.X;
    }


    /// <summary>
    /// Return top of RectD rectangle.
    /// </summary>

    public double GetTop()
    {
        return this.Y;
    }

    /// <summary>
    /// Return right of RectD rectangle.
    /// </summary>

    public double GetRight()
    {
        return this.X + this.Width;
    }

    /// <summary>
    /// Return bottom of RectD rectangle.
    /// </summary>

    public double GetBottom()
    {
        return this.Y + this.Height;
    }

    /// <summary>
    /// Determines whether RectD's width or height are zero
    /// </summary>
    public bool IsEmptyArea()
    {
        return IsEmptyArea(Width, Height);
    }

    /// <summary>
    /// Determines if width of height is zero
    /// </summary>
    public bool IsEmptyArea(double Width, double Height)
    {
        // Widths and heights at or below Epsilon count as empty, so a zero or negative extent
        // gives true, and so does the result of two rectangles that do not overlap.
        return Width <= double.Epsilon || Height <= double.Epsilon;
    }

    /// <summary>
    /// Determines if width of height is zero
    /// </summary>
    public bool IsEmptyArea(float Width, float Height)
    {
        // Same rule as the double overload, tested against float.Epsilon.
        return Width <= float.Epsilon || Height <= float.Epsilon;
    }

    /// <summary>
    /// Determines if width of height is zero
    /// </summary>
    public bool IsEmptyArea(int Width, int Height)
    {
        // Only an exact zero counts as empty here; a negative width or height returns false.
        return Width == 0 || Height == 0;
    }

    /// <summary>
    /// Determines whether RectD has the samelocation and size of the rect.
    /// </summary>
    public bool Equals(ref RectD rect)
    {
        // Exact floating-point comparison, so values that differ by rounding alone compare
        // unequal.
        return X == rect.X && Y == rect.Y && Width == rect.Width && Height == rect.Height;
    }

    /// <summary>
    /// Determines if a rectangule contains(x,y) if x,y is within the rectangle.
    /// </summary>
    public bool Contains(double x, double y)
    {
        // Left and top edges are inclusive, right and bottom exclusive: for X=0 and Width=10, x=0
        // is inside and x=10 is not.
        return x >= X && x < X + Width && y >= Y && y < Y + Height;
    }

    /// <summary>
    /// Determines if the specified point is contained within this Rectangle structure.
    /// </summary>
    public bool Contains(ref PointD pt)
    {
        return Contains(pt.X, pt.Y);
    }

    /// <summary>
    /// Determines if the rectangular region represented by rect is entirely contained within the rectangular region represented by this Rectangle structure.
    /// </summary>
    public bool Contains(ref RectD rect)
    {
        // All four edges are inclusive, so a rectangle contains itself and any rectangle sharing
        // its edges.
        return
            X <= rect.X && rect.GetRight() <= GetRight() &&
            Y <= rect.Y && rect.GetBottom() <= GetBottom();
    }

    /// <summary>
    /// Enlarges this RectD by the specified amount.
    /// </summary>
    public void Inflate(double dx, double dy)
    {
        // The rectangle grows on both sides, so the size changes by twice the amount: Width 10
        // with dx 2 becomes Width 14 with X moved left by 2. Negative amounts shrink it.
        this.X -= dx;
        this.Y -= dy;
        Width = Width + 2 * dx;
        Height = Height + 2 * dy;
    }

    /// <summary>
    /// Enlarges this RectD by the specified point.
    /// </summary>
    public void Inflate(ref PointD point)
    {
        Inflate(point.X, point.Y);
    }

    /// <summary>
    /// Determines whether the intersection of this RectD and the specified RectD is not empty.
    /// </summary>
    public bool Intersect(ref RectD rect)
    {
        // The result is written into a temporary copy, so this rectangle is left unchanged and
        // only the bool is reported.
        RectD record = new RectD(X, Y, Width, Height);
        return Intersect(ref record, ref record, ref rect);
    }

    /// <summary>
    /// Returns the intersection of two Rectangle structures.
    /// </summary>
    public static bool Intersect(ref RectD c, ref RectD a, ref RectD b)
    {
        // c may be the same object as a or b, so all four edges are read before c is written.
        double right = Math.Min(a.GetRight(), b.GetRight());
        double bottom = Math.Min(a.GetBottom(), b.GetBottom());
        double left = Math.Max(a.GetLeft(), b.GetLeft());
        double top = Math.Max(a.GetTop(), b.GetTop());

        c.X = left;
        c.Y = top;
        // With no overlap the width or height comes out zero or negative, and IsEmptyArea then
        // reports false.
        c.Width = right - left;
        c.Height = bottom - top;

        return !c.IsEmptyArea();
    }

    /// <summary>
    /// Determines if this rectangle intersects with rect.
    /// </summary>
    public bool IntersectsWith(ref RectD rect)
    {
        // Strict comparisons, so rectangles that only touch along an edge do not count as
        // intersecting.
        return GetLeft() < rect.GetRight() &&
               GetTop() < rect.GetBottom() &&
               GetRight() > rect.GetLeft() &&
               GetBottom() > rect.GetTop();
    }

    /// <summary>
    /// Creates a Rectangle structure that contains the union of two Rectangle structures.
    /// </summary>
    public static bool Union(ref RectD c, ref RectD a, ref RectD b)
    {
        // As in Intersect, all edges are read before c is written, so c may alias a or b.
        double right = Math.Max(a.GetRight(), b.GetRight());
        double bottom = Math.Max(a.GetBottom(), b.GetBottom());
        double left = Math.Min(a.GetLeft(), b.GetLeft());
        double top = Math.Min(a.GetTop(), b.GetTop());

        c.X = left;
        c.Y = top;
        c.Width = right - left;
        c.Height = bottom - top;

        // The result is the bounding box of both rectangles and so also covers the gap between
        // them when they are apart.
        return !c.IsEmptyArea();
    }

    /// <summary>
    /// Adjusts the location of this rectangle by the specified amount.
    /// </summary>
    public void Offset(ref PointD point)
    {
        Offset(point.X, point.Y);
    }

    /// <summary>
    /// Adjusts the location of this rectangle by the specified amount.
    /// </summary>
    public void Offset(double dx, double dy)
    {
        this.X += dx;
        this.Y += dy;
    }
}
#endregion

}
