/*
 * Navigates preview sheets as two-page spreads, pairing the back of one sheet with the front of
 * the next. Current builds a two-entry DisplayedPage array with the left page first. The location
 * index, SelectedIndex and TotalCount map between sheet sides and positions. The inherited members
 * hold the sheet collection and the current sheet and side, and this class supplies the pairing
 * through SpreadPageSheetSide and IsValidSheetSide.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewAreaControlLib.Data;
using System.Collections.Specialized;

namespace WELTAREL.PreviewAreaControlLib.Model
{
    public class SpreadViewNavigationModel : SheetNavigationModel
    {
        /// <summary>
        /// Check if the displayed page needs to be updated.
        /// </summary>
        /// <param name="currentToBeConfirmed">Currently displayed pages.</param>
        /// <returns>Return true when update is needed.</returns>
        public override bool DoesCurrentNeedUpdating(object currentToBeConfirmed)
        {
            /* There will be no update. */
            return false;
        }

        /// <summary>
        /// Returns a DisplayedPage[2] with the left page at index 0 and the right page at index 1.
        /// </summary>
        public override object Current
        {
            get
            {
                if (SheetIndex >= 0 && SheetIndex < sheetCollection.Count)
                {
                    int spreadPageSheetIndex;
                    ESheetSide spreadPageSheetSide;

                    IPreviewDocumentSheet[] sheets = new IPreviewDocumentSheet[2];
                    int[] sheetIndexes = new int[2];
                    ESheetSide[] sheetSides = new ESheetSide[2];
                    /* Get the spread view pair. */
                    if (this.SpreadPageSheetSide(SheetIndex, SheetSide, out spreadPageSheetIndex, out spreadPageSheetSide))
                    {
                        // When the current side is a back, its partner is the next sheet's front
                        // and the current side goes on the left. When it is a front, the previous
                        // sheet's back goes on the left. Example: the back of sheet 2 gives [back
                        // 2, front 3], and the front of sheet 2 gives [back 1, front 2].
                        if (SheetIndex < spreadPageSheetIndex || 
                           (SheetIndex == spreadPageSheetIndex && SheetSide == ESheetSide.Front))
                        {
                            /* First and second sheets are in the correct order. */
                            sheets[0] = sheetCollection[SheetIndex];
                            sheetIndexes[0] = SheetIndex;
                            sheetSides[0] = SheetSide;
                            sheets[1] = sheetCollection[spreadPageSheetIndex];
                            sheetIndexes[1] = spreadPageSheetIndex;
                            sheetSides[1] = spreadPageSheetSide;
                        }
                        else
                        {
                            /* First and second sheets are in opposite order from their position in the document. */
                            sheets[0] = sheetCollection[spreadPageSheetIndex];
                            sheetIndexes[0] = spreadPageSheetIndex;
                            sheetSides[0] = spreadPageSheetSide;
                            sheets[1] = sheetCollection[SheetIndex];
                            sheetIndexes[1] = SheetIndex;
                            sheetSides[1] = SheetSide;
                        }
                    }
                    else
                    {
                        /* Either this is the first or last page, or the document has an unbalanced number of 
                         * front/back sides */
                        if (SheetSide == ESheetSide.Front)
                        {
                            // An unpaired front, such as the front of sheet 0, is shown on the
                            // right with a null left slot. An unpaired back, such as the back of
                            // the last sheet, is shown on the left.
                            sheets[1] = sheetCollection[SheetIndex];
                            sheetIndexes[1] = SheetIndex;
                            sheetSides[1] = SheetSide;
                            sheets[0] = null;
                            sheetIndexes[0] = -1;
                            sheetSides[0] = ESheetSide.Front;
                        }
                        else
                        {
                            sheets[0] = sheetCollection[SheetIndex];
                            sheetIndexes[0] = SheetIndex;
                            sheetSides[0] = SheetSide;
                            sheets[1] = null;
                            sheetIndexes[1] = -1;
                            sheetSides[1] = ESheetSide.Front;
                        }
                    }

                    /* Place data in the pages array */
                    DisplayedPage[] pages = new DisplayedPage[2];
                    pages[0] = null;
                    pages[1] = null;
                    if (null != sheets[0])
                    {
                        pages[0] = new DisplayedPage(sheets[0], sheetIndexes[0], sheetSides[0]);
                    }
                    if (null != sheets[1])
                    {
                        pages[1] = new DisplayedPage(sheets[1], sheetIndexes[1], sheetSides[1]);
                    }
                    return pages;
                }
                else
                {
                    // An out-of-range SheetIndex, including one against an empty collection, gives
                    // two DisplayedPage objects with index -1 rather than null entries.
                    return new DisplayedPage[] { new DisplayedPage(null, -1, ESheetSide.Front),
                                                 new DisplayedPage(null, -1, ESheetSide.Front) };
                }
            }
        } // get

        /// <summary>
        /// Location k stands for the spread made of the back of sheet k-1 and the front of sheet k,
        /// so valid values run from 0 to Count. Example with 3 sheets: 0 is the front of sheet 0, 2
        /// is the front of sheet 2, and 3 is the back of sheet 2. Values above Count are ignored.
        /// </summary>
        public override void GoTo(int locationIndex)
        {
            if (sheetCollection.Count > 0 && locationIndex <= sheetCollection.Count)
            {
                if (locationIndex > 0 && locationIndex == sheetCollection.Count)
                {
                    GoToSheetSide(locationIndex-1, ESheetSide.Back);
                }
                else
                {
                    GoToSheetSide(locationIndex, ESheetSide.Front);
                }
            }
        }

        /// <summary>
        /// Works as the inverse of GoTo: a front gives its own sheet index and a back gives the
        /// next index, so both sides of one spread map to the same location. Example: the back of
        /// sheet 1 and the front of sheet 2 both give 2. A negative SheetIndex gives 0.
        /// </summary>
        protected override int GetLocationIndex()
        {
            int index = 0;
            if (SheetIndex >= 0)
            {
                if (SheetSide == ESheetSide.Front)
                {
                    index = SheetIndex;
                }
                else
                {
                    index = SheetIndex + 1;
                }
            }
            return index;
        }

        public SpreadViewNavigationModel(ObservableCollection<IPreviewDocumentSheet> sheetCollection
            , Dictionary<int, int> logicalSidePreviewDocSheetMap
            , int locationIndex)
            : base(sheetCollection, logicalSidePreviewDocSheetMap, locationIndex)
        {
        }

        public SpreadViewNavigationModel(ObservableCollection<IPreviewDocumentSheet> sheetCollection
            , Dictionary<int, int> logicalSidePreviewDocSheetMap)
            : base(sheetCollection, logicalSidePreviewDocSheetMap)
        {
        }

        /// <summary>
        /// Only the partner of the first side is computed. Because pairing works both ways for
        /// valid sides, swapping the arguments gives the same answer.
        /// </summary>
        protected override bool IsOnSameDisplay(int sheetIndex1, ESheetSide sheetSide1, int sheetIndex2, ESheetSide sheetSide2)
        {
            if ((sheetIndex1 == sheetIndex2) &&
                (sheetSide1 == sheetSide2))
            {
                return true;
            }

            int spreadPageSheetIndex1;
            ESheetSide spreadPageSheetSide1;

            /* Get the spread view pair. */
            if (SpreadPageSheetSide(sheetIndex1, sheetSide1, out spreadPageSheetIndex1, out spreadPageSheetSide1))
            {
                if ((spreadPageSheetIndex1 == sheetIndex2) &&
                    (spreadPageSheetSide1 == sheetSide2))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only the index is checked against the collection; both sides of every existing sheet
        /// count as valid.
        /// </summary>
        protected override bool IsValidSheetSide(int sheetIndex, ESheetSide sheetSide)
        {
            if (sheetIndex < 0 || sheetIndex >= sheetCollection.Count)
            {
    		    return false;
            }

    	    return true;
        }

        /// <summary>
        /// A front pairs with the back of the previous sheet, and a back with the front of the
        /// next. The out values are set even when the result is false; for example, the front of
        /// sheet 0 gives index -1.
        /// </summary>
        private bool SpreadPageSheetSide(int sheetIndex, ESheetSide sheetSide, out int spreadPageSheetIndex, out ESheetSide spreadPageSheetSide)
        {
            if (sheetSide == ESheetSide.Front)
            {
                spreadPageSheetIndex = sheetIndex - 1;
                spreadPageSheetSide = ESheetSide.Back;
            }
            else
            {
                spreadPageSheetIndex = sheetIndex + 1;
                spreadPageSheetSide = ESheetSide.Front;
            }
            bool isValid = IsValidSheetSide(spreadPageSheetIndex, spreadPageSheetSide);
            return isValid;
        }

        /// <summary>
        /// Counts two sides per sheet. This differs from the 0 to Count range that GoTo uses.
        /// </summary>
        public override int TotalCount 
        { 
	        get 
	        {
                return sheetCollection.Count * 2;
	        }
        }

        /// <summary>
        /// Numbers sides one after another: the front of sheet i is 2i and its back is 2i+1.
        /// Example: 5 is the back of sheet 2.
        /// </summary>
        public override int SelectedIndex
        {
            get
            {

                return sheetIndex * 2 + (sheetSide == ESheetSide.Front ? 0 : 1);
            }
            set
            {
                // Values outside 0 to 2·Count−1 are ignored, and no navigation happens.
                if (value >= 0 && value < sheetCollection.Count * 2)
                {
                    int newSheetIndex = value / 2;
                    ESheetSide newSheetSide = (value % 2 == 0) ? ESheetSide.Front : ESheetSide.Back;

                    GoToSheetSide(newSheetIndex, newSheetSide);
                }
            }
        }

        /// <summary>
        /// Collection changes trigger no update of the current position here.
        /// </summary>
        protected override void OnSheetCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            /* No action */
        }
    }
}
