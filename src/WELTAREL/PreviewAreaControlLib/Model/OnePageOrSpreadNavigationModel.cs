using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using WELTAREL.PreviewAreaControlLib.Data;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PreviewAreaControlLib.Model
{
    /// <summary>
    /// Defines an Model for selecting a specific SheetSide and displaying 1 page or a book-spread.
    /// </summary>
    public class OnePageOrSpreadNavigationModel : SheetNavigationModel
    {
        /// <summary>
        /// Location index in sides, counted from zero: a simplex sheet takes one index, a duplex or
        /// tandem sheet takes two (front then back).
        /// </summary>
        private int _LocationIndex;
		private int _Total;

		/// <summary>
		/// Initializes a new instance of WELTAREL.PreviewAreaControlLib.Model.OnePageOrSpreadNavigationModel class.
		/// </summary>
		/// <param name="sheetCollection">Collection of Sheets.</param>
		/// <param name="logicalSidePreviewDocSheetMap">Mapping of logical Side Number to Sheet Index.</param>
		/// <param name="locationIndex">Index of the location to GoTo.</param>
        public OnePageOrSpreadNavigationModel(
            ObservableCollection<IPreviewDocumentSheet> sheetCollection,
            Dictionary<int, int> logicalSidePreviewDocSheetMap,
            int locationIndex)
            : base(sheetCollection, logicalSidePreviewDocSheetMap, locationIndex)
		{
			_LocationIndex = locationIndex;
			// Total is computed here, grows with added sheets in OnSheetCollectionChanged and is
			// computed again when sheets are removed; setting changes on existing sheets do not change it.
			_Total = _CalculateTotal();

			// The base constructor also receives locationIndex, but the sheet and side are set
			// only by this GoTo call.
			GoTo(locationIndex);			
		}

		/// <summary>
		/// Initializes a new instance of WELTAREL.PreviewAreaControlLib.Model.OnePageOrSpreadNavigationModel class.
		/// </summary>
		/// <param name="sheetCollection">Collection of Sheets.</param>
		/// <param name="logicalSidePreviewDocSheetMap">Mapping of logical Side Number to Sheet Index.</param>
		public OnePageOrSpreadNavigationModel(
            ObservableCollection<IPreviewDocumentSheet> sheetCollection,
            Dictionary<int, int> logicalSidePreviewDocSheetMap)
			: this(sheetCollection, logicalSidePreviewDocSheetMap, 0)
		{ }

		/// <summary>
		/// Determines the value of Total (number of Sides in a sheet collection).
		/// </summary>
		/// <returns>Total number of sides in a sheet collection.</returns>
		private int _CalculateTotal()
		{
			int number = 0;
			int i = 0;
			int j = 0;
			int k = this.sheetCollection.Count;

			DuplexTypeSetting setting;
			IPreviewDocumentSheet sheet;

			// i is reset to 0 for every sheet, so a duplex type that matches no case adds nothing.
			// Example: simplex, duplex, tandem gives 1 + 2 + 2 = 5.
			for (; j < k; i = 0, j++)
			{
				sheet = this.sheetCollection[j];

				setting = sheet.Settings.GetSetting(SettingNameEnum.DuplexTypeSetting)
							as DuplexTypeSetting;

				// A sheet with no DuplexTypeSetting adds no side here, whereas GetLocationIndex
				// counts it as one; the two counts disagree for such sheets.
				if (setting != null)
				{
					switch (setting.DuplexType)
					{
						case DuplexTypeEnum.OneSided:
							i = 1;
							break;
						case DuplexTypeEnum.TwoSidedLongEdge:
						case DuplexTypeEnum.TwoSidedShortEdge:
							i = 2;
							break;
					}
					number += i;
				}
			}

			return number;
		}

		/// <summary>
		/// Determines if both the first Location Index and the second Location Index are on the same display.
		/// </summary>
		/// <param name="sheetIndex1">The first location index.</param>
		/// <param name="sheetSide1">The first location sheet side.</param>
		/// <param name="sheetIndex2">The second location index.</param>
		/// <param name="sheetSide2">The second location sheet side.</param>
		/// <returns>TRUE if both locations are on the same display, otherwise FALSE.</returns>
		protected override bool IsOnSameDisplay(int sheetIndex1, ESheetSide sheetSide1, int sheetIndex2, ESheetSide sheetSide2)
		{
			// A spread pairs the back of sheet n with the front of sheet n + 1, so two locations
			// share a display when they are equal or when one is the other's sibling.
			if (sheetIndex1 == sheetIndex2 && sheetSide1 == sheetSide2)
			{
				return true;
			}

			int siblingSheetIndex;
			ESheetSide siblingSheetSide;
			// Only the sibling of the first location is checked. This works both ways, because the
			// sibling relation is symmetric.
			if (GetSiblingSheetSide(sheetIndex1, sheetSide1, out siblingSheetIndex, out siblingSheetSide))
			{
				if (siblingSheetIndex == sheetIndex2 && siblingSheetSide == sheetSide2)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Determines whether the <paramref name="sheetSide"/> is valid for <paramref name="sheetIndex"/>.
		/// </summary>
		/// <param name="sheetIndex">The sheet index.</param>
		/// <param name="sheetSide">Sheet side.</param>
		/// <returns>TRUE if <paramref name="sheetIndex"/> has a valid <paramref name="sheetSide"/>, otherwise FALSE.</returns>
		protected override bool IsValidSheetSide(int sheetIndex, ESheetSide sheetSide)
		{
			bool result = true;

			// FALSE if no sheet for the sheetindex
			if (sheetIndex < 0 || sheetIndex >= this.sheetCollection.Count)
			{
				result = false;
			}
			// FALSE if SheetSide.Back is requested and it is not duplex or tandem print.
			else if (sheetSide == ESheetSide.Back && !_IsDuplex(this.sheetCollection[sheetIndex]))
			{
				result = false;
			}
			else
			{
				result = true;
			}

			return result;
		}

		/// <summary>
		/// Determines whether the IPreviewDocumentSheet is printed on both sides (tandem or duplex).
		/// </summary>
		/// <param name="sheet">Sheet for Setting.</param>
		/// <returns>TRUE if tandem or duplex, otherwise FALSE.</returns>
		private bool _IsDuplex(IPreviewDocumentSheet sheet)
		{
			DuplexTypeSetting setting
				= sheet.Settings.GetSetting(SettingNameEnum.DuplexTypeSetting) as DuplexTypeSetting;

			return setting != null 
				&& (setting.DuplexType == DuplexTypeEnum.TwoSidedShortEdge || setting.DuplexType == DuplexTypeEnum.TwoSidedLongEdge);
		}

		/// <summary>
		/// Gets the Sibling SheetSide (if one exists) for location specified by <paramref name="sheetIndex"/> and <paramref name="sheetSide"/>.
		/// </summary>
		/// <param name="sheetIndex">SheetIndex of display location.</param>
		/// <param name="sheetSide">SheetSide of display location.</param>
		/// <param name="siblingSheetIndex">SheetIndex of sibling side location.  Value 
		/// returned when <paramref name="sheetIndex"/> and <paramref name="sheetSide"/> 
		/// specify a side of a sheet which has a sibling side.</param>
		/// <param name="siblingSheetSide">SheetSide of the sibling.  Value returned when
		/// <paramref name="sheetIndex"/> and <paramref name="sheetSide"/> specify a side 
		/// of a sheet which has a sibling side.</param>
		/// <returns>TRUE if the <paramref name="sheetIndex"/>and <paramref name="sheetSide"/> 
		/// specify a side of a sheet which has a sibling side.  False if the <paramref name="sheetIndex"/>
		/// and <paramref name="sheetSide"/> does not specify a location.</returns>
		private bool GetSiblingSheetSide(int sheetIndex, ESheetSide sheetSide, out int siblingSheetIndex, out ESheetSide siblingSheetSide)
		{
			// A front pairs with the back of the previous sheet, and only if that sheet prints
			// both sides. The range check runs first, so the indexer never gets -1.
			if (sheetSide == ESheetSide.Front)
			{
				siblingSheetIndex = sheetIndex - 1;
				siblingSheetSide = ESheetSide.Back;

				return IsValidSheetSide(siblingSheetIndex, siblingSheetSide) 
					&& _IsDuplex(this.sheetCollection[siblingSheetIndex]);
			}
			else
			{
				// A back pairs with the front of the next sheet. The current sheet must be duplex,
				// since a simplex sheet has no back to pair.
				siblingSheetIndex = sheetIndex + 1;
				siblingSheetSide = ESheetSide.Front;

				return IsValidSheetSide(siblingSheetIndex, siblingSheetSide)
					&& _IsDuplex(this.sheetCollection[sheetIndex]);
			}
		}

		#region Property Overrides: Total, Current, SelectedIndex, DoesCurrentNeedUpdating
        /// <summary>
        /// Gets an integer that represents the total number of locations to display.
		/// </summary>
        public override int TotalCount
        {
            get
            {
				// Return the number of available locations based on Total.
				return _Total;
            }
        }

		/// <summary>
		/// Gets or sets the value of the current index of display locations.
		/// </summary>
		public override int SelectedIndex
		{
			get
			{
				// Return the value of the index for the current sheet and side.
				return GetLocationIndex();
			}
			set
			{
				// Clip this value to a valid range [0, TotalCount).
				if (value >= TotalCount)
				{
					value = TotalCount - 1;
				}

				// GoTo will set the SheetIndex and SheetSide to 
				// values that correspond to the user selected index.
				GoTo(value);
			}
		}

		/// <summary>
		/// Deternines if the object returned by the Current property needs to be updated based on the object proposed by the View.
		/// </summary>
		/// <param name="currentToBeConfirmed">Proposed object.</param>
		/// <returns>TRUE if Current needs to be updated, otherwise FALSE.</returns>
        public override bool DoesCurrentNeedUpdating(System.Object currentToBeConfirmed)
        {
            bool doesCurrentNeedUpdating = false;
            DisplayedPage[] pagesToBeConfirmed = currentToBeConfirmed as DisplayedPage[];

            //Proposed type matches and has more than one element
            if (pagesToBeConfirmed != null && pagesToBeConfirmed.Length > 1)
            {
                DisplayedPage[] currentDisplayedPages = Current as DisplayedPage[];

                bool atLeastOnePageMatches = false;
                bool atLeastOnePageDoesNotMatch = false;

				// The the length of current matches proposed
                if (pagesToBeConfirmed.Length == currentDisplayedPages.Length)
                {
					// Compare each currentDisplayedPage with its corresponding pagesToBeConfirmed.
                    for (int i = 0; i < pagesToBeConfirmed.Length; i++)
                    {
                        if (DisplayedPage.Compare(pagesToBeConfirmed[i], currentDisplayedPages[i]) == 0)
                        {
                            atLeastOnePageMatches = true;
                        }
                        else
                        {
                            atLeastOnePageDoesNotMatch = true;
                        }
                    }
                }

				// At least one page matches
                if (atLeastOnePageMatches)
                {
					// At least one page does not match
                    if (atLeastOnePageDoesNotMatch)
                    {
                        //Update current - Needs to be refreshed because 1 page currently displayed on the paper
                        // did not match, and back half of paper will be showing the blank in display area
                        doesCurrentNeedUpdating = true;
                    }
                }
            }

            return doesCurrentNeedUpdating;
		}
        #endregion Property Overrides: Total, Current, SelectedIndex, DoesCurrentNeedUpdating

        #region Method Overrides: OnSheetCollectionChanged, GoTo, GetLocationIndex

        /// <summary>
		/// Performs additional custom reset processes when the
		/// sheet collection is changed.
        /// </summary>
		/// <param name="e">Collection of changed Sheets.</param>
		protected override void OnSheetCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			int bumpCount = 0;
			IPreviewDocumentSheet sheet;

			// Added sheets are counted on; on a Remove or Reset, NewItems is null and the total is
			// counted again from the sheets left. bumpCount is reassigned for every sheet, so nothing carries over from
			// one sheet to the next.
			if (e.NewItems == null)
			{
				_Total = _CalculateTotal();
				return;
			}

			foreach (object item in e.NewItems)
			{
				sheet = item as IPreviewDocumentSheet;

				if(sheet != null)
				{
					if(_IsDuplex(sheet))
					{
						bumpCount = 2;
					}
					else
					{
						bumpCount = 1;
					}

					_Total += bumpCount;
				}
			}
		}
        
		/// <summary>
		/// Updates the SheetIndex and SheetSide values based on the passed <paramref name="locationIndex"/>.
		/// </summary>
        /// <param name="locationIndex">New Location index.</param>
        public override void GoTo(int locationIndex)
		{
			// With no sheets the position is left as it was.
			if (this.sheetCollection.Count <= 0)
			{
				return;
			}

			int index = 0;

			int sheetIndex = 0;
			ESheetSide sheetSide = ESheetSide.Front;

			// Walks from sheet 0 front, one side per step, until the step count reaches
			// locationIndex. Example: [simplex, duplex], index 2 gives sheet 1 back.
			while (!(index == locationIndex))
			{
				// Negative indexes and indexes at or past twice the sheet count stop the walk at
				// once. Running past the last sheet also stops it, so the position is not changed.
				if (locationIndex < 0 || locationIndex >= this.sheetCollection.Count * 2 || sheetIndex >= this.sheetCollection.Count)
				{
					break;
				}

				index++;

				IPreviewDocumentSheet check = this.sheetCollection[sheetIndex];

				DuplexTypeSetting setting
					= check.Settings.GetSetting(SettingNameEnum.DuplexTypeSetting) as DuplexTypeSetting;

				// A sheet with no setting is not advanced, so index keeps growing on the same
				// sheet until it reaches locationIndex. That index then lands on this sheet's
				// front.
				if (setting != null)
				{
					if (setting.DuplexType == DuplexTypeEnum.OneSided)
					{
						sheetIndex++;
					}
					else if (setting.DuplexType == DuplexTypeEnum.TwoSidedShortEdge || setting.DuplexType == DuplexTypeEnum.TwoSidedLongEdge)
					{
						if (sheetSide == ESheetSide.Back)
						{
							sheetSide = ESheetSide.Front;
							sheetIndex++;
						}
						else
						{
							sheetSide = ESheetSide.Back;
						}
					}
				}
			}

			// The position is committed only when the walk reached the exact index.
			if (index == locationIndex)
			{
				_LocationIndex = locationIndex;

				this.GoToSheetSide(sheetIndex, sheetSide);
			}
		}

		/// <summary>
		/// Gets the index of the current SheetIndex and SheetSide.
		/// </summary>
		/// <returns>Index of the current SheetIndex and SheetSide</returns>
		protected override int GetLocationIndex()
		{
			// An out-of-range SheetIndex maps to location 0 instead of throwing.
			if(this.SheetIndex < 0 || this.SheetIndex >= this.sheetCollection.Count)
			{
				return 0;
			}
			
			int locationIndex = 0;
			int i = 0;
			
			// Counts the sides of all earlier sheets; a back adds one more. Example: [duplex,
			// simplex, duplex] on sheet 2 back gives 2 + 1 + 1 = 4.
			for (; i < this.SheetIndex; i++)
			{
				IPreviewDocumentSheet sheet = this.sheetCollection[i];
				int bumpCount;

				if (_IsDuplex(sheet))
				{
					bumpCount = 2;
				}
				else
				{
					bumpCount = 1;
				}

				locationIndex += bumpCount;
			}
			
			if (this.SheetSide == ESheetSide.Back)
			{
				locationIndex++;
			}
			
			return locationIndex;
		}

		/// <summary>
		/// Returns a Pages Array when given arrays of PageIndexes and SheetSides.
		/// </summary>
		/// <param name="pageIndexes">The page indexes.</param>
		/// <param name="sheetSides">The sheet sides.</param>
		/// <returns>DisplayedPage[] with two elements.</returns>
		private DisplayedPage[] _GetCurrent(int?[] pageIndexes, ESheetSide?[] sheetSides)
		{
			// Always two slots for the left and right of a spread. A null index leaves that slot
			// null, which shows as a blank half.
			DisplayedPage[] pages = new DisplayedPage[2];

			if (pageIndexes[0] != null)
			{
				pages[0] = new DisplayedPage(this.sheetCollection[pageIndexes[0].Value], pageIndexes[0].Value, sheetSides[0].Value);
			}

			if (pageIndexes[1] != null)
			{
				pages[1] = new DisplayedPage(this.sheetCollection[pageIndexes[1].Value], pageIndexes[1].Value, sheetSides[1].Value);
			}

			return pages;
		}

		/// <summary>
		/// Returns a Pages Array when given a PageIndex and SheetSide.
		/// </summary>
		/// <param name="pageIndexes">The page index.</param>
		/// <param name="sheetSides">The sheet side.</param>
		/// <returns>DisplayedPage[] with a single element.</returns>
		private DisplayedPage[] _GetCurrent(int pageIndexes, ESheetSide sheetSides)
		{
			DisplayedPage[] pages = new DisplayedPage[1];

			pages[0] = new DisplayedPage(this.sheetCollection[pageIndexes], pageIndexes, sheetSides);

			return pages;
		}
		#endregion Method Overrides: OnSheetCollectionChanged, GoTo, GetLocationIndex

		/// <summary>
		/// Gets the current SheetIndex and SheetSie, and any sibling SheetIndex and SheetSide information.
		/// </summary>
		public override object Current
		{
			get
			{
				if (this.SheetIndex >= 0 && this.SheetIndex < this.sheetCollection.Count)
				{
					int siblingSheetIndex;
					ESheetSide siblingSheetSide;

					// if sibling exists
					if (this.GetSiblingSheetSide(this.SheetIndex, this.SheetSide, out siblingSheetIndex, out siblingSheetSide))
					{
						// return array with preceeding sheet/side and current sheet side
						if (this.SheetSide == ESheetSide.Front)
						{
							return this._GetCurrent(
								new int?[] { siblingSheetIndex, this.SheetIndex },
								new ESheetSide?[] { siblingSheetSide, this.SheetSide });
						}
						else // return array with current sheet side and following sheet/side
						{
							return this._GetCurrent(
								new int?[] { this.SheetIndex, siblingSheetIndex },
								new ESheetSide?[] { this.SheetSide, siblingSheetSide });
						}
					}
					// if no sibling and duplex, 
					// return array with null and current sheet side
					// return array with current sheet side and null
					else if (this._IsDuplex(this.sheetCollection[this.SheetIndex]))
					{
						if (this.SheetSide == ESheetSide.Front)
						{
							return this._GetCurrent(
								new int?[] { null, this.SheetIndex },
								new ESheetSide?[] { null, this.SheetSide });
						}
						else
						{
							return this._GetCurrent(
								new int?[] { this.SheetIndex, null },
								new ESheetSide?[] { this.SheetSide, null });
						}
					}
					else // no sibling and not duplex, just select
					{
						return this._GetCurrent(this.SheetIndex, this.SheetSide);
					}
				}

				// default to a blank one-side
				return new DisplayedPage[]
					{
						new DisplayedPage(null, -1, ESheetSide.Front)
					};  
			}
		}
	}
}
