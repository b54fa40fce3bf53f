/*
 * Turns a staple area and its staple, held in document units, into scaled WPF values for drawing:
 * a margin, a size and an angle for the area, six corner points of a staple outline, a line, and a
 * box for a staple image. Each getter multiplies by PreviewScale.Scale when it is read, so nothing
 * is cached and a scale change only needs the bindings to read again. The constructor subscribes
 * to the scale's PropertyChanged, and the handler raises a change for each name in PropertyNames.
 * Dispose detaches that handler. The reverse flag turns the staple's legs from down to up.
 */
using System;
using System.Windows;

using WELTAREL.PreviewAreaControlLib.ViewModel;

namespace ChildSheetOffset
{
    partial class StapleAreaViewModel3 : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Source of every position, size, angle and StapleInfo read below, all in unscaled units.
        /// </summary>
        private WELTAREL.PreviewDocument.Settings.StapleAreaInfo _StapleArea;
        private PreviewScale _PreviewScale;
        /// <summary>
        /// Fixed by the constructor; it decides the sign of StapleLegHeight.
        /// </summary>
        private bool _IsReverseStaple = false;
        private const double WIDTH = 5.0;
        /// <summary>
        /// Leg height in unscaled units; StapleLegHeight gives it a sign.
        /// </summary>
        private const double HEIGHT = 5.0;
        /// <summary>
        /// Horizontal padding around the staple image for a staple of standard length; OffSet
        /// scales it in proportion to the real length.
        /// </summary>
        private const double Padding_X = 8.0;
        /// <summary>
        /// Vertical padding around the staple image; unlike Padding_X it does not depend on the
        /// staple length.
        /// </summary>
        private const double Padding_Y = 9.0;
        /// <summary>
        /// Divisor in OffSet, so a staple of exactly this length gets Padding_X unchanged.
        /// </summary>
        private const double Standard_StapleLenth = 30.0;
        /// <summary>
        /// Height of the staple image in unscaled units, whatever the staple length.
        /// </summary>
        private const double Standard_StapleHeight = 18.0;
        public StapleAreaViewModel3( WELTAREL.PreviewDocument.Settings.StapleAreaInfo stapleArea, PreviewScale scale, bool reverseStaple )
        {
            _StapleArea = stapleArea;
            _PreviewScale = scale;
            _IsReverseStaple = reverseStaple;
            // From here until Dispose, the scale holds a reference to this view model through the
            // handler.
            _PreviewScale.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(PreviewScalePropertyChangeHandler);
        }

        public string ToolTip
        {
            get
            {
                return WELTAREL.PrintPreview.Localization.LocalizationData.Strings.Staple;
            }
        }
        
        public Thickness StapleAreaPosition
        {
            get
            {
                Point _Point = this._StapleArea.Position;
                // Only left and top are set, so the Thickness works as a margin that places the
                // area. For example, position (10, 20) at scale 2 gives (20, 40, 0, 0).
                return new Thickness(_Point.X * _PreviewScale.Scale, this._StapleArea.Position.Y * _PreviewScale.Scale, 0, 0);
            }
        }
        public static string StapleAreaPositionPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S;

        public double StapleAreaWidth
        {
            get
            {
                return this._StapleArea.Width * _PreviewScale.Scale;
            }
        }
        public static string StapleAreaWidthPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_1;

        public double StapleAreaHeight
        {
            get
            {
                return this._StapleArea.Height * _PreviewScale.Scale;
            }
        }
        public static string StapleAreaHeightPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_2;

        public double StapleOrientationAngle
        {
            get
            {
                // The area's angle with its sign flipped, so 90 becomes -90.
                return this._StapleArea.OrientationAngle*-1;
                     
            }
        }
        public static string StapleOrientationAnglePropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_3;

