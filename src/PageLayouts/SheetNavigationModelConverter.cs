/*
 * Maps the current position of one sheet-based navigation model onto another by moving the
 * destination to the source's sheet and side.
 */
using System;
using WELTAREL.PreviewAreaControlLib.Model;

namespace PageLayouts
{
    class SheetNavigationModelConverter : INavigationConverter
    {
        SheetNavigationModel _src;
        SheetNavigationModel _dest;

        public SheetNavigationModelConverter(INavigable src, INavigable dst)
        {
            // Both casts throw InvalidCastException unless each argument is a
            // SheetNavigationModel.
            _src = (SheetNavigationModel)src;
            _dest = (SheetNavigationModel)dst;
        }

        public int Convert(int locationIndex)
        {
            _dest.GoToSheetSide(_src.SheetIndex, _src.SheetSide);
            return _dest.LocationIndex;
        }
    }
}
