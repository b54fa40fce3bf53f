/*
 * Immutable record of one fold, filled once by the constructor and read through getters. It holds
 * the fold line's two end points, the start point and size of the simulated fold area, the line
 * type and the shadow size. Nothing here checks or derives values, so callers must supply all of
 * them consistently.
 */
using System.Windows;

namespace WELTAREL.PreviewDocument.Settings
{
    /// <summary>
    /// Stores information about a fold setting.
    /// </summary>
    public class FoldInfo
    {
        /// <summary>
        /// Shared by all instances and writable from anywhere because it is not readonly; this
        /// class itself never reads it.
        /// </summary>
        public static int FOLDLINEMARGIN = 5;
        #region Private Members
        /// <summary>
        /// The two ends of the fold line.
        /// </summary>
        private Point startPoint, endPoint;
        /// <summary>
        /// Start of the simulated fold area; the width and height below give its extent from this
        /// point.
        /// </summary>
        private Point simulatedFoldAreaStartPoint;
        private double simulatedFoldAreaWidth;
        private double simulatedFoldAreaHeight;
        /// <summary>
        /// FoldTypeEnum mixes line kinds such as mountain and valley with fold shapes and paper
        /// marks, so readers must decide which members apply here.
        /// </summary>
        private FoldTypeEnum foldType;
        private double foldShadowWidth;
        private double foldShadowHeight;
        #endregion

        #region Public Methods
        /// <summary>
        /// Arguments are stored unchanged; Point is a struct, so the stored points are copies and
        /// later changes to the caller's points do not reach this object.
        /// </summary>
        public FoldInfo(Point startPoint, Point endPoint, Point simulatedFoldAreaStartPoint, double simulatedFoldAreaWidth,
    double simulatedFoldAreaHeight, FoldTypeEnum foldType, double foldShadowWidth, double foldShadowHeight)
        {
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            this.simulatedFoldAreaStartPoint = simulatedFoldAreaStartPoint;
            this.simulatedFoldAreaWidth = simulatedFoldAreaWidth;
            this.simulatedFoldAreaHeight = simulatedFoldAreaHeight;
            this.foldType = foldType;
            this.foldShadowWidth = foldShadowWidth;
            this.foldShadowHeight = foldShadowHeight;
        }
        #endregion
        #region Properties
        public Point StartPoint
        {
            get
            {
                return startPoint;
            }
        }

        public Point EndPoint
        {
            get
            {
                return endPoint;
            }
        }

        public Point SimulatedFoldAreaStartPoint
        {
            get
            {
                return simulatedFoldAreaStartPoint;
            }
        }

        public double SimulatedFoldAreaWidth
        {
            get
            {
                return simulatedFoldAreaWidth;
            }
        }

        public double SimulatedFoldAreaHeight
        {
            get
            {
                return simulatedFoldAreaHeight;
            }
        }

        public FoldTypeEnum FoldType
        {
            get
            {
                return foldType;
            }
        }

        public double FoldShadowWidth
        {
            get
            {
                return foldShadowWidth;
            }
        }
        public double FoldShadowHeight
        {
            get
            {
                return foldShadowHeight;
            }
        }
        #endregion
    }
}
