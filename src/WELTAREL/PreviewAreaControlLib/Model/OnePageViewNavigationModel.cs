/*
 * Navigates a sheet collection one side at a time, treating each valid front and each valid back
 * as its own location. A location index counts valid sides in sheet order, front before back. GoTo
 * walks forward to turn an index into a sheet and side, and GetLocationIndex turns the current
 * sheet and side back into an index. A side is valid when it exists and its type is not Data; the
 * sheet collection, current position and GoToSheetSide come from the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewAreaControlLib.Data;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace WELTAREL.PreviewAreaControlLib.Model
{
    public class OnePageViewNavigationModel : SheetNavigationModel
    {
        int _pageCount;

        public OnePageViewNavigationModel(ObservableCollection<IPreviewDocumentSheet> sheetCollection, Dictionary<int, int> logicalSidePreviewDocSheetMap, int locationIndex)
            : base(sheetCollection, logicalSidePreviewDocSheetMap, locationIndex)
        {
        }

        public OnePageViewNavigationModel(ObservableCollection<IPreviewDocumentSheet> sheetCollection, Dictionary<int, int> logicalSidePreviewDocSheetMap)
            : base(sheetCollection, logicalSidePreviewDocSheetMap)
        {
        }
 
        /// <summary>
        /// Always false, so this model never asks for Current to be refreshed.
        /// </summary>
        public override bool DoesCurrentNeedUpdating(object currentToBeConfirmed)
        {
            return false;
        }

        public override object Current
        {
            get
            {
                // Always yields a one-element array. An out-of-range sheet index gives a
                // placeholder with a null sheet, index -1 and the front side.
                if (SheetIndex >= 0 && SheetIndex < sheetCollection.Count)
                {
                    IPreviewDocumentSheet documentSheet = sheetCollection[SheetIndex];
                    return new DisplayedPage[]{new DisplayedPage(documentSheet, SheetIndex, SheetSide)};
                }
                return new DisplayedPage[] { new DisplayedPage(null, -1, ESheetSide.Front) };
            }
        }

        /// <summary>
        /// Counts valid sides in order. For example, if sheet 0 has only a valid front and sheet 1
        /// has both sides valid, index 1 lands on sheet 1 front and index 2 on sheet 1 back. A
        /// negative index, or one past the last valid side, leaves the position unchanged.
        /// </summary>
        public override void GoTo(int locationIndex)
        {
            int currentIndex = 0;
            for(int sheetIndex = 0; sheetIndex < sheetCollection.Count; sheetIndex++)
            {
                bool isValidFront = IsValidSheetSide(sheetIndex, ESheetSide.Front);
                if(isValidFront)
                {
                    if(currentIndex == locationIndex)
                    {
                        GoToSheetSide( sheetIndex, ESheetSide.Front);
                        return;
                    }
                    currentIndex++;
                }

                bool isValidBack = IsValidSheetSide(sheetIndex, ESheetSide.Back);
                if(isValidBack)
                {
                    if(currentIndex == locationIndex)
                    {
                        GoToSheetSide(sheetIndex, ESheetSide.Back);
                        return;
                    }
                    currentIndex++;
                }
            }
        }

        protected override void OnSheetCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Each time this override runs, _pageCount is set to the number of sheets; TotalCount
            // returns it.
            _pageCount = sheetCollection.Count;
        }

        public override int TotalCount
        {
            get { return _pageCount; }
        }

        /// <summary>
        /// Gets the current sheet index. The setter ignores out-of-range values and otherwise moves
        /// to the front of that sheet.
        /// </summary>
        public override int SelectedIndex
        {
            get { return this.sheetIndex; }
            set {
                if (value < 0 || value >= sheetCollection.Count)
                    return;
                else
                    GoToSheetSide(value, ESheetSide.Front);
            }
        }

        /// <summary>
        /// Starts from SheetIndex, which counts one side per earlier sheet, then adds one for each
        /// earlier sheet with a valid back and one more when on the back side. For example, on
        /// sheet 2 back with only sheet 0 having a valid back: 2 + 1 + 1 = 4. A negative SheetIndex
        /// gives 0.
        /// </summary>
        protected override int GetLocationIndex()
        {
            int locationIndex = 0;

            if (SheetIndex >= 0)
            {
                locationIndex = SheetIndex;
                for (int sheetIdx = 0; sheetIdx < SheetIndex; sheetIdx++)
                {
                    if (IsValidSheetSide(sheetIdx, ESheetSide.Back))
                    {
                        locationIndex++;
                    }
                }
                if (SheetSide == ESheetSide.Back)
                    locationIndex++;
            }
            return locationIndex;
        }

        /// <summary>
        /// Only the identical sheet and side count as the same display, since each display shows a
        /// single side.
        /// </summary>
        protected override bool IsOnSameDisplay(int sheetIndex1, ESheetSide sheetSide1, int sheetIndex2, ESheetSide sheetSide2)
        {
            if (sheetIndex1 == sheetIndex2 && sheetSide1 == sheetSide2)
                return true;
            return false;
        }

        /// <summary>
        /// Out-of-range indexes are invalid. Otherwise a side is valid when it is present and its
        /// type is anything but Data.
        /// </summary>
        protected override bool IsValidSheetSide(int sheetIndex, ESheetSide sheetSide)
        {
            if (sheetIndex < 0 || sheetIndex >= this.sheetCollection.Count)
                return false;

            if (sheetSide == ESheetSide.Front)
            {
                return sheetCollection[sheetIndex].FrontSide != null &&
                    sheetCollection[sheetIndex].FrontSide.SheetSideType != EDocumentSheetSideType.Data;
            }
            else
            {
                return sheetCollection[sheetIndex].BackSide != null &&
                    sheetCollection[sheetIndex].BackSide.SheetSideType != EDocumentSheetSideType.Data;
            }
        }


    }
}
