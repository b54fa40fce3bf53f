using WELTAREL.PreviewDocument.Settings;
using System.Collections.Generic;

namespace FoldProcessing
{
    internal static class ExtendedFoldMaps
    {
        /// <summary>
        /// Returns the single folds in the order the finisher performs them; every known mode ends
        /// with a half fold. Any mode not listed yields an empty list, never null.
        /// </summary>
        public static List<FoldTypeEnum> GetFoldTypeMap(EFoldMode foldMode)
        {
            var list = new List<FoldTypeEnum>();

            switch (foldMode)
            {
                case EFoldMode.eGateFold:
                    list.Add(FoldTypeEnum.eZ);
                    list.Add(FoldTypeEnum.eZ);
                    list.Add(FoldTypeEnum.eHalf);
                    break;
                case EFoldMode.eKahuFold:
                    list.Add(FoldTypeEnum.eTri);
                    list.Add(FoldTypeEnum.eTri);
                    list.Add(FoldTypeEnum.eHalf);
                    break;
                case EFoldMode.eZTriFold:
                    list.Add(FoldTypeEnum.eZ);
                    list.Add(FoldTypeEnum.eTri);
                    list.Add(FoldTypeEnum.eHalf);
                    break;
                case EFoldMode.eTriZFold:
                    list.Add(FoldTypeEnum.eTri);
                    list.Add(FoldTypeEnum.eZ);
                    list.Add(FoldTypeEnum.eHalf);
                    break;
            }

            return list;
        }
    }
}
