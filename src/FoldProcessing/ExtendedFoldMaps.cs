/*
 * Maps each of four multi-fold modes to a three-entry list of fold types; the first two entries
 * vary by mode and Half is the third in every case.
 */
using WELTAREL.PreviewDocument.Settings;
using System.Collections.Generic;

namespace FoldProcessing
{
    internal static class ExtendedFoldMaps
    {
        public static List<FoldTypeEnum> GetFoldTypeMap(EFoldMode foldMode)
        {
            var list = new List<FoldTypeEnum>();

            // There is no default case, so unmatched modes such as TwoFoldIn return an empty list
            // rather than throwing.
            switch (foldMode)
            {
                case EFoldMode.ZigzagIn:
                    list.Add(FoldTypeEnum.Z);
                    list.Add(FoldTypeEnum.Z);
                    list.Add(FoldTypeEnum.Half);
                    break;
                case EFoldMode.ZigZagOut:
                    list.Add(FoldTypeEnum.Tri);
                    list.Add(FoldTypeEnum.Tri);
                    list.Add(FoldTypeEnum.Half);
                    break;
                // ZFold1 and ZFold2 hold the same fold types and differ only in order: Z then Tri,
                // versus Tri then Z.
                case EFoldMode.ZFold1:
                    list.Add(FoldTypeEnum.Z);
                    list.Add(FoldTypeEnum.Tri);
                    list.Add(FoldTypeEnum.Half);
                    break;
                case EFoldMode.ZFold2:
                    list.Add(FoldTypeEnum.Tri);
                    list.Add(FoldTypeEnum.Z);
                    list.Add(FoldTypeEnum.Half);
                    break;
            }

            return list;
        }
    }
}
