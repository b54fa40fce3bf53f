/*
 * Supplies a print preview with a staple area's geometry in screen units, computing each getter on
 * demand by multiplying the stored StapleAreaInfo coordinates by the current PreviewScale.Scale.
 * The constructor subscribes to the scale's PropertyChanged, and any scale change raises
 * PropertyChanged for every name in EnvList so that bindings read the scaled values again. Dispose
 * removes that subscription; the scale holds a reference to this view model until it is called.
 * Staple and icon sizes are fixed constants in unscaled units, and the icon getters build on
 * OffSet, which grows with the staple's length.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrintPreview;

namespace ChildSheetOffset
{
    class StapleAreaViewModel : BaseViewModel, IDisposable
    {
        #region PropertyName

        /// <summary>
        /// These localized strings are the property names passed to OnPropertyChanged, so each must
        /// match the binding path of the view that reads it.
        /// </summary>
        public static string StapleAreaPositionPropertyName = Locale.CRSET_ID_497.Localize();
        public static string StapleAreaWidthPropertyName = Locale.CRSET_ID_498.Localize();
        public static string StapleAreaHeightPropertyName = Locale.CRSET_ID_499.Localize();
        public static string StapleOrientationAnglePropertyName = Locale.CRSET_ID_500.Localize();
        public static string StaplePositionPropertyName = Locale.CRSET_ID_501.Localize();
        public static string StapleLengthPropertyName = Locale.CRSET_ID_502.Localize();
        public static string StapleLinePropertyName = Locale.CRSET_ID_503.Localize();
        public static string StaplePointPropertyName = Locale.CRSET_ID_504.Localize();
        public static string StapleThicknessPropertyName = Locale.CRSET_ID_505.Localize();
        public static string PointThicknessPropertyName = Locale.CRSET_ID_506.Localize();
        public static string OffSetPropertyName = Locale.CRSET_ID_507.Localize();
        public static string StapleImagePositionPropertyName = Locale.CRSET_ID_508.Localize();
        public static string StapleImageWidthPropertyName = Locale.CRSET_ID_509.Localize();
        public static string StapleImageHeightPropertyName = Locale.CRSET_ID_510.Localize();
        #endregion

        #region Env List
        /// <summary>
        /// Static initializers run in textual order, so this array must stay below the name fields
        /// or its entries would be null. The orientation angle is left out because it does not
        /// depend on the scale.
        /// </summary>
        static string[] EnvList = new string[] {           
            StapleAreaPositionPropertyName,
            StapleAreaWidthPropertyName,
            StapleAreaHeightPropertyName,
            StaplePositionPropertyName,
            StapleLengthPropertyName,
            StapleLinePropertyName,
            StaplePointPropertyName,
            StapleThicknessPropertyName,
            PointThicknessPropertyName,
            OffSetPropertyName,
            StapleImagePositionPropertyName,
            StapleImageWidthPropertyName,
            StapleImageHeightPropertyName
        };
        #endregion

        #region Fileds

        /// <summary>
        /// Unscaled sizes. StapleWidth is the inset cut from each end of the staple line,
        /// StapleHeight is its stroke thickness, and PointWidth is the thickness of the end points.
        /// </summary>
        const double StapleWidth = 5.0;
        const double StapleHeight = 5.0;
        const double PointWidth = 4.0;
        /// <summary>
        /// Icon sizes. The horizontal icon offset is StapleIcnWidth for a staple of
        /// LargeStapleLength and shrinks in proportion for shorter staples.
        /// </summary>
        const double StapleIcnWidth = 8.0;
        const double StapleIcnHeight = 9.0;
        const double IcnHeight = 18.0;
        const double LargeStapleLength = 30.0;

        private StapleAreaInfo stapleAreaInfo;
        private PreviewScale scale;
        private bool isReversematteImage;
        #endregion

        #region Init
        /// <summary>
        /// Init staple area model
        /// </summary>
        /// <param name="stapleArea">
        /// staple area position
        /// </param>
        /// <param name="scale">
        /// preview image scale
        /// </param>
        /// <param name="reverseImage">
        /// is reverse image or no. true, reverse. false no
        /// </param>
        public StapleAreaViewModel(StapleAreaInfo stapleArea, PreviewScale scale, bool reverseImage)
        {
            stapleAreaInfo = stapleArea;
            this.scale = scale;
            // A scale change alters every scaled getter, so the handler refreshes them all.
            // Dispose must remove this handler.
            this.scale.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ValueChangedEvent);
        }
        #endregion

        /// <summary>
        /// The tooltip text is looked up again on each read.
        /// </summary>
        public String ToolTip
        {
            get
            {
                return Locale.CRSET_ID_1151.Localize();
            }
        }
        #region Staple information

        public Thickness StapleAreaPosition
        {
            get
            {
                Point position = stapleAreaInfo.Position;

                // Used as a margin, so only Left and Top are set. For example, a position of (40,
                // 20) at scale 0.5 gives a Thickness of (20, 10, 0, 0).
                return new Thickness(position.X * scale.Scale, stapleAreaInfo.Position.Y * scale.Scale, 0.0, 0.0);
            }
        }

        public double StapleAreaWidth
        {
            get
            {
                return stapleAreaInfo.Width * scale.Scale;
            }
        }

        public double StapleAreaHeight
        {
            get
            {
                return stapleAreaInfo.Height * scale.Scale;
            }
        }

        public double StapleOrientationAngle
        {
            get
            {
                // Negated, so the view rotates opposite to the sign of the stored angle. This
                // getter is not scaled.
                return stapleAreaInfo.OrientationAngle * -1;
            }
        }

        public Thickness StaplePosition
        {
            get
            {
                StapleInfo stapleInfo = stapleAreaInfo.StapleInfo;
                Point position = stapleInfo.Position;
                // The Thickness holds both endpoints: Left/Top is the staple start and
                // Right/Bottom is the start moved right by the scaled length. With X=10, Y=4,
                // Length=30 and scale 2, this gives (20, 8, 80, 8).
                return new Thickness(position.X * scale.Scale, stapleInfo.Position.Y * scale.Scale,
                    (stapleInfo.Position.X * scale.Scale) + this.StapleLength, (stapleInfo.Position.Y * scale.Scale));
            }
        }

        public double StapleLength
        {
            get
            {

                return stapleAreaInfo.StapleInfo.Length * scale.Scale;
            }
        }

        public Rect StapleLine
        {
            get
            {
                StapleInfo stapleInfo = stapleAreaInfo.StapleInfo;
                Point position = stapleInfo.Position;
                // Inset by StapleWidth at each end before scaling, and zero height. With X=10,
                // Length=30 and scale 2, the line runs from 30 to 70. For lengths under 10 the two
                // points cross, and the Rect(Point, Point) constructor normalizes them.
                return new Rect(new Point((position.X + StapleWidth ) * scale.Scale, stapleInfo.Position.Y * scale.Scale),
                    new Point((stapleInfo.Position.X + stapleInfo.Length - StapleWidth) * scale.Scale, stapleInfo.Position.Y * scale.Scale));

            }
        }

        public Rect StaplePoint
        {
            get
            {
                StapleInfo stapleInfo = stapleAreaInfo.StapleInfo;
                Point position = stapleInfo.Position;
                // The same horizontal span as StapleLine, but with no inset, so it reaches both
                // ends of the staple.
                return new Rect(new Point(position.X * scale.Scale, stapleInfo.Position.Y * scale.Scale),
                    new Point((stapleInfo.Position.X + stapleInfo.Length) * scale.Scale, stapleInfo.Position.Y * scale.Scale));

            }
        }

        public double StapleThickness
        {
            get { return StapleHeight * scale.Scale; }
        }

        public double PointThickness
        {
            get { return PointWidth * scale.Scale; }
        }

        public void Dispose()
        {
            // Dispose only unsubscribes from the scale; nothing else is released.
            ValueChangedEvent(true);
        }

        /// <summary>
        /// A new scale changes every value named in <see cref="EnvList"/>.
        /// </summary>
        private void ValueChangedEvent(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            foreach (string propertyName in EnvList)
            {
                OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Ends the scale subscription made in the constructor.
        /// </summary>
        private void ValueChangedEvent(bool disposing)
        {
            if (disposing)
            {
                // Removing through a new delegate instance works because delegates compare equal
                // when their target and method match.
                this.scale.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ValueChangedEvent);
            }
        }
        #endregion

        #region Icon
        public Point OffSet
        {
            get
            {

                // The horizontal offset scales with the staple length against LargeStapleLength. A
                // length of 15 at scale 1 gives 8*15/30 = 4, and the vertical offset is 9.
                return new Point(StapleIcnWidth * this.stapleAreaInfo.StapleInfo.Length / LargeStapleLength * scale.Scale,
                    StapleIcnHeight * scale.Scale);
            }
        }

        public Point StapleImagePosition
        {
            get
            {

                StapleInfo stapleInfo = stapleAreaInfo.StapleInfo;
                Point position = stapleInfo.Position;

                // The icon origin is the staple start moved up and left by OffSet, so the icon
                // surrounds the staple.
                return new Point(position.X * scale.Scale - this.OffSet.X, stapleInfo.Position.Y * scale.Scale - this.OffSet.Y);
            }
        }

        public double StapleImageWidth
        {
            get
            {
                // The icon width adds OffSet.X on both sides. A length of 15 at scale 1 gives 15 +
                // 2*4 = 23.
                return stapleAreaInfo.StapleInfo.Length * scale.Scale + 2 * this.OffSet.X;
            }
        }

        public double StapleImageHeight
        {
            get
            {
                // The icon height stays fixed whatever the staple length.
                return IcnHeight * scale.Scale;
            }
        }
        #endregion
    }
}
