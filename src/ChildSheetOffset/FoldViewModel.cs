namespace ChildSheetOffset
{
    using System;
    using System.Globalization;
    using WELTAREL.PreviewAreaControlLib.ViewModel;
    using WELTAREL.PreviewDocument.Settings;
    using System.ComponentModel;
    using System.Windows;

    /// <summary>
    /// View model for fold info
    /// </summary>
    internal class FoldViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// fold shadow width, height defines a region where the shadow will be displayed, to make sure we display the shadow
        /// on right hand side for valley fold and top or bottom for mountain fold, we set width and height to be larger than
        /// paper size.
        /// </summary>
        private const double BIGGER_WIDTH_AREA_SIZE = 140;

        /// <summary>
        /// define simulated mountain fold area size
        /// </summary>
        private const double BIGGER_HEIGHT_AREA_SIZE = 180;

        /// <summary>
        /// define offset applied to the fold shadow and area sizes
        /// </summary>
        private const double VALLEY_FOLD_SHADOW_WIDTH_OFFSET = 0;
        
        /// <summary>
        /// uses to compute dash size
        /// </summary>
        private const double DASH_SIZE = 16.2;

        #region private fields
        /// <summary>
        /// The fold information.
        /// </summary>
        private WELTAREL.PreviewDocument.Settings.FoldInfo foldInfo;

        /// <summary>
        /// The preview scale.
        /// </summary>
        private PreviewScale previewScale;

        /// <summary>
        /// The start point.
        /// </summary>
        private Point startPoint;

        /// <summary>
        /// The end point.
        /// </summary>
        private Point endPoint;

        /// <summary>
        /// The simulate fold area start point.
        /// </summary>
        private Point simulateFoldAreaStartPoint;

        /// <summary>
        /// The simulated fold area width.
        /// </summary>
        private double simulatedFoldAreaWidth;

        /// <summary>
        /// The simulated fold area height.
        /// </summary>
        private double simulatedFoldAreaHeight;

        /// <summary>
        /// Original fold shadow width without any transformation
        /// </summary>
        private double originalFoldShadowWidth;

        /// <summary>
        /// Original fold shadow height without any transformation
        /// </summary>
        private double originalFoldShadowHeight;

        /// <summary>
        /// Fold type of preview fold, could be none, mountain or valley.
        /// </summary>
        private FoldTypeEnum foldType;

        /// <summary>
        /// Used to compute the dash size in the border of folded paper.
        /// </summary>
        private string dashSizeParam = string.Format("{0}, {1}, {2}, {3}", DASH_SIZE, DASH_SIZE, DASH_SIZE, DASH_SIZE);

        /// <summary>
        /// A flag descirbes whether we want to display the fold line
        /// </summary>
        private bool displayFoldLine;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FoldViewModel" /> class.
        /// </summary>
        /// <param name="fold">The fold.</param>
        /// <param name="scale">The scale.</param>
        /// <param name="displayFoldLine">Whether we display the fold line or the shadow</param>
        public FoldViewModel(WELTAREL.PreviewDocument.Settings.FoldInfo fold, PreviewScale scale, bool displayFoldLine)
        {
            // View model exposing a fold's line, shadow and simulated area in preview coordinates.
            // Every value is multiplied by the current preview scale each time it is read.
            this.foldInfo = fold;
            // When fold lines are not displayed, FoldType reports None whatever type the fold
            // itself has.
            this.foldType = displayFoldLine ? fold.FoldType : FoldTypeEnum.None;
            this.startPoint = fold.StartPoint;
            this.endPoint = fold.EndPoint;
            this.simulateFoldAreaStartPoint = fold.SimulatedFoldAreaStartPoint;
            this.simulatedFoldAreaWidth = fold.SimulatedFoldAreaWidth;
            this.simulatedFoldAreaHeight = fold.SimulatedFoldAreaHeight;
            this.originalFoldShadowWidth = fold.FoldShadowWidth;
            this.originalFoldShadowHeight = fold.FoldShadowHeight;
            this.previewScale = scale;
            // The scale object is held and subscribed to, so the getters always use its live Scale
            // value rather than a copy.
            this.previewScale.PropertyChanged += new PropertyChangedEventHandler(this.PreviewScaleChanged);
        }

        #region property

        #region flipped image property tag

        /// <summary>
        /// Gets the start point.
        /// </summary>
        /// <value>The start point.</value>
        public Point StartPoint
        {
            get
            {
                // The offset constant is 0, so this currently equals a plain scaled point.
                // Changing the constant would move only the start point, not the end point.
                return new Point(this.startPoint.X * this.previewScale.Scale + VALLEY_FOLD_SHADOW_WIDTH_OFFSET, this.startPoint.Y * this.previewScale.Scale + VALLEY_FOLD_SHADOW_WIDTH_OFFSET);
            }
        }

        /// <summary>
        /// Gets the end point.
        /// </summary>
        /// <value>The end point.</value>
        public Point EndPoint
        {
            get
            {
                return new Point(this.endPoint.X * this.previewScale.Scale, this.endPoint.Y * this.previewScale.Scale);
            }
        }

        /// <summary>
        /// Gets the simulate fold area start point.
        /// </summary>
        /// <value>The simulate fold area start point.</value>
        public Thickness SimulatedFoldAreaStartPoint
        {
            get
            {
                return new Thickness(this.simulateFoldAreaStartPoint.X * this.previewScale.Scale, this.simulateFoldAreaStartPoint.Y * this.previewScale.Scale, 0, 0);
            }
        }

        /// <summary>
        /// Gets the width of the simulated fold area.
        /// </summary>
        /// <value>The width of the simulated fold area.</value>
        public double SimulatedFoldAreaWidth
        {
            get
            {
                // A wider-than-tall area keeps its own width. The other side is replaced by the
                // fixed 140, scaled, so the shadow reaches past the paper. Example: scale 0.5
                // gives 70.
                if (this.simulatedFoldAreaWidth > this.simulatedFoldAreaHeight)
                {
                    return this.simulatedFoldAreaWidth * this.previewScale.Scale - VALLEY_FOLD_SHADOW_WIDTH_OFFSET;
                }
                else
                {
                    return BIGGER_WIDTH_AREA_SIZE * this.previewScale.Scale - VALLEY_FOLD_SHADOW_WIDTH_OFFSET;
                }
            }
        }

        /// <summary>
        /// Gets the height of the simulated fold area.
        /// </summary>
        /// <value>The height of the simulated fold area.</value>
        public double SimulatedFoldAreaHeight
        {
            get
            {
                // This mirrors the width rule: for a wide area the height becomes 140 times scale,
                // otherwise the area's own height is used.
                if (this.simulatedFoldAreaWidth > this.simulatedFoldAreaHeight)
                {
                    return BIGGER_WIDTH_AREA_SIZE * this.previewScale.Scale - VALLEY_FOLD_SHADOW_WIDTH_OFFSET;
                }
                else
                {
                    return this.simulatedFoldAreaHeight * this.previewScale.Scale - VALLEY_FOLD_SHADOW_WIDTH_OFFSET;
                }
            }
        }

        /// <summary>
        /// Gets the width of the mountain fold shadow.
        /// </summary>
        /// <value>The width of the mountain fold shadow.</value>
        public double MountainFoldShadowWidth
        {
            get
            {
                return this.originalFoldShadowWidth * this.previewScale.Scale - VALLEY_FOLD_SHADOW_WIDTH_OFFSET;
            }
        }

        /// <summary>
        /// Gets the height of the mountain fold shadow.
        /// </summary>
        /// <value>The height of the mountain fold shadow.</value>
        public double MountainFoldShadowHeight
        {
            get
            {
                return this.originalFoldShadowHeight * this.previewScale.Scale - VALLEY_FOLD_SHADOW_WIDTH_OFFSET;
            }
        }

        /// <summary>
        /// Gets the width of the valley fold shadow.
        /// </summary>
        /// <value>The valley fold shadow width.</value>
        public double ValleyFoldShadowWidth
        {
            get
            {
                // A fold line counts as horizontal when its X span exceeds its Y span. A
                // horizontal line keeps its shadow width and gets the fixed 140 as its height, and
                // a vertical one is the reverse. A line with equal spans counts as vertical.
                if (Math.Abs(this.endPoint.X - this.startPoint.X) > Math.Abs(this.endPoint.Y - this.startPoint.Y))
                {
                    return this.originalFoldShadowWidth * this.previewScale.Scale - VALLEY_FOLD_SHADOW_WIDTH_OFFSET;
                }
                else
                {
                    return BIGGER_WIDTH_AREA_SIZE * this.previewScale.Scale - VALLEY_FOLD_SHADOW_WIDTH_OFFSET;
                }
            }
        }

        /// <summary>
        /// Gets the height of the valley fold shadow.
        /// </summary>
        /// <value>The valley fold shadow height.</value>
        public double ValleyFoldShadowHeight
        {
            get
            {
                if (Math.Abs(this.endPoint.X - this.startPoint.X) > Math.Abs(this.endPoint.Y - this.startPoint.Y))
                {
                    return BIGGER_WIDTH_AREA_SIZE * this.previewScale.Scale - VALLEY_FOLD_SHADOW_WIDTH_OFFSET;
                }
                else
                {
                    return this.originalFoldShadowHeight * this.previewScale.Scale - VALLEY_FOLD_SHADOW_WIDTH_OFFSET;
                }
            }
        }

        /// <summary>
        /// Gets the width of the simulated mountain fold area.
        /// </summary>
        /// <value>The width of the simulated mountain fold area.</value>
        public double SimulatedMountainFoldAreaWidth
        {
            get
            {
                // Same rule as the simulated fold area, but the fixed size is 180 instead of 140.
                // Example: scale 2 gives 360.
                if (this.simulatedFoldAreaWidth > this.simulatedFoldAreaHeight)
                {
                    return this.simulatedFoldAreaWidth * this.previewScale.Scale - VALLEY_FOLD_SHADOW_WIDTH_OFFSET;
                }
                else
                {
                    return BIGGER_HEIGHT_AREA_SIZE * this.previewScale.Scale - VALLEY_FOLD_SHADOW_WIDTH_OFFSET;
                }
            }
        }

        /// <summary>
        /// Gets the height of the simulated mountain fold area.
        /// </summary>
        /// <value>The height of the simulated mountain fold area.</value>
        public double SimulatedMountainFoldAreaHeight
        {
            get
            {
                if (this.simulatedFoldAreaWidth > this.simulatedFoldAreaHeight)
                {
                    return BIGGER_HEIGHT_AREA_SIZE * this.previewScale.Scale - VALLEY_FOLD_SHADOW_WIDTH_OFFSET;
                }
                else
                {
                    return this.simulatedFoldAreaHeight * this.previewScale.Scale - VALLEY_FOLD_SHADOW_WIDTH_OFFSET;
                }
            }
        }

        #endregion

        #region Shadow Region establish support

        /// <summary>
        /// Gets the flip coordinates.
        /// </summary>
        /// <value>The flip coordinates.</value>
        public Point FlipCoordinates
        {
            get
            {
                // (1,-1) mirrors vertically for a wide area, and (-1,1) mirrors horizontally
                // otherwise.
                if (this.simulatedFoldAreaWidth > this.simulatedFoldAreaHeight)
                {
                    return new Point(1, -1);
                }
                else
                {
                    return new Point(-1, 1);
                }
            }
        }

        /// <summary>
        /// Gets the valley fold gradient start point.
        /// </summary>
        /// <value>The valley fold gradient start point.</value>
        public Point ValleyFoldGradientStartPoint
        {
            get
            {
                // The gradient points are relative coordinates from 0 to 1 within the shadow
                // region. A horizontal fold line gets a vertical gradient, and a vertical line
                // gets a horizontal one.
                if (Math.Abs(this.endPoint.X - this.startPoint.X) > Math.Abs(this.endPoint.Y - this.startPoint.Y))
                {
                    return new Point(0.5, 1);
                }
                else
                {
                    return new Point(1, 0.5);
                }
            }
        }

        /// <summary>
        /// Gets the valley fold gradient end point.
        /// </summary>
        /// <value>The valley fold gradient end point.</value>
        public Point ValleyFoldGradientEndPoint
        {
            get
            {
                if (Math.Abs(this.endPoint.X - this.startPoint.X) > Math.Abs(this.endPoint.Y - this.startPoint.Y))
                {
                    return new Point(0.5, 0);
                }
                else
                {
                    return new Point(0, 0.5);
                }
            }
        }

        /// <summary>
        /// Gets the mountain fold gradient start point.
        /// </summary>
        /// <value>The mountain fold gradient start point.</value>
        public Point MountainFoldGradientStartPoint
        {
            get
            {
                // The mountain gradient uses the same axis as the valley gradient but runs in the
                // opposite direction.
                if (Math.Abs(this.endPoint.X - this.startPoint.X) > Math.Abs(this.endPoint.Y - this.startPoint.Y))
                {
                    return new Point(0.5, 0);
                }
                else
                {
                    return new Point(0, 0.5);
                }
            }
        }

        /// <summary>
        /// Gets the mountain fold gradient end point.
        /// </summary>
        /// <value>The mountain fold gradient end point.</value>
        public Point MountainFoldGradientEndPoint
        {
            get
            {
                if (Math.Abs(this.endPoint.X - this.startPoint.X) > Math.Abs(this.endPoint.Y - this.startPoint.Y))
                {
                    return new Point(0.5, 1);
                }
                else
                {
                    return new Point(1, 0.5);
                }
            }
        }

        /// <summary>
        /// Gets the type of the fold.
        /// </summary>
        /// <value>The type of the fold.</value>
        public FoldTypeEnum FoldType
        {
            get
            {
                return this.foldType;
            }
        }

        /// <summary>
        /// Gets the dash size in the border of folded paper
        /// </summary>
        public string StrokeDashSize
        {
            get
            {
                // The dash length scales with zoom. Example: scale 2 gives "32.4, 32.4, 32.4,
                // 32.4". The invariant culture is used, so the decimal separator is always a
                // dot.
                double dashSize = this.previewScale.Scale * DASH_SIZE;
                this.dashSizeParam = string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", dashSize, dashSize, dashSize, dashSize);

                return this.dashSizeParam;
            }
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // Goes through PreviewScaleChanged with true rather than the event-handler signature
            // used in the constructor.
            this.PreviewScaleChanged(true);
        }

        /// <summary>
        /// A new scale changes every scaled value in <see cref="paramList"/>.
        /// </summary>
        private void PreviewScaleChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (string propertyName in paramList)
            {
                this.OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Ends the scale subscription made in the constructor.
        /// </summary>
        private void PreviewScaleChanged(bool disposing)
        {
            if (disposing)
            {
                this.previewScale.PropertyChanged -= new PropertyChangedEventHandler(this.PreviewScaleChanged);
            }
        }
        #endregion

        #endregion

        #region PropertyName

        /// <summary>
        /// The start point property name.
        /// </summary>
        public static string StartPointPropertyName = GuiConstants.StartPoint;

        /// <summary>
        /// The end point property name.
        /// </summary>
        public static string EndPointPropertyName = GuiConstants.EndPoint;

        /// <summary>
        /// The simulated fold area width property name.
        /// </summary>
        public static string SimulatedFoldAreaWidthPropertyName = GuiConstants.SimulatedFoldAreaWidth;

        /// <summary>
        /// The simulated fold area height property name.
        /// </summary>
        public static string SimulatedFoldAreaHeightPropertyName = GuiConstants.SimulatedFoldAreaHeight;

        /// <summary>
        /// The simulated fold area start point property name.
        /// </summary>
        public static string SimulatedFoldAreaStartPointPropertyName = GuiConstants.SimulatedFoldAreaStartPoint;

        /// <summary>
        /// The simulated mountain fold area width property name.
        /// </summary>
        public static string SimulatedMountainFoldAreaWidthPropertyName = GuiConstants.SimulatedMountainFoldAreaWidth;

        /// <summary>
        /// The simulated mountain fold area height property name.
        /// </summary>
        public static string SimulatedMountainFoldAreaHeightPropertyName = GuiConstants.SimulatedMountainFoldAreaHeight;

        /// <summary>
        /// The mountain fold shadow height property name.
        /// </summary>
        public static string MountainFoldShadowHeightPropertyName = GuiConstants.MountainFoldShadowHeight;

        /// <summary>
        ///  The mountain fold shadow width property name.
        /// </summary>
        public static string MountainFoldShadowWidthPropertyName = GuiConstants.MountainFoldShadowWidth;

        /// <summary>
        /// The valley fold shadow height property name.
        /// </summary>
        public static string ValleyFoldShadowHeightPropertyName = GuiConstants.ValleyFoldShadowHeight;

        /// <summary>
        /// The valley fold shadow width property name.
        /// </summary>
        public static string ValleyFoldShadowWidthPropertyName = GuiConstants.ValleyFoldShadowWidth;

        /// <summary>
        /// Used to compute the dash size in the border of folded paper.
        /// </summary>
        public static string StrokeDashSizePropertyName = GuiConstants.StrokeDashSize;

        /// <summary>
        /// Parameter changed list.
        /// </summary>
        private static string[] paramList = new[]
                                              {
                                                StartPointPropertyName
                                                , EndPointPropertyName
                                                , SimulatedFoldAreaStartPointPropertyName
                                                , SimulatedFoldAreaWidthPropertyName
                                                , SimulatedFoldAreaHeightPropertyName
                                                , SimulatedMountainFoldAreaWidthPropertyName
                                                , SimulatedMountainFoldAreaHeightPropertyName
                                                , StrokeDashSizePropertyName
                                                , ValleyFoldShadowHeightPropertyName
                                                , ValleyFoldShadowWidthPropertyName
                                                , MountainFoldShadowHeightPropertyName
                                                , MountainFoldShadowWidthPropertyName
                                              };
        #endregion
    }
}
