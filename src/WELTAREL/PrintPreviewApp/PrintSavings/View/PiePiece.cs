/*
 * Draws one pie-chart wedge as a WPF Shape. Radius, WedgeAngle, RotationAngle, CentreX and CentreY
 * are dependency properties, each defaulting to 0, and a change to any of them triggers a new
 * measure and render. Each time WPF asks for DefiningGeometry, it reads them and builds either a
 * wedge path or a full circle. Points come from PieChartUtility.ComputeCartesianCoordinate and are
 * then offset by the centre.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WELTAREL.PrintPreviewApp.PrintSavings.View
{
    public class PiePiece : Shape
    {
        #region Dependency Properties

        /// <summary>
        /// Radius Dependency Property
        /// </summary>
        public static readonly DependencyProperty RadiusProperty =
            DependencyProperty.Register(
                "Radius",
                typeof(double),
                typeof(PiePiece),
                new FrameworkPropertyMetadata(
                    0.0,
                    FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Size of the outer arc, and also of the circle drawn when the wedge is whole.
        /// </summary>
        public double Radius
        {
            get
            {
                return (double)GetValue(RadiusProperty);
            }
            set
            {
                SetValue(RadiusProperty, value);
            }
        }

        /// <summary>
        /// WedgeAngle Dependency Property
        /// </summary>
        public static readonly DependencyProperty WedgeAngleProperty =
                        DependencyProperty.Register(
                "WedgeAngle",
                typeof(double),
                typeof(PiePiece),
                new FrameworkPropertyMetadata(
                    0.0,
                    FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Angular span of the wedge, checked against 180 and 360. A value of 360 or more, or a
        /// negative one, draws a full circle instead.
        /// </summary>
        public double WedgeAngle
        {
            get
            {
                return (double)GetValue(WedgeAngleProperty);
            }
            set
            {
                SetValue(WedgeAngleProperty, value);
            }
        }

        /// <summary>
        /// RotationAngle Dependency Property
        /// </summary>
        public static readonly DependencyProperty RotationAngleProperty =
                        DependencyProperty.Register(
                "RotationAngle",
                typeof(double),
                typeof(PiePiece),
                new FrameworkPropertyMetadata(
                    0.0,
                    FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Start angle of the wedge; the wedge runs from here to RotationAngle + WedgeAngle.
        /// </summary>
        public double RotationAngle
        {
            get
            {
                return (double)GetValue(RotationAngleProperty);
            }
            set
            {
                SetValue(RotationAngleProperty, value);
            }
        }

        /// <summary>
        /// CentreX Dependency Property
        /// </summary>
        public static readonly DependencyProperty CentreXProperty =
                        DependencyProperty.Register(
                "CentreX",
                typeof(double),
                typeof(PiePiece),
                new FrameworkPropertyMetadata(
                    0.0,
                    FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// X of the wedge's centre; every computed point is offset by it.
        /// </summary>
        public double CentreX
        {
            get
            {
                return (double)GetValue(CentreXProperty);
            }
            set
            {
                SetValue(CentreXProperty, value);
            }
        }

        /// <summary>
        /// CentreY Dependency Property
        /// </summary>
        public static readonly DependencyProperty CentreYProperty =
                        DependencyProperty.Register(
                "CentreY",
                typeof(double),
                typeof(PiePiece),
                new FrameworkPropertyMetadata(
                    0.0,
                    FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Y of the wedge's centre; every computed point is offset by it.
        /// </summary>
        public double CentreY
        {
            get
            {
                return (double)GetValue(CentreYProperty);
            }
            set
            {
                SetValue(CentreYProperty, value);
            }
        }
        #endregion

        #region Defining Geometry

        protected override Geometry DefiningGeometry
        {
            get
            {
                // Only a span in the range [0, 360) builds a path. NaN fails this test too and
                // falls to the full circle.
                if (WedgeAngle < 360 && WedgeAngle >= 0)
                {
                    StreamGeometry geometry = new StreamGeometry();
                    geometry.FillRule = FillRule.EvenOdd;

                    using (StreamGeometryContext context = geometry.Open())
                    {
                        // A span of exactly 0 leaves the geometry empty, so nothing is drawn.
                        if (WedgeAngle > 0)
                        {
                            GenerateGeometry(context);
                        }
                    }

                    // Freezing makes the geometry immutable. It happens after the using block has
                    // closed the context.
                    geometry.Freeze();

                    return geometry;
                }
                else
                {
                    // A full circle centred on (CentreX, CentreY), with Radius on both axes.
                    return new EllipseGeometry(new Point(CentreX, CentreY), Radius, Radius);
                }

            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Traces the outline in order. The two points computed with radius 0 are startPoint and
        /// endPoint; the two computed with Radius are innerArcStartPoint and innerArcEndPoint. The
        /// figure lines out from startPoint, arcs clockwise at Radius to the far angle, lines in to
        /// endPoint, then arcs counterclockwise with zero size back to startPoint. For example,
        /// with RotationAngle 0, WedgeAngle 90 and Radius 50, the Radius arc spans 90 of the full
        /// 360 and largeArc is false.
        /// </summary>
        private void GenerateGeometry(StreamGeometryContext context)
        {
            Point centre = new Point(CentreX, CentreY);

            Point startPoint = PieChartUtility.ComputeCartesianCoordinate(RotationAngle, 0);

            startPoint.Offset(CentreX, CentreY);

            Point endPoint = PieChartUtility.ComputeCartesianCoordinate(RotationAngle + WedgeAngle, 0);
            endPoint.Offset(CentreX, CentreY);

            Point innerArcStartPoint = PieChartUtility.ComputeCartesianCoordinate(RotationAngle, Radius);
            innerArcStartPoint.Offset(CentreX, CentreY);

            Point innerArcEndPoint = PieChartUtility.ComputeCartesianCoordinate(RotationAngle + WedgeAngle, Radius);
            innerArcEndPoint.Offset(CentreX, CentreY);

            // ArcTo needs this flag to pick the longer of the two possible arcs; WedgeAngle 270
            // sets it, and 90 does not.
            bool largeArc = WedgeAngle > 180.0;

            Size outerArcSize = new Size(Radius, Radius);
            Size innerArcSize = new Size(0.0, 0.0);

            // Filled and closed, so the figure's outline ends back at startPoint.
            context.BeginFigure(startPoint, isFilled:true, isClosed:true);
            context.LineTo(innerArcStartPoint, isStroked: true, isSmoothJoin: true);
            // WedgeAngle is passed as the arc's rotation angle. With equal width and height the
            // arc lies on a circle, so that rotation does not change its shape.
            context.ArcTo(innerArcEndPoint, outerArcSize, WedgeAngle, largeArc, SweepDirection.Clockwise, isStroked: true, isSmoothJoin: true);
            context.LineTo(endPoint, isStroked: true, isSmoothJoin: true);
            // Returns to startPoint with a zero-sized counterclockwise arc, which completes the
            // figure.
            context.ArcTo(startPoint, innerArcSize, WedgeAngle, largeArc, SweepDirection.Counterclockwise, isStroked: true, isSmoothJoin: true);
        }
        #endregion
    }
}
