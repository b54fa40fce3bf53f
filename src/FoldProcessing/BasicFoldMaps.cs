/*
 * Maps a fold mode to a list of fold types for the two modes it handles, each yielding two entries
 * with Half second.
 */
using WELTAREL.PreviewDocument.Settings;
using System.Collections.Generic;

namespace FoldProcessing
{
    internal static class BasicFoldMaps
    {
        public static List<FoldTypeEnum> GetFoldTypeMap(EFoldMode foldMode)
        {
            var list = new List<FoldTypeEnum>();

            // There is no default case, so any other mode, including the four handled by
            // ExtendedFoldMaps, returns an empty list.
            switch (foldMode)
            {
                case EFoldMode.TwoFoldIn:
                    list.Add(FoldTypeEnum.Tri);
                    list.Add(FoldTypeEnum.Half);
                    break;
                case EFoldMode.TwoFoldOut:
                    list.Add(FoldTypeEnum.Z);
                    list.Add(FoldTypeEnum.Half);
                    break;
            }

            return list;
        }
    }
}