        public Thickness StaplePosition
        {
            get
            {
                WELTAREL.PreviewDocument.Settings.StapleInfo _StaplingInfo = this._StapleArea.StapleInfo;
                Point _Point = _StaplingInfo.Position;
                // This Thickness holds the two ends of a horizontal line rather than a margin:
                // left/top is the scaled start, and right is that plus StapleLength, which is
                // already scaled. For example, position (10, 20), length 30 and scale 2 give (20,
                // 40, 80, 40).
                return new Thickness(_Point.X * _PreviewScale.Scale, _StaplingInfo.Position.Y* _PreviewScale.Scale, (_StaplingInfo.Position.X * _PreviewScale.Scale) + this.StapleLength, _StaplingInfo.Position.Y * _PreviewScale.Scale);
            }
        }
        public static string StaplePositionPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_4;

        public double StapleLength
        {
            get
            {
                // Scaled crown length; StaplePosition adds this value without scaling it again.
                return (this._StapleArea.StapleInfo).Length * _PreviewScale.Scale;
            }
        }
        public static string StapleLengthPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_5;
        /// <summary>
        /// A to F outline a staple. A and D are the ends of the crown. B and E sit one leg height
        /// below them. C and F are moved inward from B and E by twice the leg height. With position
        /// (10, 20), length 30 and scale 1 this gives A(10,20), B(10,25), C(20,25), D(40,20),
        /// E(40,25), F(30,25).
        /// </summary>
        public Point PointA
        {
            get
            {

                WELTAREL.PreviewDocument.Settings.StapleInfo _StaplingInfo = this._StapleArea.StapleInfo;
                Point _Point = _StaplingInfo.Position;
                return new Point(_Point.X * _PreviewScale.Scale, _StaplingInfo.Position.Y * _PreviewScale.Scale);
            }
        }
        public static string PointAPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_6;

        public Point PointB
        {
            get
            {
                WELTAREL.PreviewDocument.Settings.StapleInfo _StaplingInfo = this._StapleArea.StapleInfo;
                Point _Point = _StaplingInfo.Position;
                // For a reversed staple StapleLegHeight is negative, so B, C, E and F move above
                // the crown, to y 15 in the worked example.
                return new Point(_Point.X * _PreviewScale.Scale, (_StaplingInfo.Position.Y+StapleLegHeight) * _PreviewScale.Scale);
            }
        }
        public static string PointBPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_7;

        public Point PointC
        {
            get
            {
                WELTAREL.PreviewDocument.Settings.StapleInfo _StaplingInfo = this._StapleArea.StapleInfo;
                Point _Point = _StaplingInfo.Position;
                // Math.Abs keeps C moving right even when the leg height is negative, so a
                // reversed staple changes only vertically.
                return new Point((_Point.X + Math.Abs(StapleLegHeight * 2)) * _PreviewScale.Scale, (_StaplingInfo.Position.Y+StapleLegHeight) * _PreviewScale.Scale);
            }
        }
        public static string PointCPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_8;

        public Point PointD
        {
            get
            {
                WELTAREL.PreviewDocument.Settings.StapleInfo _StaplingInfo = this._StapleArea.StapleInfo;
                Point _Point = _StaplingInfo.Position;
                return new Point((_Point.X + _StaplingInfo.Length) * _PreviewScale.Scale, _StaplingInfo.Position.Y * _PreviewScale.Scale);
            }
        }
        public static string PointDPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_9;

        public Point PointE
        {
            get
            {

                WELTAREL.PreviewDocument.Settings.StapleInfo _StaplingInfo = this._StapleArea.StapleInfo;
                Point _Point = _StaplingInfo.Position;
                return new Point((_Point.X + _StaplingInfo.Length) * _PreviewScale.Scale, (_StaplingInfo.Position.Y+StapleLegHeight) * _PreviewScale.Scale);
            }
        }
        public static string PointEPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_10;

        public Point PointF
        {
            get
            {
                WELTAREL.PreviewDocument.Settings.StapleInfo _StaplingInfo = this._StapleArea.StapleInfo;
                Point _Point = _StaplingInfo.Position;
                // The mirror of C: it moves left from E by the same absolute amount.
                return new Point((_Point.X + _StaplingInfo.Length-Math.Abs(StapleLegHeight * 2)) * _PreviewScale.Scale, (_StaplingInfo.Position.Y+StapleLegHeight) * _PreviewScale.Scale);
            }
        }
        public static string PointFPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_11;

