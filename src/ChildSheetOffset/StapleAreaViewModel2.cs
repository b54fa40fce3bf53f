/*
 * Computes, for one staple area in the print preview, the on-screen geometry of the area, the
 * staple line, the four corners of the staple mark and the staple image. Each value comes from
 * multiplying a page-space value in a StapleAreaInfo by the current PreviewScale factor. Nothing
 * scaled is cached: every getter reads _scale.Scale when called. When the shared scale object
 * reports any property change, the handler raises PropertyChanged for every name in
 * StapleAreaBindingPropertyList, and bound views re-read the values. The constructor subscribes to
 * the scale and Dispose removes that subscription; mirroring is fixed at construction from the
 * orientation angle and the reverse flag.
 */
using System.Windows;
using WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrintPreviewApp.Model;
using System;
using WELTAREL.PreviewAreaControlLib.ViewModel;

namespace ChildSheetOffset
{
    /// <summary>
    /// 对视图模型style类。
    /// </summary>
    partial class StapleAreaViewModel2 : BaseViewModel, IDisposable
    {
        // 字段
        #region Fields

        private const double StapleObject_Thickness = 5d;
        /// <summary>
        /// Horizontal image margin per 30 units of staple length, before scaling; OffSet.X = 8 *
        /// Length / 30 * scale.
        /// </summary>
        private const double StapleObject_X_To_Length_Y = 8d;
        /// <summary>
        /// Vertical image margin before scaling; the staple image is twice this high and starts
        /// this far above the staple line, so it is centred on the line.
        /// </summary>
        private const double StapleObject_Y = 9d;
        /// <summary>
        /// Height of the staple mark between the staple line and PointB/PointC, in unscaled units;
        /// the mark is as high as it is thick.
        /// </summary>
        private const double Generic_Thickness = StapleObject_Thickness;

        /// <summary>
        /// Unscaled page-space source of every position, size and angle below; it is read on each
        /// get, not copied into fields.
        /// </summary>
        private StapleAreaInfo _stapleArea;
        /// <summary>
        /// Shared zoom source; its Scale multiplies every unscaled value, and its PropertyChanged
        /// drives the notifications raised here.
        /// </summary>
        private PreviewScale _scale;
        private bool _reverseStapleImage;
        private bool _reverseStapleImageX;
        private bool _reverseStapleImageY;

        #endregion Fields

        // ctor
        #region Constructors
        public StapleAreaViewModel2(StapleAreaInfo stapleArea, PreviewScale scale, bool reverseStapleImage)
        {
            this._stapleArea = stapleArea;
            this._reverseStapleImage = reverseStapleImage;
            this._reverseStapleImageX = false;
            this._reverseStapleImageY = false;
            // Only 90 and 0 degrees pick an axis: with reversing on, 90 mirrors along X and 0
            // along Y. Any other angle, or reversing off, leaves both axis flags false, while
            // ReverseImage still follows the plain flag. The comparisons are exact, so 89.999
            // counts as neither.
            if (stapleArea.OrientationAngle == 90d && this._reverseStapleImage)
            {
                this._reverseStapleImageX = true;
                this._reverseStapleImageY = false;
            }
            else if (stapleArea.OrientationAngle == 0 && this._reverseStapleImage)
            {
                this._reverseStapleImageX = false;
                this._reverseStapleImageY = true;
            }
            this._scale = scale;
            // The scale keeps a reference to this handler until Dispose runs, so each instance has
            // to be disposed when its staple area is dropped.
            this._scale.PropertyChanged += this.OnScalePropertyChanged;
        }
        #endregion Constructors

        #region Public registered Member

        /// <summary>
        /// Names passed to OnPropertyChanged; each must match its property name exactly for
        /// bindings to refresh.
        /// </summary>
        public static string StapleAreaPositionPropertyName = "StapleAreaPosition";
        public static string StapleAreaWidthPropertyName = "StapleAreaWidth";
        public static string StapleAreaHeightPropertyName = "StapleAreaHeight";
        public static string StapleOrientationAnglePropertyName = "StapleOrientationAngle";
        public static string StaplePositionPropertyName = "StaplePosition";
        public static string StapleLengthPropertyName = "StapleLength";
        public static string PointAPropertyName = "PointA";
        public static string PointBPropertyName = "PointB";
        public static string PointCPropertyName = "PointC";
        public static string PointDPropertyName = "PointD";

        public static string StapleThicknessPropertyName = "StapleThickness";
        public static string OffSetPropertyName = "OffSet";
        public static string StapleImagePositionPropertyName = "StapleImagePosition";
        public static string StapleImageWidthPropertyName = "StapleImageWidth";
        public static string StapleImageHeightPropertyName = "StapleImageHeight";
        #endregion Public registered Member

