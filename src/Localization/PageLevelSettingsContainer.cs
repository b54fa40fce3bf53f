/*
 * Keeps one PageLevelSettings per sheet-side number, created on request by
 * AddPageLevelSettingsOnSheetSideNumber. GetPageLevelSettings returns null for a number that was
 * never added.
 */
using System.Collections.Generic;

using PrintPreviewPaginatorLib;
using System.Collections.ObjectModel;

namespace Localization
{
    internal class PageLevelSettingsContainer : IPageLevelSettingsContainer
    {
        private Dictionary<int, PageLevelSettings> _D;

        public PageLevelSettingsContainer()
        {
            _D = new Dictionary<int, PageLevelSettings>();
        }

        public System.Collections.ObjectModel.Collection<int> GetSheetSideNumbersWithPageLevelSettings()
        {
            System.Collections.ObjectModel.Collection<int> retVal = new Collection<int>();

            // Builds a new collection on each call, so changing it does not touch the map. The
            // order follows the dictionary's enumeration and is not sorted.
            foreach (int k in _D.Keys)
            {
                retVal.Add(k);
            }
            return retVal;
        }

        public IPageLevelSettings GetPageLevelSettings(int sheetSideNumber)
        {
            PageLevelSettings retVal = null;
            if (!_D.TryGetValue(sheetSideNumber, out retVal))
            {
                retVal = null;
            }
            return retVal;
        }

        public void AddPageLevelSettingsOnSheetSideNumber(int sheetSideNumber)
        {
            // Adding a number twice keeps the first instance, so settings already built for a side
            // are not replaced.
            if(!_D.ContainsKey(sheetSideNumber))
            {
                _D.Add(sheetSideNumber, new PageLevelSettings());
            }
        }
    }
}
