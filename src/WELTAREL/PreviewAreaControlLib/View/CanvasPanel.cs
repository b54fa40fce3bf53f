/*
 * Lays out children as a row (Horizontal) or a column (Vertical, the default), with each child
 * following the one before it. A child's attached Left, Top, Right or Bottom values can push it
 * further along or offset it across the flow. Left and Top take precedence: when either is set,
 * Right and Bottom are ignored. Measuring walks children in collection order, while arranging
 * walks them in the order GetSortedChildren gives: sorted by absolute position, with unpositioned
 * children last. Both passes keep a running size that each child extends and return that content
 * extent.
 */
namespace WELTAREL.PreviewAreaControlLib.View
{
    using Localization;

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;

    public class CanvasPanel : Panel
    {
        public static readonly DependencyProperty LeftProperty;
        public static readonly DependencyProperty TopProperty;
        public static readonly DependencyProperty RightProperty;
        public static readonly DependencyProperty BottomProperty;

        public static readonly DependencyProperty OrientationProperty;

        static CanvasPanel()
        {
            // Each attached edge defaults to NaN, which every layout method reads as unset.
            // AffectsParentMeasure makes a change on a child remeasure this panel.
            LeftProperty = DependencyProperty.RegisterAttached(StringResources.bbc(),
                typeof(Double), 
                typeof(CanvasPanel),
                new FrameworkPropertyMetadata(
                    Double.NaN,
                    FrameworkPropertyMetadataOptions.AffectsParentMeasure,
                    new PropertyChangedCallback(OnPositionChanged)
                ));

            TopProperty = DependencyProperty.RegisterAttached(StringResources.Έ(),
                typeof(Double),
                typeof(CanvasPanel),
                new FrameworkPropertyMetadata(
                    Double.NaN,
                    FrameworkPropertyMetadataOptions.AffectsParentMeasure,
                    new PropertyChangedCallback(OnPositionChanged)
                ));

            RightProperty = DependencyProperty.RegisterAttached(StringResources.Ή(),
                typeof(Double),
                typeof(CanvasPanel),
                new FrameworkPropertyMetadata(
                    Double.NaN,
                    FrameworkPropertyMetadataOptions.AffectsParentMeasure,
                    new PropertyChangedCallback(OnPositionChanged)
                ));

            BottomProperty = DependencyProperty.RegisterAttached(StringResources.Ί(),
                typeof(Double),
                typeof(CanvasPanel),
                new FrameworkPropertyMetadata(
                    Double.NaN,
                    FrameworkPropertyMetadataOptions.AffectsParentMeasure,
                    new PropertyChangedCallback(OnPositionChanged)
                ));

            // The default is Vertical, so children stack top to bottom unless Horizontal is set.
            OrientationProperty = DependencyProperty.Register(
                StringResources.Ό(),
                typeof(Orientation),
                typeof(CanvasPanel),
                new FrameworkPropertyMetadata(
                    Orientation.Vertical,
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    OnPositionChanged
                ));
        }

        #region Attached Properties

        public static double GetLeft(UIElement element)
        {
            return (double)element.GetValue(LeftProperty);
        }

        public static void SetLeft(UIElement element, double value)
        {
            element.SetValue(LeftProperty, value);
        }

        public static double GetTop(UIElement element)
        {
            return (double)element.GetValue(TopProperty);
        }

        public static void SetTop(UIElement element, double value)
        {
            element.SetValue(TopProperty, value);
        }

        public static double GetRight(UIElement element)
        {
            return (double)element.GetValue(RightProperty);
        }

        public static void SetRight(UIElement element, double value)
        {
            element.SetValue(RightProperty, value);
        }

        public static double GetBottom(UIElement element)
        {
            return (double)element.GetValue(BottomProperty);
        }

        public static void SetBottom(UIElement element, double value)
        {
            element.SetValue(BottomProperty, value);
        }

