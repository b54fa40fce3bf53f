/*
 * Draws a content control framed by a rounded rectangle, with a small triangular arrow on one side
 * that points at a given position. Placement picks the side. arrowOrigin and secondLocation place
 * the two base corners of the arrow on that side, using DesiredSize and the xDelta/yDelta offsets.
 * firstLocation maps CalloutOrigin from ReferenceElement, or from the parent, into this control's
 * coordinates to get the tip. calloutGeometry unites the triangle with the body rectangle, and
 * OnRender fills and strokes that shape. ArrangeOverride requests a new render, so the outline is
 * redrawn after every arrange.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Localization;

#endregion

namespace WELTAREL.PreviewAreaControlLib.View
{
    public class Callout : ContentControl
    {
        // delta  between corner and arrow
        private const double xDelta = 5;

        /// <summary>
        /// Distance between the two arrow base corners along the edge, in every placement. Top and
        /// Bottom also add it to xDelta, which puts the first base corner 15 from the corner.
        /// </summary>
        private const double yDelta = 10;

        /// <summary>
        /// Point the arrow tip aims at, in the coordinates of ReferenceElement, or of the parent
        /// when ReferenceElement is null. The default is (0,0).
        /// </summary>
        public static DependencyProperty CalloutOriginProperty;

        /// <summary>
        /// which element is the reference location element
        /// </summary>
        public static DependencyProperty ReferenceElementProperty;

        /// <summary>
        /// border corners rounded corner radius
        /// </summary>
        public static DependencyProperty BorderCornerRadiusProperty;

        /// <summary>
        /// Side that carries the arrow; Left by default. Only Left, Top, Right and Bottom are
        /// handled, and any other mode makes the arrow-point getters throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static DependencyProperty PlacementProperty;

        /// <summary>
        /// Registers the four dependency properties, all with the same change callback. Their
        /// metadata flags make any change remeasure the parent; CalloutOrigin also remeasures this
        /// control.
        /// </summary>
        static Callout()
        {
            CalloutOriginProperty =
                DependencyProperty.Register(AppResources.StringResources.ы(),
                    typeof (Point), typeof (Callout),
                    new FrameworkPropertyMetadata(new Point(0, 0),
                        FrameworkPropertyMetadataOptions.AffectsMeasure |
                        FrameworkPropertyMetadataOptions.AffectsParentMeasure,
                        OnAnyPropertyChanged));


            ReferenceElementProperty =
                DependencyProperty.Register(AppResources.StringResources.ь(), typeof (UIElement), typeof (Callout),
                    new FrameworkPropertyMetadata(null,
                        FrameworkPropertyMetadataOptions.AffectsParentMeasure,
                        OnAnyPropertyChanged));

            BorderCornerRadiusProperty = DependencyProperty.Register(AppResources.StringResources.э(),
                typeof (Double), typeof (Callout), new FrameworkPropertyMetadata(0.0,
                    FrameworkPropertyMetadataOptions.AffectsParentMeasure,
                    OnAnyPropertyChanged));

            PlacementProperty = DependencyProperty.Register(AppResources.StringResources.ю(),
                typeof (PlacementMode), typeof (Callout),
                new FrameworkPropertyMetadata(PlacementMode.Left,
                    FrameworkPropertyMetadataOptions.AffectsParentMeasure,
                    OnAnyPropertyChanged));
        }

        /// <summary>
        /// ask reference element to location
        /// </summary>
        public Point CalloutOrigin
        {
            get { return (Point) GetValue(CalloutOriginProperty); }
            set { SetValue(CalloutOriginProperty, value); }
        }

        /// <summary>
        /// which element is the reference location element
        /// </summary>
        public UIElement ReferenceElement
        {
            get { return (UIElement) GetValue(ReferenceElementProperty); }
            set { SetValue(ReferenceElementProperty, value); }
        }

        /// <summary>
        /// border corners rounded corner radius
        /// </summary>
        public double BorderCornerRadius
        {
            get { return (double) GetValue(BorderCornerRadiusProperty); }
            set { SetValue(BorderCornerRadiusProperty, value); }
        }

        public PlacementMode Placement
        {
            get { return (PlacementMode) GetValue(PlacementProperty); }
            set { SetValue(PlacementProperty, value); }
        }

        /// <summary>
        /// Shared change callback for all four properties. It has no body, so re-layout after a
        /// change comes only from the metadata flags.
        /// </summary>
        private static void OnAnyPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }


        protected override Size MeasureOverride(Size constraint)
        {
            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// The drawn shape depends on DesiredSize and ActualWidth/ActualHeight, which change with
        /// layout, so each arrange requests a fresh OnRender.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            InvalidateVisual();
            return base.ArrangeOverride(arrangeBounds);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            //引き出し境界線の枠線の色
            System.Windows.Media.LinearGradientBrush backgroundForeground =
                new System.Windows.Media.LinearGradientBrush();
            backgroundForeground.StartPoint = new Point(0, 0.50003);
            backgroundForeground.EndPoint = new Point(1.00001, 0.50003);
            backgroundForeground.GradientStops.Add(
                new System.Windows.Media.GradientStop(
                    System.Windows.Media.Color.FromRgb(0xFF, 0xFF, 0xFF), 0));
            backgroundForeground.GradientStops.Add(
                new System.Windows.Media.GradientStop(
                    System.Windows.Media.Color.FromRgb(0xCF, 0xCF, 0xD0), 0.870003));
            backgroundForeground.GradientStops.Add(
                new System.Windows.Media.GradientStop(
                    System.Windows.Media.Color.FromRgb(0xCF, 0xCF, 0xD0), 1));

            // Fills the combined shape with Background and strokes it with a pen as wide as
            // BorderThickness.Left; the other sides of BorderThickness are not used.
            drawingContext.DrawGeometry
            (
                Background,
                new Pen(backgroundForeground, BorderThickness.Left), // Use BorderThickness
                calloutGeometry
            );
        }

        private Geometry calloutGeometry
        {
            get
            {
                // The arrow figure runs from this base corner to the tip (firstLocation), then to
                // secondLocation, and is closed back to the start.
                var arrowOrigin = this.arrowOrigin;

                // First create the triangle for the callout using
                // a collection of path-figures.
                var path1 =
                    new PathGeometry(
                        new PathFigureCollection
                        {
                            // The arrow figure
                            new PathFigure(
                                arrowOrigin,
                                new PathSegmentCollection(new PathSegment[]
                                {
                                    new LineSegment(firstLocation, true),
                                    new LineSegment(secondLocation, true),
                                }),
                                true)
                        });

                // Create the geometry object to be used as the border.
                var path2 =
                    new RectangleGeometry(
                        new Rect(new Size(ActualWidth, ActualHeight)),
                        BorderCornerRadius, BorderCornerRadius);

                // Union of the arrow triangle and the body rectangle, so one outline runs around
                // both. The rectangle spans ActualWidth by ActualHeight from (0,0), with
                // BorderCornerRadius on both corner axes.
                return Geometry.Combine(path1, path2, GeometryCombineMode.Union, null);
            }
        }

        /// <summary>
        /// Arrow tip: CalloutOrigin transformed from ReferenceElement, or from the parent when
        /// ReferenceElement is null, into this control's coordinates. TransformToVisual requires
        /// both elements to share a visual tree.
        /// </summary>
        private Point firstLocation
        {
            get
            {
                var borderOrigin = arrowOrigin;
                var element = (UIElement) Parent;
                if (ReferenceElement != null)
                {
                    element = ReferenceElement;
                }

                var transform = element.TransformToVisual(this);

                prm_point = transform.Transform(CalloutOrigin);

                // A tip above the first base corner or below the second is moved by
                // BorderThickness.Left toward the base. For example, with Left placement the base
                // corners are at y 5 and 15; with a border of 2, a tip at y 30 becomes 28 and a
                // tip at y 2 becomes 4.
                if (prm_point.Y < borderOrigin.Y)
                {
                    prm_point.Y += BorderThickness.Left;
                }
                if (prm_point.Y > secondLocation.Y)
                {
                    prm_point.Y -= BorderThickness.Left;
                }

                return prm_point;
            }
        }

        /// <summary>
        /// Holds the tip last computed by firstLocation; each read of firstLocation overwrites it.
        /// </summary>
        private Point prm_point = new Point(0, 0);

        /// <summary>
        /// First arrow base corner for each placement, with width and height taken from
        /// DesiredSize: Left (0,5), Top (15,0), Right (width, height-5), Bottom (width-15, height).
        /// </summary>
        private Point arrowOrigin
        {
            get
            {
                switch (Placement)
                {
                    case PlacementMode.Left:
                        return new Point(0,
                            xDelta);
                    case PlacementMode.Top:
                        return new Point(xDelta + yDelta,
                            0);
                    case PlacementMode.Right:
                        return new Point(DesiredSize.Width,
                            DesiredSize.Height - xDelta);
                    case PlacementMode.Bottom:
                        return new Point(DesiredSize.Width - (xDelta + yDelta),
                            DesiredSize.Height);
                    default:
                        throw new ArgumentOutOfRangeException(AppResources.StringResources.ъ());
                }
            }
        }

        /// <summary>
        /// Second base corner, yDelta (10) from arrowOrigin along the same edge: Left (0,15), Top
        /// (5,0), Right (width, height-15), Bottom (width-5, height).
        /// </summary>
        private Point secondLocation
        {
            get
            {
                switch (Placement)
                {
                    case PlacementMode.Left:
                        return new Point(arrowOrigin.X,
                            arrowOrigin.Y + yDelta);
                    case PlacementMode.Top:
                        return new Point(arrowOrigin.X - yDelta,
                            arrowOrigin.Y);
                    case PlacementMode.Right:
                        return new Point(arrowOrigin.X,
                            arrowOrigin.Y - yDelta);
                    case PlacementMode.Bottom:
                        return new Point(arrowOrigin.X + yDelta,
                            arrowOrigin.Y);
                    default:
                        throw new ArgumentOutOfRangeException(AppResources.StringResources.ъ());
                }
            }
        }
    }
}
