// Hidden strings: the program's own texts for these members (the quantity names of the device options
// and the fixed fold expressions) are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrinterLib
{
    /// <summary>
    /// Groups fold expression and device-option quantity names into three nested static classes,
    /// one each for half fold, three fold and Z fold. Callers address a value as DeviceDataAccess,
    /// then the fold class, then the member. Every member is a get-only static property returning a
    /// constant string, so the classes hold no state and need no call order.
    /// </summary>
    internal static class DeviceDataAccess
    {
        internal static class HalfFoldExpressions
        {
            internal static string LeftSheetFoldSizeExpressionForOutLetterOrGateFoldHalf { get { return "LeftSheetFoldSizeExpressionForOutLetterOrGateFoldHalf"; } }
            internal static string XAlignment { get { return "XAlignment"; } }
            internal static string XSize { get { return "XSize"; } }
        }

        internal static class ThreeFoldExpressions
        {
            /// <summary>
            /// XAlignment also exists under HalfFoldExpressions; the two are separate properties,
            /// so each fold kind is read by its own path.
            /// </summary>
            internal static string XAlignment { get { return "XAlignment"; } }
            /// <summary>
            /// The three XSize members are numbered 0 to 2 by fold. They are distinct properties,
            /// not an array, so code that walks them must name each one.
            /// </summary>
            internal static string XSize_0_Fold { get { return "XSize_0_Fold"; } }
            internal static string XSize_1_Fold { get { return "XSize_1_Fold"; } }
            internal static string XSize_2_Fold { get { return "XSize_2_Fold"; } }
        }

        internal static class ZFoldExpressions
        {
            /// <summary>
            /// All six Z fold members are separate properties; the five
            /// FoldSizeExpressionForZ1_Fold members differ only by suffix.
            /// </summary>
            internal static string FoldSizeExpressionForZ1_Fold { get { return "FoldSizeExpressionForZ1_Fold"; } }
            internal static string FoldSizeExpressionForZ1_Fold_1STFOLD { get { return "FoldSizeExpressionForZ1_Fold_1STFOLD"; } }
            internal static string FoldSizeExpressionForZ1_Fold_2NDFOLD { get { return "FoldSizeExpressionForZ1_Fold_2NDFOLD"; } }
            internal static string FoldSizeExpressionForZ1_Fold_EXSHEETSIZE { get { return "FoldSizeExpressionForZ1_Fold_EXSHEETSIZE"; } }
            internal static string FoldSizeExpressionForZ1_Fold_TOPALIGNEDSHEETSIZE { get { return "FoldSizeExpressionForZ1_Fold_TOPALIGNEDSHEETSIZE"; } }
            internal static string HorizontalLineX { get { return "HorizontalLineX"; } }
        }
    }
}
