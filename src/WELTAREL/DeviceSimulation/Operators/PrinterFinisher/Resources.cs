// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.DeviceSimulation.Operators.PrinterFinisher
{
    internal static class Resources
    {
        internal static string NotSupportDimensionType { get { return "NotSupportDimensionType"; } }
        internal static string NotSupportUJITExType { get { return "NotSupportUJITExType"; } }
        internal static string StapleOperator_Debug3 { get { return "StapleOperator_Debug3"; } }
        internal static string UseFinisherSpecificationSettingByMediaWarning { get { return "UseFinisherSpecificationSettingByMediaWarning"; } }
    }
}
