/*
 * Converts the corner points of a tab page's page region and of three clip regions (above the tab,
 * below the tab, right of the tab area) into preview coordinates by multiplying each coordinate by
 * the shared preview scale. It also exposes the page's total rotation angle and an X/Y translation
 * for the rotated page. The constructor subscribes to the PreviewScale's PropertyChanged event.
 * Every getter recomputes from tabPageSetting on each read, so a scale change only needs to raise
 * change notifications for the scaled names for bindings to pick up new values. Dispose must be
 * called to remove the subscription; otherwise the scale object keeps this instance reachable and
 * keeps notifying it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation;
using WELTAREL.PreviewDocument.Settings;
using Localization;

namespace ChildSheetOffset
{
    /// <summary>
    /// Exposes the page region and the clip regions of a tab page scaled to the preview.
    /// </summary>
    internal partial class PageRegionViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// The property names come from StringResources, so the names raised through
        /// OnPropertyChanged are whatever those resources return. Static initializers run in
        /// textual order, so these fields must stay above scaledPropertyNames, which copies their
        /// values when the type is initialized.
        /// </summary>
        public static string PageRegion_UpperLeftPropertyName = StringResources.PageRegionUpperLeft();
        public static string PageRegion_UpperRightPropertyName = StringResources.PageRegionUpperRight();
        public static string PageRegion_LowerRightPropertyName = StringResources.PageRegionLowerRight();
        public static string PageRegion_LowerLeftPropertyName = StringResources.PageRegionLowerLeft();
        public static string UpperClipRegion_UpperLeftPropertyName = StringResources.UpperClipRegionUpperLeft();
        public static string UpperClipRegion_UpperRightPropertyName = StringResources.UpperClipRegionUpperRight();
        public static string UpperClipRegion_LowerRightPropertyName = StringResources.UpperClipRegionLowerRight();
        public static string UpperClipRegion_LowerLeftPropertyName = StringResources.UpperClipRegionLowerLeft();
        public static string LowerClipRegion_UpperLeftPropertyName = StringResources.LowerClipRegionUpperLeft();
        public static string LowerClipRegion_UpperRightPropertyName = StringResources.LowerClipRegionUpperRight();
        public static string LowerClipRegion_LowerRightPropertyName = StringResources.LowerClipRegionLowerRight();
        public static string LowerClipRegion_LowerLeftPropertyName = StringResources.LowerClipRegionLowerLeft();
        public static string RightMarginClipRegion_UpperLeftPropertyName = StringResources.RightMarginClipRegionUpperLeft();
        public static string RightMarginClipRegion_UpperRightPropertyName = StringResources.RightMarginClipRegionUpperRight();
        public static string RightMarginClipRegion_LowerRightPropertyName = StringResources.RightMarginClipRegionLowerRight();
        public static string RightMarginClipRegion_LowerLeftPropertyName = StringResources.RightMarginClipRegionLowerLeft();
        public static string TransformXPropertyName = StringResources.TransformX();
        public static string TransformYPropertyName = StringResources.TransformY();

        /// <summary>
        /// Names of all properties depending on the preview scale
        /// </summary>
        private static string[] scaledPropertyNames = new string[]
        {
            PageRegion_UpperLeftPropertyName,
            PageRegion_UpperRightPropertyName,
            PageRegion_LowerRightPropertyName,
            PageRegion_LowerLeftPropertyName,
            UpperClipRegion_UpperLeftPropertyName,
            UpperClipRegion_UpperRightPropertyName,
            UpperClipRegion_LowerRightPropertyName,
            UpperClipRegion_LowerLeftPropertyName,
            LowerClipRegion_UpperLeftPropertyName,
            LowerClipRegion_UpperRightPropertyName,
            LowerClipRegion_LowerRightPropertyName,
            LowerClipRegion_LowerLeftPropertyName,
            RightMarginClipRegion_UpperLeftPropertyName,
            RightMarginClipRegion_UpperRightPropertyName,
            RightMarginClipRegion_LowerRightPropertyName,
            RightMarginClipRegion_LowerLeftPropertyName,
            TransformXPropertyName,
            TransformYPropertyName
        };

        /// <summary>
        /// The scale object is shared with other view models, and its Scale value is read on every
        /// getter call rather than cached.
        /// </summary>
        private PreviewScale scale;
        private TabPageSetting tabPageSetting;
        private int additionalRotationAngle;
        private SimulationInfoCollection childSimulations;

        /// <summary>
        /// Constructor
        /// </summary>
        public PageRegionViewModel(TabPageSetting tabPageSetting, RotationSetting additionalRotation, PreviewScale scale, SimulationInfoCollection childSimulations)
        {
            this.scale = scale;
            this.tabPageSetting = tabPageSetting;
            // A null additional rotation counts as 0 degrees, so RotationAngle then equals the tab
            // page's own angle.
            this.additionalRotationAngle = additionalRotation == null ? 0 : additionalRotation.RotationAngle;
            this.childSimulations = childSimulations;
            // A PropertyChanged event of any kind on the scale re-raises every scaled name,
            // regardless of which scale property changed.
            this.scale.PropertyChanged += new PropertyChangedEventHandler(this.OnScalePropertyChanged);
        }

        public Point PageRegion_UpperLeft
        {
            // Indexes 0 to 3 of each region array are read as upper-left, upper-right, lower-right
            // and lower-left. A region with fewer than four points makes the getter throw. For
            // example, point (200, 100) at scale 0.5 becomes (100, 50).
            get { return this.ScalePoint(this.tabPageSetting.PageRegion[0]); }
        }

        public Point PageRegion_UpperRight
        {
            get { return this.ScalePoint(this.tabPageSetting.PageRegion[1]); }
        }

        public Point PageRegion_LowerRight
        {
            get { return this.ScalePoint(this.tabPageSetting.PageRegion[2]); }
        }

        public Point PageRegion_LowerLeft
        {
            get { return this.ScalePoint(this.tabPageSetting.PageRegion[3]); }
        }

        public Point UpperClipRegion_UpperLeft
        {
            get { return this.ScalePoint(this.tabPageSetting.ClipRegionAboveTabIndex[0]); }
        }

        public Point UpperClipRegion_UpperRight
        {
            get { return this.ScalePoint(this.tabPageSetting.ClipRegionAboveTabIndex[1]); }
        }

        public Point UpperClipRegion_LowerRight
        {
            get { return this.ScalePoint(this.tabPageSetting.ClipRegionAboveTabIndex[2]); }
        }

        public Point UpperClipRegion_LowerLeft
        {
            get { return this.ScalePoint(this.tabPageSetting.ClipRegionAboveTabIndex[3]); }
        }

        public Point LowerClipRegion_UpperLeft
        {
            get { return this.ScalePoint(this.tabPageSetting.ClipRegionBelowTabIndex[0]); }
        }

        public Point LowerClipRegion_UpperRight
        {
            get { return this.ScalePoint(this.tabPageSetting.ClipRegionBelowTabIndex[1]); }
        }

        public Point LowerClipRegion_LowerRight
        {
            get { return this.ScalePoint(this.tabPageSetting.ClipRegionBelowTabIndex[2]); }
        }

        public Point LowerClipRegion_LowerLeft
        {
            get { return this.ScalePoint(this.tabPageSetting.ClipRegionBelowTabIndex[3]); }
        }

        public Point RightMarginClipRegion_UpperLeft
        {
            get { return this.ScalePoint(this.tabPageSetting.ClipRegionOnRightOfTabArea[0]); }
        }

        public Point RightMarginClipRegion_UpperRight
        {
            get { return this.ScalePoint(this.tabPageSetting.ClipRegionOnRightOfTabArea[1]); }
        }

        public Point RightMarginClipRegion_LowerRight
        {
            get { return this.ScalePoint(this.tabPageSetting.ClipRegionOnRightOfTabArea[2]); }
        }

        public Point RightMarginClipRegion_LowerLeft
        {
            get { return this.ScalePoint(this.tabPageSetting.ClipRegionOnRightOfTabArea[3]); }
        }

        /// <summary>
        /// Rotation of the tab page including the additional rotation
        /// </summary>
        public double RotationAngle
        {
            // The sum can exceed 360, for example 270 + 180 = 450. TransformX and TransformY
            // reduce it with % 360.
            get { return this.tabPageSetting.RotationAngle + this.additionalRotationAngle; }
        }

        public double TransformX
        {
            get
            {
                // Only an angle of exactly 90 or 180 after the modulo produces a shift. Other
                // angles give 0, including 270, angles that are not right angles, and negative
                // angles (C# % keeps the sign, so -90 stays -90). The lower-right corner,
                // PageRegion[2], serves as the page extent. For example, angle 450 becomes 90;
                // with a lower-right corner of (600, 800) and scale 0.5, the result is 800 × 0.5 =
                // 400.
                double angle = this.RotationAngle % 360;
                double offset = 0;
                if (angle == 90)
                {
                    offset = this.tabPageSetting.PageRegion[2].Y;
                }
                else if (angle == 180)
                {
                    offset = this.tabPageSetting.PageRegion[2].X;
                }
                return offset * this.scale.Scale;
            }
        }

        public double TransformY
        {
            get
            {
                // Only an angle of exactly 180 or 270 after the modulo shifts vertically: 180 uses
                // the lower-right Y and 270 uses its X. For example, angle 270 with a lower-right
                // corner of (600, 800) at scale 0.5 gives 600 × 0.5 = 300.
                double angle = this.RotationAngle % 360;
                double offset = 0;
                if (angle == 180)
                {
                    offset = this.tabPageSetting.PageRegion[2].Y;
                }
                else if (angle == 270)
                {
                    offset = this.tabPageSetting.PageRegion[2].X;
                }
                return offset * this.scale.Scale;
            }
        }

        public SimulationInfoCollection ChildSimulations
        {
            // Passed through unscaled and absent from scaledPropertyNames, so no notification is
            // raised for it when the scale changes.
            get { return this.childSimulations; }
        }

        public void Dispose()
        {
            // Removing works with a fresh delegate instance because delegate equality compares the
            // target object and the method.
            this.scale.PropertyChanged -= new PropertyChangedEventHandler(this.OnScalePropertyChanged);
        }

        private void OnScalePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raises all eighteen names: the sixteen corner points plus TransformX and TransformY.
            // RotationAngle is not raised because it does not depend on the scale.
            foreach (string propertyName in scaledPropertyNames)
            {
                this.OnPropertyChanged(propertyName);
            }
        }

        private Point ScalePoint(Point point)
        {
            // Both coordinates are multiplied by the same factor and no rotation is applied here.
            // Rotation reaches the view only through RotationAngle, TransformX and TransformY.
            return new Point(point.X * this.scale.Scale, point.Y * this.scale.Scale);
        }
    }
}