        #endregion
        private static void OnPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            switch (Orientation)
            {
                case Orientation.Horizontal:
                    return MeasureHorizontal(constraint);

                case Orientation.Vertical:
                    return MeasureVertical(constraint);

                default:
                    // Reached only for a value outside the two enum members; the constraint is
                    // returned unchanged.
                    return constraint;
            }
        }

        /// <summary>
        /// Orders positions along the panel's orientation first, then across it. Returns 0 only
        /// when both coordinates are equal; SortedList treats that as a duplicate key.
        /// </summary>
        private class PositionComparer : IComparer<Point>
        {
            private readonly Orientation orientation;

            public PositionComparer(Orientation orientation)
            {
                this.orientation = orientation;
            }

            /// <summary>
            /// In Vertical mode X and Y are swapped first, so Y decides and X only breaks ties.
            /// Example: in Vertical, (5, 10) against (0, 20) becomes (10, 5) against (20, 0) and
            /// returns -1.
            /// </summary>
            public int Compare(Point a, Point b)
            {
                if (orientation == Orientation.Vertical)
                {
                    a = new Point(a.Y, a.X);
                    b = new Point(b.Y, b.X);
                }
                if (a.X < b.X || (a.X == b.X && a.Y < b.Y))
                {
                    return -1;
                }
                else if (a.X > b.X || (a.X == b.X && a.Y > b.Y))
                {
                    return 1;
                }

                return 0;
            }
        }

        /// <summary>
        /// Sums the widths of the children in collection order and keeps the tallest height; the
        /// constraint is not used.
        /// </summary>
        private Size MeasureHorizontal(Size constraint)
        {
            var size = new Size(0, 0);

            foreach (UIElement child in InternalChildren)
            {
                // Infinite space lets each child report its natural size in DesiredSize, which all
                // later steps rely on.
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                var left   = (double)child.GetValue(LeftProperty);
                var top    = (double)child.GetValue(TopProperty);
                var right  = (double)child.GetValue(RightProperty);
                var bottom = (double)child.GetValue(BottomProperty);

                // By default a child sits right after the previous ones, so the running width
                // grows by its width.
                var width  = size.Width + child.DesiredSize.Width;
                var height = Math.Max(size.Height, child.DesiredSize.Height);

                if (!double.IsNaN(left) || !double.IsNaN(top))
                {
                    if (!double.IsNaN(left))
                    {
                        // Left counts only when it lies beyond the running width, so it can push a
                        // child right but never back over earlier ones. Example: with a running
                        // width of 100 and a child 30 wide, Left 150 gives 180, while Left 50
                        // keeps the default 130.
                        if (left > size.Width)
                        {
                            width = left + child.DesiredSize.Width;
                        }
                    }

                    if (!double.IsNaN(top))
                    {
                        // Top is an offset from 0, not from earlier children, so it raises the
                        // height only when top plus the child's height exceeds it.
                        if (top > 0)
                        {
                            height = Math.Max(size.Height, top + child.DesiredSize.Height);
                        }
                    }
                }
                else if (!double.IsNaN(right) || !double.IsNaN(bottom))
                {
                    // The child's left edge is Right minus its width, and it must lie past the
                    // running width; the right edge then becomes the width. Example: with a width
                    // of 100 and a child 30 wide, Right 200 gives 200.
                    if (!double.IsNaN(right))
                    {
                        if (right - child.DesiredSize.Width > size.Width)
                        {
                            width = right;
                        }
                    }

                    if (!double.IsNaN(bottom))
                    {
                        // The bottom edge itself replaces the default maximum whenever it exceeds
                        // the running height.
                        if (bottom > size.Height)
                        {
                            height = bottom;
                        }
                    }
                }

                size.Width  = width;
                size.Height = height;
            }

            return size;
        }

