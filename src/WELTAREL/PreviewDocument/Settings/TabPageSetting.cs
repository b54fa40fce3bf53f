/*
 * Bundles the point lists and the angle that describe a tab page, so they can travel together as
 * one ISetting. The constructor stores each argument as given, with no checks on null, point count
 * or point order. Each property returns its field directly, so a caller that edits a returned
 * collection changes what every other holder of this setting sees.
 */
using System.Windows;
using System.Collections.ObjectModel;
using PrintTicketLib.Device.PrintSettingsData;
namespace WELTAREL.PreviewDocument.Settings
{
    /// <summary>
    /// Geometry for a tab page: the page outline, three clip polygons and a rotation. All
    /// collections are stored by reference, not copied.
    /// </summary>
    public class TabPageSetting:ISetting
    {
        private Collection<Point> _pageRegion;
        /// <summary>
        /// The three clip lists are kept apart from each other and from the page outline. Nothing
        /// here checks that they lie inside PageRegion or fit together.
        /// </summary>
        private Collection<Point> _clipRegionAboveTabIndex;
        private Collection<Point> _clipRegionBelowTabIndex;
        private Collection<Point> _clipRegionOnRightOfTabArea;
        /// <summary>
        /// Returned unchanged by RotationAngle; its unit comes from the caller.
        /// </summary>
        private double _rotation;

        /// <summary>
        /// Keep the arguments in this order. The three clip lists share one type, so swapping two
        /// of them still compiles.
        /// </summary>
        public TabPageSetting(Collection<Point> pageRegion,
                               Collection<Point> clipRegionAboveTabIndex,
                               Collection<Point> clipRegionBelowTabIndex,
                               Collection<Point> clipRegionOnRightOfTabArea,
                               double rotation)
        {
            _pageRegion = pageRegion;
            _clipRegionAboveTabIndex = clipRegionAboveTabIndex;
            _clipRegionBelowTabIndex = clipRegionBelowTabIndex;
            _clipRegionOnRightOfTabArea = clipRegionOnRightOfTabArea;
            _rotation = rotation;
        }

        public double RotationAngle
        {
            get
            {
                return _rotation;
            }
        }

        public Collection<Point> ClipRegionAboveTabIndex
        {
            get
            {
                return _clipRegionAboveTabIndex;
            }
        }

        public Collection<Point> ClipRegionBelowTabIndex
        {
            get
            {
                return _clipRegionBelowTabIndex;
            }
        }

        public Collection<Point> ClipRegionOnRightOfTabArea
        {
            get
            {
                return _clipRegionOnRightOfTabArea;
            }
        }

        public Collection<Point> PageRegion
        {
            get
            {
                return _pageRegion;
            }
        }

    }
}