        public double StapleThickness
        {
            get
            {
                // Stroke width of 5 unscaled units, the same at every staple length.
                return 5 * (_PreviewScale.Scale);
            }
        }
        public static string StapleThicknessPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_12;

        public Point OffSet
        {
            get
            { 
                // X is Padding_X scaled by length over the standard length, so length 30 at scale
                // 1 gives 8 and length 60 gives 16. A zero length gives 0. Y is always 9 times the
                // scale.
                return new Point(Padding_X * (this._StapleArea.StapleInfo).Length / Standard_StapleLenth * _PreviewScale.Scale, Padding_Y * _PreviewScale.Scale);
            }
        }
        public static string OffSetPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_13;

        public Point StapleImagePosition
        {
            get
            {
                WELTAREL.PreviewDocument.Settings.StapleInfo _StaplingInfo = this._StapleArea.StapleInfo;
                Point _Point = _StaplingInfo.Position;
                // The image's top-left corner is the scaled staple start moved up and left by
                // OffSet, so the image frames the staple with a margin.
                return new Point(_Point.X * _PreviewScale.Scale - OffSet.X, _StaplingInfo.Position.Y * _PreviewScale.Scale - OffSet.Y);
            }
        }
        public static string StapleImagePositionPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_14;

        public double StapleImageWidth
        {
            get
            {
                // Scaled length plus OffSet.X on both sides. For length 30 at scale 1 this is 30 +
                // 2 * 8 = 46.
                return (_StapleArea.StapleInfo).Length * _PreviewScale.Scale + 2 * OffSet.X;
            }
        }
        public static string StapleImageWidthPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_15;

        public double StapleImageHeight
        {
            get
            {
                return Standard_StapleHeight * _PreviewScale.Scale;
            }
        }
        public static string StapleImageHeightPropertyName = WELTAREL.PrintPreview.Localization.LocalizationData.Strings.S_16;

        /// <summary>
        /// Static field initializers run in textual order, so this array must stay below the name
        /// fields it reads. Placed above them, it would capture nulls.
        /// </summary>
        private static string[] PropertyNames = new string[]{     StapleAreaPositionPropertyName,
                                                                        StapleAreaWidthPropertyName,
                                                                        StapleAreaHeightPropertyName,                                                                        
                                                                        StaplePositionPropertyName,
                                                                        StapleLengthPropertyName,
                                                                        PointAPropertyName,
                                                                        PointBPropertyName,
                                                                        PointCPropertyName,
                                                                        PointDPropertyName,
                                                                        PointEPropertyName,
                                                                        PointFPropertyName,
                                                                        StapleThicknessPropertyName,
                                                                        OffSetPropertyName,
                                                                        StapleImagePositionPropertyName,
                                                                        StapleImageWidthPropertyName,
                                                                        StapleImageHeightPropertyName                                                                        
                                                                        };
        /// <summary>
        /// Height of the staple legs below the crown; a reversed staple is seen from the other side,
        /// so its legs point up.
        /// </summary>
        private double StapleLegHeight
        {
            get { return _IsReverseStaple ? -HEIGHT : HEIGHT; }
        }

        /// <summary>
        /// A new scale changes every value named in <see cref="PropertyNames"/>.
        /// </summary>
        private void PreviewScalePropertyChangeHandler(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every listed name is raised whichever property of the scale changed, because
            // e.PropertyName is not checked.
            foreach (string propertyName in PropertyNames)
            {
                OnPropertyChanged(propertyName);
            }
        }

        #region IDispose Members
        public void Dispose()
        {
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate built from the same target and method compares equal, so this
                // removes the handler added in the constructor. A second call finds nothing to
                // remove.
                _PreviewScale.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(PreviewScalePropertyChangeHandler);
            }
        }
        #endregion
    }
}