        /// <summary>
        /// Mirrors MeasureHorizontal with the axes swapped. Heights add up down the column and
        /// widths take the maximum. Top and Bottom act along the flow, while Left and Right are
        /// offsets from 0.
        /// </summary>
        private Size MeasureVertical(Size constraint)
        {
            var size = new Size(0, 0);

            foreach (UIElement child in InternalChildren)
            {
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                var left   = (double)child.GetValue(LeftProperty);
                var top    = (double)child.GetValue(TopProperty);
                var right  = (double)child.GetValue(RightProperty);
                var bottom = (double)child.GetValue(BottomProperty);

                var width  = Math.Max(size.Width, child.DesiredSize.Width);
                var height = size.Height + child.DesiredSize.Height;

                if (!double.IsNaN(left) || !double.IsNaN(top))
                {
                    if (!double.IsNaN(left))
                    {
                        if (left > 0)
                        {
                            width = Math.Max(size.Width, left + child.DesiredSize.Width);
                        }
                    }

                    if (!double.IsNaN(top))
                    {
                        if (top > size.Height)
                        {
                            height = top + child.DesiredSize.Height;
                        }
                    }
                }
                else if (!double.IsNaN(right) || !double.IsNaN(bottom))
                {
                    if (!double.IsNaN(right))
                    {
                        if (right > size.Width)
                        {
                            width = right;
                        }
                    }

                    if (!double.IsNaN(bottom))
                    {
                        if (bottom - child.DesiredSize.Height > size.Height)
                        {
                            height = bottom;
                        }
                    }
                }

                size.Width  = width;
                size.Height = height;
            }

            return size;
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            switch (Orientation)
            {
                case Orientation.Horizontal:
                    return ArrangeHorizontal(arrangeSize);

                case Orientation.Vertical:
                    return ArrangeVertical(arrangeSize);

                default:
                    return arrangeSize;
            }
        }

        /// <summary>
        /// Places children in the order GetSortedChildren gives, each at its desired size. Returns
        /// the extent they cover, not arrangeSize.
        /// </summary>
        private Size ArrangeHorizontal(Size arrangeSize)
        {
            var size = new Size(0, 0);

            foreach (UIElement child in GetSortedChildren())
            {
                var left   = (double)child.GetValue(LeftProperty);
                var top    = (double)child.GetValue(TopProperty);
                var right  = (double)child.GetValue(RightProperty);
                var bottom = (double)child.GetValue(BottomProperty);

                // The child starts right after the previous one, at the top; the attached values
                // can only move it right or down from here.
                var position = new Point(size.Width, 0);

                if (!double.IsNaN(left) || !double.IsNaN(top))
                {
                    if (!double.IsNaN(left))
                    {
                        if (left > size.Width)
                        {
                            position.X = left;
                        }
                    }

                    if (!double.IsNaN(top))
                    {
                        if (top > 0)
                        {
                            position.Y = top;
                        }
                    }
                }
                else if (!double.IsNaN(right) || !double.IsNaN(bottom))
                {
                    if (!double.IsNaN(right))
                    {
                        // Right fixes the child's right edge. It is applied only when the
                        // resulting left edge lies past the running width.
                        if (right - child.DesiredSize.Width > size.Width)
                        {
                            position.X = right - child.DesiredSize.Width;
                        }
                    }

                    if (!double.IsNaN(bottom))
                    {
                        if (bottom - child.DesiredSize.Height > 0)
                        {
                            position.Y = bottom - child.DesiredSize.Height;
                        }
                    }
                }

                child.Arrange(new Rect(position, child.DesiredSize));

                // The running width becomes this child's right edge. Since position.X never falls
                // below it, it never shrinks.
                size.Width  = position.X + child.DesiredSize.Width;
                size.Height = Math.Max(size.Height, position.Y + child.DesiredSize.Height);
            }

            return size;
        }