        // 导出属性
        #region Public property

        /// <summary>
        /// 返回订书针区域的ToolTip文本。
        /// </summary>	
        public string ToolTip
        {
            get
            {
                return Resource.EasyPrint_Staple_StapleArea;
            }
        }

        /// <summary>
        /// 订书针板块位置是否缩放时有变化
        /// </summary>
        public Thickness StapleAreaPosition
        {
            get
            {
                // Only the left and top members carry the offset and right and bottom stay zero,
                // so the Thickness acts as a margin that places the area; position (10, 20) at
                // scale 1.5 gives (15, 30, 0, 0).
                Point position = _stapleArea.Position;
                return new Thickness(position.X * _scale.Scale, _stapleArea.Position.Y * _scale.Scale, 0.0d, 0.0d);
            }
        }

        /// <summary>
        /// StapleAbout(订书针区)的宽度是否缩放时有变化
        /// </summary>
        public double StapleAreaWidth
        {
            get
            {
                return _stapleArea.Width * _scale.Scale;
            }
        }

        /// <summary>
        /// StapleAbout(订书针区)的高度是否缩放时有变化
        /// </summary>
        public double StapleAreaHeight
        {
            get
            {
                return _stapleArea.Height * _scale.Scale;
            }
        }

        /// <summary>
        /// 是否旋转Staple的角度变化
        /// </summary>
        public double StapleOrientationAngle
        {
            get
            {
                // Negated, so a stored angle of 90 is reported as -90; it does not depend on the
                // scale and so is not in the notification list.
                return _stapleArea.OrientationAngle * -1d;
            }
        }


        /// <summary>
        /// 订书针位置变化时候经常发生缩放
        /// </summary>
        public Thickness StaplePosition
        {
            get
            {
                StapleInfo staple = _stapleArea.StapleInfo;
                Point position = staple.Position;
                // The Thickness packs the staple line's two ends: left/top is the scaled start,
                // and right/bottom is the scaled end (same Y, X plus the already scaled
                // StapleLength). Position (10, 20), length 30 and scale 2 give (20, 40, 80, 40).
                return new Thickness(position.X * _scale.Scale, staple.Position.Y * _scale.Scale, staple.Position.X * _scale.Scale + StapleLength, staple.Position.Y * _scale.Scale);
            }
        }

        /// <summary>
        /// 长度的staple是缩放的时候有变化
        /// </summary>
        public double StapleLength
        {
            get
            {
                return _stapleArea.StapleInfo.Length * _scale.Scale;
            }
        }

        /// <summary>
        /// PointA是表示转角是否缩放时有变化
        /// </summary>
        public Point PointA
        {
            get
            {
                StapleInfo staple = _stapleArea.StapleInfo;
                Point position = staple.Position;
                // PointA to PointD trace the mark rectangle above the staple line: A is the scaled
                // start, B and C lie Generic_Thickness units higher, and D is the scaled end.
                // Position (10, 20), length 30 and scale 2 give (20, 40), (20, 30), (80, 30) and
                // (80, 40).
                return new Point(position.X * _scale.Scale, staple.Position.Y * _scale.Scale);
            }
        }

        /// <summary>
        /// PointB是表示转角是否缩放时有变化
        /// </summary>
        public Point PointB
        {
            get
            {
                StapleInfo staple = _stapleArea.StapleInfo;
                Point position = staple.Position;
                // Y is reduced before scaling, so the rise above the line grows with zoom: 5 units
                // become 10 pixels at scale 2.
                return new Point(position.X * _scale.Scale, (staple.Position.Y - Generic_Thickness) * _scale.Scale);
            }
        }

        /// <summary>
        /// PointC是表示转角是否缩放时有变化
        /// </summary>
        public Point PointC
        {
            get
            {
                StapleInfo staple = _stapleArea.StapleInfo;
                Point position = staple.Position;
                return new Point((position.X + staple.Length) * _scale.Scale, (staple.Position.Y - Generic_Thickness) * _scale.Scale);
            }
        }

        /// <summary>
        /// PointD是表示转角是否缩放时有变化
        /// </summary>
        public Point PointD
        {
            get
            {
                StapleInfo staple = _stapleArea.StapleInfo;
                Point position = staple.Position;
                return new Point((position.X + staple.Length) * _scale.Scale, staple.Position.Y * _scale.Scale);
            }
        }

        /// <summary>
        /// 是否缩放时图像厚度有变化
        /// </summary>
        public double StapleThickness
        {
            get
            {
                // Independent of the staple area; only the zoom changes it.
                return StapleObject_Thickness * _scale.Scale;
            }
        }

