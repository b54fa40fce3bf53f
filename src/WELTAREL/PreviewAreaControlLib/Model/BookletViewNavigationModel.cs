using System;
using System.Collections.Generic;
using System.Collections.Specialized;

using WELTAREL.PreviewAreaControlLib.Data;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PreviewAreaControlLib.Model
{
	public partial class BookletViewNavigationModel : BaseModel, INavigable, System.ComponentModel.INotifyPropertyChanged, IDisposable
	{
		public const string CurrentPropertyName = "Current";
		public const string LocationIndexPropertyName = "LocationIndex";
		private IPreviewDocument previewDoc;
		private Dictionary<int,int> logicalSidePreviewDocSheetMap;
		private int selectedIndex;
		/// <summary>
		/// Index 0 holds the left page of the spread and index 1 the right; either one is null when
		/// that side of the spread is empty.
		/// </summary>
		private KeyValuePair<int, ESheetSide>? [] currentSheet = new KeyValuePair<int,ESheetSide>?[2];
		private int locationIndex;
		private EventHandler logicalPageNumberChangedHandler;
		private EventHandler TotalCountChangedHandler;
		private EventHandler SelectedIndexChangedHandler;
		private bool disposed = false;


		public BookletViewNavigationModel(IPreviewDocument previewDoc, Dictionary<int, int> logicalSidePreviewDocSheetMap)
			: this(previewDoc,logicalSidePreviewDocSheetMap,0)
		{
		}
		public BookletViewNavigationModel(IPreviewDocument previewDoc, Dictionary<int, int> logicalSidePreviewDocSheetMap, int locationIndex)
		{
			this.previewDoc = previewDoc;
			this.logicalSidePreviewDocSheetMap = logicalSidePreviewDocSheetMap;
			this.locationIndex = locationIndex;
			this.previewDoc.SheetCollection.CollectionChanged +=new NotifyCollectionChangedEventHandler(SheetCollection_CollectionChanged);
		}
		private void SheetCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (TotalCountChangedHandler != null)
			{
				TotalCountChangedHandler(this, new EventArgs());
			}
		}
		#region INavigable Members
		public void GoTo(int locationIndex)
		{
			// The location index is first mapped to a selected index, and the spread is then set
			// from that.
			SetLocationIndex(GetSelectedIndex(locationIndex));
		}
		/// <summary>
		/// Does nothing and returns false until the document has finished loading, or when the page
		/// cannot be mapped to a spread.
		/// </summary>
		public bool GoToLogicalPage(int logicalPageIndex)
		{
			bool converted = false;
			if(previewDoc.IsDocumentCompleted)
			{
				// Logical sides are numbered from 1, but the page index passed in starts at 0.
				int logicalSide = logicalPageIndex + 1;
				int selectedIndex =  GetSelectedIndex(logicalSide, out converted);
				if(converted)
				{
					SetLocationIndex(selectedIndex);
				}
			}
			return converted;
		}
		public void GoToFirst()
		{
			if (CanGoToPrev())
			{
				SetLocationIndex(0);
			}
		}
		public void GoToPrev()
		{
			if (CanGoToPrev())
			{
				selectedIndex--;
				SetLocationIndex(selectedIndex);
			}
		}
		


		public void GoToNext()
		{
			if (CanGoToNext())
			{
				selectedIndex++;
				SetLocationIndex(selectedIndex);
			}
		}
		
		public bool CanGoToPrev()
		{
			return selectedIndex > 0;
		}
		/// <summary>
		/// True only for a two-page spread where the pages line up one by one and some of them
		/// match while others do not. Identical spreads, spreads that are wholly different, and
		/// spreads of different lengths all return false.
		/// </summary>
		public bool DoesCurrentNeedUpdating(object currentToBeConfirmed)
		{
			bool retval = false;
			WELTAREL.PreviewAreaControlLib.Data.DisplayedPage[] currentToBeConfirmedArray = currentToBeConfirmed as WELTAREL.PreviewAreaControlLib.Data.DisplayedPage[];
			if (currentToBeConfirmedArray != null && currentToBeConfirmedArray.Length > 1)
			{
				WELTAREL.PreviewAreaControlLib.Data.DisplayedPage[] currentArray = this.Current as WELTAREL.PreviewAreaControlLib.Data.DisplayedPage[];
				bool atLeastOneEqual = false;
				bool atLeastOneDifferent = false;
				// currentArray is compared by Length without a null check; the array returned by
				// Current always has two slots.
				if (currentToBeConfirmedArray.Length == currentArray.Length)
				{
					for (int i = 0; i < currentToBeConfirmedArray.Length; i++)
					{
						if (WELTAREL.PreviewAreaControlLib.Data.DisplayedPage.Compare(currentToBeConfirmedArray[i], currentArray[i]) == 0)
						{
							atLeastOneEqual = true;
						}
						else
						{
							atLeastOneDifferent = true;
						}
					}
				}
				if (atLeastOneEqual && atLeastOneDifferent)
				{
					retval = true;
				}
			}
			return retval;
		}
		public object Current
		{
			get 
			{
				// Always returns an array of two; an empty side is left as a null entry.
				WELTAREL.PreviewAreaControlLib.Data.DisplayedPage[] retVal = new WELTAREL.PreviewAreaControlLib.Data.DisplayedPage[2];

				for (int i = 0; i < this.currentSheet.Length; i++)
				{
					if (this.currentSheet[i].HasValue)
					{
						retVal[i] = new WELTAREL.PreviewAreaControlLib.Data.DisplayedPage(this.previewDoc.SheetCollection[this.currentSheet[i].Value.Key], this.currentSheet[i].Value.Key, this.currentSheet[i].Value.Value);
					}
				}
				return retVal;
			}
		}
		public int LocationIndex { get { return GetLocation(selectedIndex); } }
		public int LogicalPageNumber { get { return GetLogicalPage(selectedIndex); } }
		public event EventHandler LogicalPageNumberChanged
		{
			add { logicalPageNumberChangedHandler += value; }
			remove { logicalPageNumberChangedHandler -= value; }
		}
		public event EventHandler TotalCountChanged
		{
			add { TotalCountChangedHandler += value; }
			remove { TotalCountChangedHandler -= value; }
		}
		public event EventHandler SelectedIndexChanged
		{
			add { SelectedIndexChangedHandler += value; }
			remove { SelectedIndexChangedHandler -= value; }
		}
		#endregion
		/// <summary>
		/// Each sheet has two sides, so the total is the sheet count times 2.
		/// </summary>
		private int TotalSides { get { return this.previewDoc.SheetCollection.Count * 2; } }
		/// <summary>
		/// Allows four index positions per sheet. Example: 3 sheets give indexes 0 to 11.
		/// </summary>
		private int MaximumIndex { get { return (this.previewDoc.SheetCollection.Count * 4) - 1; } }
		private void SetCurrentSheet(KeyValuePair<int, ESheetSide>? currentLeft, KeyValuePair<int, ESheetSide>? currentRight)
		{
			// The bound left and right index properties are raised only when a side actually
			// changes. The page number and selection events below are raised on every call.
			if (AreEqual(currentSheet[0],currentLeft) == false ||
				AreEqual(currentSheet[1],currentRight) == false)
			{
				currentSheet[0] = currentLeft;
				currentSheet[1] = currentRight;
				this.RaisePropertyChanged(WELTAREL.PreviewAreaControlLib.Data.BindablePropertyNames.CurrentIndexLeft);
				this.RaisePropertyChanged(WELTAREL.PreviewAreaControlLib.Data.BindablePropertyNames.CurrentIndexRight);
			}
			if (this.logicalPageNumberChangedHandler != null)
			{
				this.logicalPageNumberChangedHandler(this, new EventArgs());
			}
			if (this.SelectedIndexChangedHandler != null)
			{
				this.SelectedIndexChangedHandler(this, new EventArgs());
			}
		}
		private void SetLocationIndex(int locationIndex)
		{
			// selectedIndex is stored before the sheets are worked out, so handlers raised from
			// SetCurrentSheet already see the new index.
			this.selectedIndex = locationIndex;
			int? currentLeft, currentRight;
			this.GetLocation(locationIndex, out currentLeft, out currentRight);
			KeyValuePair<int, ESheetSide>? settingLeft = null, settingRight = null;
			if (currentLeft != null)
			{
				settingLeft = GetSheetAndSide(currentLeft.Value);
			}
			if (currentRight != null)
			{
				settingRight = GetSheetAndSide(currentRight.Value);
			}
			SetCurrentSheet(settingLeft, settingRight);
		}
		private bool IsSaddleStitch
		{
			get
			{
				bool retVal = false;
				if (previewDoc.SheetCollection.Count > 0)
				{
					CenterStapleFoldSetting staplefoldsetting = previewDoc.SheetCollection[0].Settings.GetSetting(SettingNameEnum.CenterStapleFoldSetting) as CenterStapleFoldSetting;
					retVal = staplefoldsetting != null && staplefoldsetting.Enabled;
				}
				return retVal;
			}
		}
		private bool IsBooklet
		{
			get
			{
				bool retVal = false;
				if (previewDoc.SheetCollection.Count > 0)
				{
					BookletSetting bookletSetting = previewDoc.SheetCollection[0].Settings.GetSetting(SettingNameEnum.BookletSetting) as BookletSetting;
					retVal = bookletSetting != null && bookletSetting.Enabled;
				}
				return retVal;
			}
		}
		/// <summary>
		/// Two nulls count as equal. A null and a value are not equal, and two values are equal
		/// only when both the sheet and the side match.
		/// </summary>
		private bool AreEqual(KeyValuePair<int, ESheetSide>?  a, KeyValuePair<int, ESheetSide>?  b)
		{
			if (a.HasValue || b.HasValue)
			{
				if (a.HasValue && b.HasValue)
				{
					return (a.Value.Key == b.Value.Key && a.Value.Value == b.Value.Value);
				}
				return false;
			}
			return true;
		}

		private bool IsLeftBinding
		{
			get
			{
				// Reads the first sheet without checking the count, so this expects at least one
				// sheet to exist.
				IPreviewDocumentSheet sheet = previewDoc.SheetCollection[0];
				if (sheet != null)
				{
					BindingPositionSetting bindingSetting = sheet.Settings.GetSetting(SettingNameEnum.BindingPositionSetting) as BindingPositionSetting;
					// Auto binding is treated the same as left binding. A sheet that has no
					// binding setting counts as not left binding.
					return bindingSetting != null && (bindingSetting.BindingPosition == BindingPositionEnum.Left || bindingSetting.BindingPosition == BindingPositionEnum.Auto);
				}
				return true;
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
		}
		private void Dispose(bool disposing)
		{
			if (disposing && !disposed)
			{
				// The handler is removed only once. Removing it means the model no longer keeps
				// the document's sheet collection alive.
				this.previewDoc.SheetCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(SheetCollection_CollectionChanged);
				disposed = true;
			}
		}
		/// <summary>
		/// Index of the spread shown, from 0 (the first page alone) to TotalSides (the last page
		/// alone). Values outside that range are ignored and leave the spread unchanged.
		/// </summary>
		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				if (value >= 0 && value < TotalCount)
				{
					SetLocationIndex(value);
				}
			}
		}
		/// <summary>
		/// Number of spreads: the pages of the folded sheets read in pairs, with the first and the
		/// last page alone, so one more than the number of sides. No sheets give no spread.
		/// </summary>
		public int TotalCount
		{
			get { return this.previewDoc.SheetCollection.Count > 0 ? TotalSides + 1 : 0; }
		}
		public bool CanGoToNext()
		{
			return selectedIndex < TotalSides;
		}
		public void GoToLast()
		{
			if (CanGoToNext())
			{
				SetLocationIndex(TotalSides);
			}
		}
		/// <summary>
		/// The location of a spread is the index of the first page it shows, counted in reading
		/// order from 0: spread 0 shows page 0, spread s shows pages 2s - 1 and 2s.
		/// </summary>
		private int GetLocation(int selectedIndex)
		{
			return selectedIndex > 0 ? selectedIndex * 2 - 1 : 0;
		}
		/// <summary>
		/// Gives the reading-order indexes of the pages on the left and right of the spread; an
		/// index past either end of the booklet is null. With left (or auto) binding the earlier page
		/// is on the left, otherwise on the right.
		/// </summary>
		private void GetLocation(int selectedIndex, out int? currentLeft, out int? currentRight)
		{
			int? first = selectedIndex * 2 - 1;
			int? second = selectedIndex * 2;
			if (first < 0 || first > MaximumIndex)
			{
				first = null;
			}
			if (second < 0 || second > MaximumIndex)
			{
				second = null;
			}
			if (first == null && second == null)
			{
				currentLeft = null;
				currentRight = null;
			}
			else if (IsLeftBinding)
			{
				currentLeft = first;
				currentRight = second;
			}
			else
			{
				currentLeft = second;
				currentRight = first;
			}
		}
		/// <summary>
		/// Logical sides are numbered from 1 in reading order, so the spread's first page index plus
		/// one.
		/// </summary>
		private int GetLogicalPage(int selectedIndex)
		{
			return GetLocation(selectedIndex) + 1;
		}
		/// <summary>
		/// Maps a page index in reading order to the spread that shows it; indexes outside the
		/// booklet are clipped to its first or last page.
		/// </summary>
		private int GetSelectedIndex(int locationIndex)
		{
			if (locationIndex > MaximumIndex)
			{
				locationIndex = MaximumIndex;
			}
			if (locationIndex < 0)
			{
				locationIndex = 0;
			}
			return (locationIndex + 1) / 2;
		}
		/// <summary>
		/// Converts only a logical side the document has (one in the logical side to sheet map).
		/// </summary>
		private int GetSelectedIndex(int logicalSide, out bool converted)
		{
			converted = this.logicalSidePreviewDocSheetMap.ContainsKey(logicalSide);
			return converted ? GetSelectedIndex(logicalSide - 1) : selectedIndex;
		}
		/// <summary>
		/// Finds the sheet and side that carry a page of the folded booklet. Sheet k carries pages
		/// 2k (front) and 2k + 1 (back) of the first half and the same sides counted back from the
		/// last page: with 2 sheets, pages 0, 7 are on sheet 0 front, 1, 6 on its back, 2, 5 on sheet 1
		/// front and 3, 4 on its back.
		/// </summary>
		private KeyValuePair<int, ESheetSide> GetSheetAndSide(int pageIndex)
		{
			int sidePosition = pageIndex < TotalSides ? pageIndex : MaximumIndex - pageIndex;
			return new KeyValuePair<int, ESheetSide>(sidePosition / 2, sidePosition % 2 == 0 ? ESheetSide.Front : ESheetSide.Back);
		}
	}
}