        /// <summary>
        /// Mirrors ArrangeHorizontal with the column running down. Top and Bottom move a child
        /// below the running height, while Left and Right offset it from 0.
        /// </summary>
        private Size ArrangeVertical(Size arrangeSize)
        {
            var size = new Size(0, 0);

            foreach (UIElement child in GetSortedChildren())
            {
                var left   = (double)child.GetValue(LeftProperty);
                var top    = (double)child.GetValue(TopProperty);
                var right  = (double)child.GetValue(RightProperty);
                var bottom = (double)child.GetValue(BottomProperty);

                var position = new Point(0, size.Height);

                if (!double.IsNaN(left) || !double.IsNaN(top))
                {
                    if (!double.IsNaN(left))
                    {
                        if (left > 0)
                        {
                            position.X = left;
                        }
                    }

                    if (!double.IsNaN(top))
                    {
                        if (top > size.Height)
                        {
                            position.Y = top;
                        }
                    }
                }
                else if (!double.IsNaN(right) || !double.IsNaN(bottom))
                {
                    if (!double.IsNaN(right))
                    {
                        if (right - child.DesiredSize.Width > 0)
                        {
                            position.X = right - child.DesiredSize.Width;
                        }
                    }

                    if (!double.IsNaN(bottom))
                    {
                        if (bottom - child.DesiredSize.Height > size.Height)
                        {
                            position.Y = bottom - child.DesiredSize.Height;
                        }
                    }
                }

                child.Arrange(new Rect(position, child.DesiredSize));

                size.Width  = Math.Max(size.Width, position.X + child.DesiredSize.Width);
                size.Height = position.Y + child.DesiredSize.Height;
            }

            return size;
        }

        /// <summary>
        /// Sorts children by absolute position using PositionComparer. Those with no position on
        /// the flow axis (Y when Vertical, X when Horizontal) are appended afterwards in collection
        /// order.
        /// </summary>
        private IEnumerable GetSortedChildren()
        {
            var sortedElements = new SortedList<Point, UIElement>(new PositionComparer(Orientation));
            var unsortedElements = new List<UIElement>();
            foreach (UIElement child in InternalChildren)
            {
                var position = GetPosition(child);

                if (Orientation == Orientation.Vertical)
                {
                    if (double.IsInfinity(position.Y))
                    {
                        unsortedElements.Add(child);
                    }
                    else
                    {
                        // SortedList.Add throws on a duplicate key, so the flow coordinate is
                        // bumped by 1 until it is unique. Example: two Vertical children with only
                        // Top 50 both key (infinity, 50); the second becomes (infinity, 51) and
                        // follows the first.
                        while (sortedElements.ContainsKey(position))
                        {
                            position.Y += 1;
                        }

                        sortedElements.Add(position, child);
                    }
                }
                else if (Orientation == Orientation.Horizontal)
                {
                    if (double.IsInfinity(position.X))
                    {
                        unsortedElements.Add(child);
                    }
                    else
                    {
                        while (sortedElements.ContainsKey(position))
                        {
                            position.X += 1;
                        }

                        sortedElements.Add(position, child);
                    }
                }
            }

            // Sorted children come first in key order, then the unpositioned ones.
            var elements = new Collection<UIElement>();
            foreach (var value in sortedElements)
            {
                elements.Add(value.Value);
            }

            foreach (var element in unsortedElements)
            {
                elements.Add(element);
            }

            return elements;
        }

        /// <summary>
        /// Returns the child's absolute top-left corner, with positive infinity on any axis left
        /// unset.
        /// </summary>
        private Point GetPosition(UIElement element)
        {
            var left   = (double)element.GetValue(LeftProperty);
            var top    = (double)element.GetValue(TopProperty);
            var right  = (double)element.GetValue(RightProperty);
            var bottom = (double)element.GetValue(BottomProperty);

            var position = new Point(double.PositiveInfinity, double.PositiveInfinity);

            // If Left or Top is set, Right and Bottom are ignored even on the other axis. Example:
            // Left 10 with Bottom 40 gives (10, infinity).
            if (!double.IsNaN(left) || !double.IsNaN(top))
            {
                if (!double.IsNaN(left))
                {
                    position.X = left;
                }

                if (!double.IsNaN(top))
                {
                    position.Y = top;
                }
            }
            else
            {
                if (!double.IsNaN(right))
                {
                    // Right and Bottom mark the far edge, so the desired size is subtracted; this
                    // needs the child to have been measured.
                    position.X = right - element.DesiredSize.Width;
                }

                if (!double.IsNaN(bottom))
                {
                    position.Y = bottom - element.DesiredSize.Height;
                }
            }

            return position;
        }
    }
}
