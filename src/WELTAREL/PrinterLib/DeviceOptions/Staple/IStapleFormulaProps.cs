// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrinterLib.DeviceOptions.Staple
{
    internal static class IStapleFormulaProps
    {
        internal static string PropertyNameStapleOffsetWireSaddleNoOffset { get { return "PropertyNameStapleOffsetWireSaddleNoOffset"; } }
        internal static string PropertyNameStaplePositionX1Base { get { return "PropertyNameStaplePositionX1Base"; } }
        internal static string PropertyNameStaplePositionX2Base { get { return "PropertyNameStaplePositionX2Base"; } }
        internal static string PropertyNameStaplePositionXBaseOffsetSide { get { return "PropertyNameStaplePositionXBaseOffsetSide"; } }
        internal static string PropertyNameStaplePositionYBase { get { return "PropertyNameStaplePositionYBase"; } }
        internal static string PropertyNameStaplePositionYOffset { get { return "PropertyNameStaplePositionYOffset"; } }
    }
}