        /// <summary>
        /// 表示的订书针的偏移量变化
        /// </summary>
        public Point OffSet
        {
            get
            {
                // The X margin grows with staple length and the Y margin does not: length 30 at
                // scale 2 gives (16, 18), and length 15 gives (8, 18).
                return new Point(StapleObject_X_To_Length_Y * _stapleArea.StapleInfo.Length / 30d * _scale.Scale, StapleObject_Y * _scale.Scale);
            }
        }

        /// <summary>
        /// 在展示图像订书针的位置
        /// </summary>
        public Point StapleImagePosition
        {
            get
            {
                StapleInfo staple = _stapleArea.StapleInfo;
                Point position = staple.Position;
                // Shifts the image up and left by OffSet, so it overhangs the staple line by
                // OffSet.X at each end; with the values above this is (20 - 16, 40 - 18) = (4,
                // 22).
                return new Point(position.X * _scale.Scale - OffSet.X, staple.Position.Y * _scale.Scale - OffSet.Y);
            }
        }

        /// <summary>
        /// 展示时凑BINDING(装订)图像宽度的变化
        /// </summary>
        public double StapleImageWidth
        {
            get
            {
                // Line length plus one margin on each side: 30 * 2 + 2 * 16 = 92.
                return _stapleArea.StapleInfo.Length * _scale.Scale + 2 * OffSet.X;
            }
        }

        /// <summary>
        /// 展示offset订书针的图像(订)的高度的变化
        /// </summary>
        public double StapleImageHeight
        {
            get
            {
                // 9 * 2 * 2 = 36 at scale 2, so the image reaches OffSet.Y below the line as well
                // as above it.
                return StapleObject_Y * 2 * _scale.Scale;
            }
        }

        /// <summary>
        /// 来定义庇护后整体图像潜在的需要
        /// </summary>
        public int ReverseImage
        {
            get
            {
                // A sign factor rather than a bool, so it can multiply a scale directly; it is -1
                // whenever reversing was requested, whatever the angle.
                return this._reverseStapleImage ? -1 : 1;
            }
        }

        /// <summary>
        /// 来定义垂直的装订(装订)后的整体图像需求
        /// </summary>
        public int ReverseImageX
        {
            get
            {
                return this._reverseStapleImageX ? -1 : 1;
            }
        }

        /// <summary>
        /// 来定义垂直的装订(装订)后的整体图像需求
        /// </summary>
        public int ReverseImageY
        {
            get
            {
                return this._reverseStapleImageY ? -1 : 1;
            }
        }



        #endregion Public property
        // 公共方法
        #region public methods

        public void Dispose()
        {
            // Routes to the bool overload, which removes the subscription made in the constructor.
            this.OnScalePropertyChanged(true);
        }

        /// <summary>
        /// A new scale changes every value named in <see cref="StapleAreaBindingPropertyList"/>.
        /// </summary>
        private void OnScalePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Raised for each listed name on any property change of the scale object, not only on
            // changes to Scale itself.
            foreach (string propertyName in StapleAreaBindingPropertyList)
            {
                this.OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Ends the scale subscription made in the constructor.
        /// </summary>
        private void OnScalePropertyChanged(bool disposing)
        {
            if (disposing)
            {
                this._scale.PropertyChanged -= this.OnScalePropertyChanged;
            }
        }
        #endregion public methods
        #region StapleAreaModel属性列表，每次在缩放发生变化时候发生的属性变化
        /// <summary>
        /// Static and built from the name fields above, which are declared earlier in this file and
        /// so are set before this initializer runs. StapleOrientationAngle, ToolTip and the reverse
        /// factors are absent because they do not depend on the scale.
        /// </summary>
        private static string[] StapleAreaBindingPropertyList =  {StapleAreaPositionPropertyName,
                                                               StapleAreaWidthPropertyName,
                                                               StapleAreaHeightPropertyName,
                                                               StaplePositionPropertyName,
                                                               StapleLengthPropertyName,
                                                               PointAPropertyName,
                                                               PointBPropertyName,
                                                               PointCPropertyName,
                                                               PointDPropertyName,
                                                               StapleThicknessPropertyName,
                                                               OffSetPropertyName,
                                                               StapleThicknessPropertyName,
                                                               StapleImagePositionPropertyName,
                                                               StapleImageWidthPropertyName,
                                                               StapleImageHeightPropertyName
                                                            };
        #endregion StapleAreaModel属性列表，每次在缩放发生变化时候发生的属性变化
    }
}
