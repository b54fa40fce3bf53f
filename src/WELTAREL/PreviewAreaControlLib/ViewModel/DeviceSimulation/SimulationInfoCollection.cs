/*
 * Observable list of untyped preview items, such as the simulated sheet PageSimulation builds.
 */
namespace WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation
{
    using System.Collections.ObjectModel;

    public class SimulationInfoCollection : ObservableCollection<object>
    {
        public SimulationInfoCollection()
        {
        }
    }
}
