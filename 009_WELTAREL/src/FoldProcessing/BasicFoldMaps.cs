using WELTAREL.PreviewDocument.Settings;
using System.Collections.Generic;

namespace FoldProcessing
{
    internal static class BasicFoldMaps
    {
        /// <summary>
        /// Each known mode yields its folds ending in a half fold. Any other mode returns an empty
        /// list, never null.
        /// </summary>
        public static List<FoldTypeEnum> GetFoldTypeMap(EFoldMode foldMode)
        {
            var list = new List<FoldTypeEnum>();

            switch (foldMode)
            {
                case EFoldMode.eInside2Fold:
                    list.Add(FoldTypeEnum.eTri);
                    list.Add(FoldTypeEnum.eHalf);
                    break;
                case EFoldMode.eInside3Fold:
                    list.Add(FoldTypeEnum.eZ);
                    list.Add(FoldTypeEnum.eHalf);
                    break;
                // A center fold is a single half fold.
                case EFoldMode.Half:
                case EFoldMode.HalfCenter:
                    list.Add(FoldTypeEnum.eHalf);
                    break;
            }

            return list;
        }
    }
}
