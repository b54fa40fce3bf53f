/*
 * Holds the simulation info collection and the size for one displayed sheet side. Both are set
 * only by a constructor and exposed read-only.
 */
using System.Windows;

using WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation;
using WELTAREL.PreviewAreaControlLib.ViewModel;

namespace WELTAREL.PreviewAreaControlLib.ViewModel
{
    /// <summary>
    /// Defines the data view model for each displayed sheet side. 
    /// </summary>
    public class DisplayedSheetSideInfo
    {
        #region Properties
        private SimulationInfoCollection _simulationInfo;
        public SimulationInfoCollection SheetSideSimulationInfo
        {
            get { return _simulationInfo; }
        }

        private Size _size;
        /// <summary>
        /// Size of sheetSide
        /// </summary>
        public Size SheetSideSize
        {
            get { return _size; }
        }        
        #endregion


        #region Constructor
        /// <summary>
        /// Starts with an empty simulation collection and a 0 by 0 Size, so neither property is
        /// null after this constructor.
        /// </summary>
        public DisplayedSheetSideInfo()
        {
            this._simulationInfo = new SimulationInfoCollection();
            this._size = new Size();
        }

        /// <summary>
        /// Stores the given collection reference as passed, so later changes to that collection
        /// show through SheetSideSimulationInfo; a null argument stays null.
        /// </summary>
        public DisplayedSheetSideInfo(SimulationInfoCollection simulationInfo, Size size)
        {
            this._simulationInfo = simulationInfo;
            this._size = size;
        }
        #endregion
 
    }
}
