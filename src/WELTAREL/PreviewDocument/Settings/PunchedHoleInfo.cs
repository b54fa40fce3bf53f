/*
 * Immutable description of one punched hole: its position and radius, plus separate X and Y radii
 * for the simulated punch area, so that area can differ across the two axes. All values are stored
 * as given, with no checks.
 */
using System.Windows;

namespace WELTAREL.PreviewDocument.Settings
{
    /// <summary>
    /// Stores information about punched hole setting
    /// </summary>
    public class PunchedHoleInfo
    {
        #region Private Members

        private Point holePosition;
        private double holeRadius;
        private double simulatedPunchAreaRadiusX;
        private double simulatedPunchAreaRadiusY;
        #endregion

        #region Public Members
        /// <summary>
        /// Point is a value type, so the stored position is a copy; later changes to the caller's
        /// point do not reach it.
        /// </summary>
        public PunchedHoleInfo(Point holePosition, double holeRadius, double simulatedPunchAreaRadiusX, double simulatedPunchAreaRadiusY)
        {
            this.holePosition = holePosition;
            this.holeRadius = holeRadius;
            this.simulatedPunchAreaRadiusX = simulatedPunchAreaRadiusX;
            this.simulatedPunchAreaRadiusY = simulatedPunchAreaRadiusY;
        }
        #endregion
        #region Properties

        public Point HolePosition
        {
            get
            {
                return holePosition;
            }
        }

        public double HoleRadius
        {
            get
            {
                return this.holeRadius;
            }
        }

        public double SimulatedPunchAreaRadiusX
        {
            get
            {
                return this.simulatedPunchAreaRadiusX;
            }
        }

        public double SimulatedPunchAreaRadiusY
        {
            get
            {
                return this.simulatedPunchAreaRadiusY;
            }
        }


        #endregion
    }
}
