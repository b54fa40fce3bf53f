using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

using PageEditorLib;
using PageEditorSharedDataLib;
using SheetPositions;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
	/// <summary>
	/// Implements IPageEditorPaginatedDocumentViewModel.
	/// </summary>
    public class PageEditorPaginatedDocumentViewModel : IPageEditorPaginatedDocumentViewModel, IPrintSettingBadgeViewModelContainer, IPrintSettingToolReceiver, INotifyPropertyChanged, IFocusable, ISelectable
    {
		// Private member for back reference to the pageEditor instance (so we can call Refresh())
        private IPageEditorViewModel _pageEditor;

		// The datamodel
        private IPageEditorPaginatedDocument _source;

		// The parts collection includes IPageEditorSheetDividerViewModels, IPageEditorSheetViewModels.
        private CompositeCollection _parts;

		// Collection of IPrintSettingBadgeViewModel instances.
        private ObservableCollection<IPrintSettingBadgeViewModel> _badges;

		// Private member for the reference to IPageEditorCommands instance.
        private IPageEditorCommands _commands;

		// Book keeping for Selectable property
        private Boolean _selectable;

		// Book keeping for Focusable property
        private Boolean _focusable;

		// The composite collection used to keep track of Selected items.
        private CompositeCollection _selectedItemsComposite;

		// Book keeping for Focused property
        private IFocusable _focused;

		/// <summary>
		/// Initializes a new instance of the PageEditorViewModelViewLib.PaginatedDocumentViewViewModel.PageEditorPaginatedDocumentViewModel class.
		/// </summary>
		/// <param name="pageEditor">A reference to the pageEditor.</param>
		/// <param name="source">The backing data model for this view.</param>
		/// <param name="commands">Page Editor Commands.</param>
		public PageEditorPaginatedDocumentViewModel(
			IPageEditorViewModel pageEditor, 
			IPageEditorPaginatedDocument source, 
			IPageEditorCommands commands)
        {
			// All three dependencies are required; any null throws before collections or event
			// handlers exist.
			if (pageEditor != null && source != null && commands != null)
			{
				_selectable = false;
				_focusable = false;

				_commands = commands;
		        
				_pageEditor = pageEditor;
		        
				// this is the backing datamodel
				_source = source;

				// parts includes sheet dividers and sheets
				_parts = new CompositeCollection();

				// badges includes print setting badges
				_badges = new ObservableCollection<IPrintSettingBadgeViewModel>();

				// composite collection for multiple pages selected
				_selectedItemsComposite = new CompositeCollection();

				// Collections must exist before the build runs. Handlers are attached only after
				// it, so the first build is not duplicated by events.
				_Initialize();

				// These subscriptions are never removed, so the source keeps this view model alive
				// for as long as it lives.
				_source.Sheets.CollectionChanged += new NotifyCollectionChangedEventHandler(_OnSheetsCollectionChanged);
				_source.Badges.CollectionChanged += new NotifyCollectionChangedEventHandler(_OnBadgesCollectionChanged);
			}
			else
			{
				throw new Exception(Localization.StringResources.ҹ());
			}
        }

        #region Event Handlers

		/// <summary>
		/// Rebuilds Badges when the backing data store changes.
		/// </summary>
		/// <param name="sender">Backing data store.</param>
		/// <param name="e">Event args.</param>
        private void _OnBadgesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
			// Rebuild the Badges collection.
			_RebuildBadges();
        }

		/// <summary>
		/// Rebuilds the Parts collection when the backing data store changes.
		/// </summary>
		/// <param name="sender">Backing data store.</param>
		/// <param name="e">Event args.</param>
        private void _OnSheetsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
			// Rebuild the Parts collection with Simple Dispatch call.
            RefreshCallback invoker = new RefreshCallback(delegate()
            {
                _RebuildParts();
            });

            // Sheets may change off the UI thread. Parts is a WPF CompositeCollection bound to the
            // view, so it is rebuilt synchronously on the dispatcher. Badges have no such
            // marshalling.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, invoker);
        }

		/// <summary>
		/// Rebuilds the Parts collection.
		/// </summary>
		private void _RebuildParts()
		{
			// Drop page selection and the range anchor; they refer to the old sheet view models.
			_CleanUpCompositeCollection();
			_LastSelection = null;

			// Clear the collection.
			_parts.Clear();

			// Rebuild the Collection.
            if (_source.Sheets.Count > 0)
			{
                // Each sheet gets a new view model, so page selection held in
                // _selectedItemsComposite was dropped above.
                foreach (IPageEditorSheet pesheet in _source.Sheets)
                {
					// Add a Divider.
                    if (_parts.Count > 0)
                    {
                       // Dividers go only between sheets. Parts therefore alternates sheet,
                       // divider, sheet, and its indexes are not sheet indexes.
                       IPageEditorSheetDividerViewModel divider = new PageEditorSheetDividerViewModel();
                       _parts.Add(divider);
                    }

					// Add a Sheet.
					// Pass in the Data Model, the current index, and a reference to the Page Editor Commands Instance.
					// The SheetViewModel provides an Interface Model for working with the DataModel.
					IPageEditorSheetViewModel sheet =
						new PageEditorSheetViewModel(pesheet, _source.Sheets.IndexOf(pesheet), _commands);

					// IndexOf returns the first match, so a sheet listed twice gets the first
					// index twice.
					_parts.Add(sheet);
                }
            }

			// Announce that the collection has changed.
			_NotifyPropertyChanged(Localization.StringResources.Ҹ());
        }

		/// <summary>
		/// Rebuilds the Badges collection.
		/// </summary>
        private void _RebuildBadges()
        {
			// Clear the collection.
            _badges.Clear();

			// Rebuild the collection.
            if (_source.Badges.Count > 0)
            {
                foreach (IPrintSettingBadge badge in _source.Badges)
                {
					// Pass in the Data Model, and a Receiver.
					// The badgeViewModel provides an Interface Model for working with the DataModel. 
                    IPrintSettingBadgeViewModel badgeViewModel = new PrintSettingBadgeViewModel(badge, _source);
                    _badges.Add(badgeViewModel);
                }
            }
        }

        #endregion Event Handlers

		/// <summary>
		/// Initializes the ViewModel.
		/// </summary>
        private void _Initialize()
        {
			// Initialize the ViewMode's collections
            _RebuildParts();
            _RebuildBadges();
        }

        #region IPageEditorPaginatedDocumentViewModel Members

		/// <summary>
		/// Gets the Parts Composite Collection.
		/// </summary>
        public CompositeCollection Parts
        {
            get { return _parts; }
        }

		/// <summary>
		/// Refreshes the Page Editor Display.
		/// </summary>
        public void Refresh()
        {
            _pageEditor.Refresh();
        }

		/// <summary>
		/// The program has no print settings details view for the document, so the command is not
		/// supported, like the focus commands of the page editor view model.
		/// </summary>
        public void EditPrintSettingsDetails()
        {
            throw new NotSupportedException();
        }

		/// <summary>
		/// Method Invokes the command to SelectJob this instance.
		/// </summary>
        public void SelectJob()
        {
            _commands.SelectJobCommand.Invoke(this);
        }

		/// <summary>
		/// Method Invokes the command to SelectDeselectJob this instance.
		/// </summary>
		public void SelectDeselectJob()
        {
            _commands.SelectDeselectJobCommand.Invoke(this);
        }

		/// <summary>
		/// Gets the Badges collection.
		/// </summary>
        public ObservableCollection<IPrintSettingBadgeViewModel> Badges
        {
            get { return _badges; }
        }
        #endregion

		/// <summary>
		/// Method adds an iPrintTool to this instance's collection.
		/// </summary>
		/// <param name="tool">Tool to apply.</param>
        public void AddPrintSettingTool(IPrintSettingTool tool)
        {
			// Simple call through to the DataModel.
            _source.AddPrintSettingTool(tool);
        }

        
		/// <summary>
		/// Method determines whether the DataModel can receive a tool (the badge appling happens at the DataModel level).
		/// </summary>
		/// <returns></returns>
        public bool CanReceiveTool()
        {
			// Simple call through to the DataModel.
            return _source.CanReceiveTool();
        }

		/// <summary>
		/// Gets or sets a value that determines if this instance is focused.
		/// </summary>
		public Boolean Focused
		{
			// Focused is backed by _focusable, not _focused; _focused tracks the child that
			// currently holds focus.
			get { return _focusable; }
			set
			{
				_focusable = value;
				_NotifyPropertyChanged(Localization.StringResources.ҳ());
			}
		}

		/// <summary>
		/// Gets or sets a value that determines if this instance is selected.
		/// </summary>
		public Boolean Selected
		{
			get { return _selectable; }
			set
			{
				// IsSelectable is always true here, so every assignment is stored and announced,
				// even if the value did not change.
				if (this.IsSelectable())
				{
					_selectable = value;
					_NotifyPropertyChanged(Localization.StringResources.Ҳ());
				}
			}
		}
		#region method IsSelectable()
		/// <summary>
		/// Method determines if this instance is selectable.
		/// </summary>
		/// <returns></returns>
		public Boolean IsSelectable()
		{
		    return true;
		}
		#endregion




		#region INotifyPropertyChanged, INotifyPropertyChanged.PropertyChanged Event
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion INotifyPropertyChanged, INotifyPropertyChanged.PropertyChanged Event

		/// <summary>
		/// Method marshalls events on this name value pair.
		/// </summary>
		/// <param name="name">Name of the property that changed</param>
		private void _NotifyPropertyChanged(string name)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

		/// <summary>
		/// Method clears all selections.
		/// </summary>
		public void ResetSelections()
		{
			// Clears the flag on each item before it leaves the composite, so no item is left
			// marked selected without being tracked.
			foreach(ISelectable singleSelection in _selectedItemsComposite)
			{
				singleSelection.Selected = false;
			}
			
			_selectedItemsComposite.Clear();
		}

		/// <summary>
		/// Method accumulates selection.
		/// </summary>
		/// <param name="singleSelection"></param>
		private void _AccumulateSelection(ISelectable singleSelection)
		{
			singleSelection.Selected = true;
			_selectedItemsComposite.Add(singleSelection);
		}

		/// <summary>
		/// Method accumulates focus on focusabble items.
		/// </summary>
		/// <param name="singleFocus"></param>
		private void _AccumulateFocus(IFocusable singleFocus)
		{
			// Only one item holds focus at a time: the previous one is cleared before the new one
			// is set. singleFocus must not be null.
			if (_focused != null)
			{
				_focused.Focused = false;
			}

			_focused = singleFocus;

			_focused.Focused = true;
		}

		/// <summary>
		/// Method un-selects selection from composite selection collection.
		/// </summary>
		/// <param name="singleSelection"></param>
		private void _UnSelectSelection(ISelectable singleSelection)
		{
			singleSelection.Selected = false;
			_selectedItemsComposite.Remove(singleSelection);
		}

		/// <summary>
		/// private method CleanUpComposite selected items.
		/// </summary>
		private void _CleanUpCompositeCollection()
		{
			// Items are copied first because _UnSelectSelection removes them from the composite
			// while it is being walked. Only pages are dropped; selected jobs stay.
			Collection<ISelectable> newCollection = new Collection<ISelectable>();

			foreach (Object singleSelectedItem in _selectedItemsComposite)
			{
				if(singleSelectedItem is IPageEditorSheetSidePageViewModel)
				{
					newCollection.Add(singleSelectedItem as ISelectable);
				}
			}

			foreach(ISelectable selectedItem in newCollection)
			{
				_UnSelectSelection(selectedItem);
			}
		}

		/// <summary>
		/// private method creates a composite collection of selected items.
		/// </summary>
		/// <param name="startSheetSidePosition">starting position.</param>
		/// <param name="endSheetSidePosition">Ending position.</param>
		/// <param name="startPage">Starting page.</param>
		/// <param name="endPage">Ending page.</param>
		private void _CreateSelectionRange(SheetPosition startSheetSidePosition, SheetPosition endSheetSidePosition, IPageEditorSheetSidePageViewModel startPage, IPageEditorSheetSidePageViewModel endPage)
		{
			// The loop runs over Parts indexes and stops once both end pages are seen (i reaches
			// 2). The pages between the two ends, including both ends, are selected in order front
			// then back. The range must start on the lower Parts index.
			for(int i = 0, sheetIndex = startSheetSidePosition.SheetIndex; sheetIndex <= endSheetSidePosition.SheetIndex && i < 2; sheetIndex++)
			{
				if (this.Parts[sheetIndex] is IPageEditorSheetViewModel)
				{
					IPageEditorSheetViewModel currentSheet = this.Parts[sheetIndex] as IPageEditorSheetViewModel;

					foreach (IPageEditorSheetSidePageViewModel singlePage in currentSheet.Front.Pages)
					{
						// If startPage equals endPage, i jumps only once per match, so the caller
						// handles that case separately.
						if (singlePage == startPage || singlePage == endPage)
						{
							i++;
						}

						if (i == 1)
						{
							_AccumulateSelection(singlePage);
						}
						else if (i == 2)
						{
							_AccumulateSelection(singlePage);
							break;
						}
					}

					if (i < 2)
					{
						foreach (IPageEditorSheetSidePageViewModel singlePage in currentSheet.Back.Pages)
						{
							if (singlePage == startPage || singlePage == endPage)
							{
								i++;
							}

							if (i == 1)
							{
								_AccumulateSelection(singlePage);
							}
							else if (i == 2)
							{
								_AccumulateSelection(singlePage);
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Selects the page that was clicked (ShiftKey not being held down).
		/// </summary>
		/// <param name="page">Page that was clicked.</param>
		public void SelectSinglePage(IPageEditorSheetSidePageViewModel page)
		{
			if (page.IsSelectable())
			{
				this.ResetSelections();

				this._AccumulateSelection(page);
				
				this._AccumulateFocus(page);

				this._LastSelection = page;
			}
		}

		/// <summary>
		/// Selects or DeSelects the page that was clicked (No currentselection.  CtlKey not being held down)
		/// </summary>
		/// <param name="page">Page that was clicked.</param>
		public void SelectDeselectPage(IPageEditorSheetSidePageViewModel page)
		{
			if (page.IsSelectable())
			{
				if (page.Selected)
				{
					this._UnSelectSelection(page);

					this._AccumulateFocus(page);

					this._LastSelection = page;
				}
				else if (!page.Selected)
				{
					this._AccumulateSelection(page);

					this._AccumulateFocus(page);

					this._LastSelection = page;
				}
			}
		}

		/// <summary>
		/// Throws if nothing has been selected yet, since _LastSelection starts null.
		/// </summary>
		public Int32 CurrentSelectedLogicalSideNumber()
		{
			return this._LastSelection.SheetSideLogicalNumber;
		}

		/// <summary>
		/// private method returns the corresponding sheet, side of the page that was clicked.
		/// </summary>
		/// <param name="page">Page that was clicked.</param>
		/// <returns>Position struct of the page that was clicked.</returns>
		private SheetPosition _GetSheetAndSideByPage(IPageEditorSheetSidePageViewModel page)
		{
			SheetPosition values = default(SheetPosition);
			values.SheetIndex = 0;
			values.SheetSide = SheetSide.Front;

			Boolean IsFound = false;

			foreach (Object sheetPart in this.Parts)
			{
				// SheetIndex is a Parts index (dividers included), matching what
				// _CreateSelectionRange expects, not a document sheet index.
				values.SheetIndex = this.Parts.IndexOf(sheetPart);

				if (sheetPart is IPageEditorSheetViewModel)
				{
					IPageEditorSheetViewModel currentSheet = sheetPart as IPageEditorSheetViewModel;

					values.SheetSide = SheetSide.Front;

					if (currentSheet.Front.Pages.Contains(page))
					{
						IsFound = true;
						break;
					}

					values.SheetSide = SheetSide.Back;

					if (currentSheet.Back.Pages.Contains(page))
					{
						IsFound = true;
						break;
					}
				}
			}

			// A page not found in Parts, for example one from before a rebuild, throws instead of
			// returning sheet 0 front.
			if (!IsFound)
			{
				throw new Exception(Localization.StringResources.ұ());
			}

			return values;
		}

		/// <summary>
		/// Creates a selection of range of pages.
		/// </summary>
		/// <param name="page"></param>
		public void SelectPageRange(IPageEditorSheetSidePageViewModel page)
		{
			if (this._LastSelection == null)
			{
				this.SelectDeselectPage(page);
			}
			else if (this._LastSelection != page)
			{
				// The anchor keeps focus during a shift-range, and _LastSelection is not moved, so
				// repeated shift-clicks extend from the same anchor.
				if (this._LastSelection != this._focused)
				{
					this._AccumulateFocus(this._LastSelection);
				}

				SheetPosition SheetSidePosition = this._GetSheetAndSideByPage(this._LastSelection);

				SheetPosition SidePosition = this._GetSheetAndSideByPage(page);
				this._CleanUpCompositeCollection();

				if (SheetSidePosition.SheetIndex != SidePosition.SheetIndex || SheetSidePosition.SheetSide != SidePosition.SheetSide)
				{
					// When the two pages are on the same sheet but different sides, the anchor is
					// passed as start even if it is on the back. The walk still finds both pages
					// because it uses i, not side order.
					if (SheetSidePosition.SheetIndex < SidePosition.SheetIndex || SheetSidePosition.SheetIndex == SidePosition.SheetIndex)
					{
						this._CreateSelectionRange(SheetSidePosition, SidePosition, this._LastSelection, page);
					}
					else if (SheetSidePosition.SheetIndex > SidePosition.SheetIndex)
					{
						this._CreateSelectionRange(SidePosition, SheetSidePosition, page, this._LastSelection);
					}
                }
				else if(SheetSidePosition.SheetIndex == SidePosition.SheetIndex && SheetSidePosition.SheetSide == SidePosition.SheetSide)
				{
					Int32 count = 0;
					if (this.Parts[SheetSidePosition.SheetIndex] is IPageEditorSheetViewModel)
					{
						IPageEditorSheetViewModel currentSheet = this.Parts[SheetSidePosition.SheetIndex] as IPageEditorSheetViewModel;

						IPageEditorSheetSideViewModel currentSide = (SheetSidePosition.SheetSide == SheetSide.Front) ? currentSheet.Front : currentSheet.Back;

						// Same-side range: selection starts at whichever end appears first and
						// stops after the second end.
						foreach (IPageEditorSheetSidePageViewModel singlePage in currentSide.Pages)
						{
							if (singlePage == page || singlePage == this._LastSelection)
							{
								count++;
							}

							if (count > 0 && count < 2)
							{
								_AccumulateSelection(singlePage);
							}
							else if (count == 2)
							{
								_AccumulateSelection(singlePage);
								break;
							}
						}
					}
					else
					{
						throw new Exception(Localization.StringResources.Ұ());
					}
				}
			}
			else if (this._LastSelection == page)
			{
				// Shift-clicking the anchor itself reduces the page selection to that page alone.
				this._CleanUpCompositeCollection();
				this._AccumulateSelection(page);
			}
		}

		/// <summary>
		/// Selects a job from the job queue.
		/// </summary>
		/// <param name="job">Job requesting selection.</param>
		public void SelectJob(IPageEditorPaginatedDocumentViewModel job)
		{
			if (job.IsSelectable())
			{
				this.ResetSelections();
				this._AccumulateSelection(job);
				this._AccumulateFocus(job);
			}
		}

		/// <summary>
		/// Allows selection of a previous unselected job or deselects
		/// the driven job via ctl key.
		/// </summary>
		/// <param name="job">Job to be selected or deselected.</param>
		public void SelectDeselectJob(IPageEditorPaginatedDocumentViewModel job)
		{
			if (job.IsSelectable())
			{
				if (job.Selected)
				{
					this._UnSelectSelection(job);
					this._AccumulateFocus(job);
				}
				else if (!job.Selected)
				{
					this._AccumulateSelection(job);
					this._AccumulateFocus(job);
				}
			}
		}

		/// <summary>
		/// Applies tool to selection.
		/// </summary>
		/// <param name="tool"></param>
		public void AddPrintSettingToolToSelected(IPrintSettingTool tool)
		{
			foreach (Object selection in _selectedItemsComposite)
			{
				if (selection is IPrintSettingToolReceiver)
				{
					IPrintSettingToolReceiver receiver = selection as IPrintSettingToolReceiver;
					
					if (receiver.CanReceiveTool())
					{
						receiver.AddPrintSettingTool(tool);
					}
				}
			}
		}

		/// <summary>
		/// Deletes a selection.
		/// </summary>
		public void DeleteSelected()
		{
			// Delete is called on each selected item that allows it; the selection itself is left
			// unchanged.
			foreach (Object selection in _selectedItemsComposite)
			{
				if (selection is IDeletable)
				{
					IDeletable pick = selection as IDeletable;

					if (pick.IsDeletable())
					{
						pick.Delete();	
					}
				}
			}
		}

		public void UndeleteSelected()
		{
			foreach (Object selection in _selectedItemsComposite)
			{
				if (selection is IUndeletable)
				{
					IUndeletable pick = selection as IUndeletable;

					if (pick.IsUndeletable())
					{
						pick.Undelete();
					}
				}
			}
		}

		//This private variable contains the most recent selection
		// on a page.
		private IPageEditorSheetSidePageViewModel _LastSelection;

		// The callback delegate used to rebuild the parts on the dispatcher.
		private delegate void RefreshCallback();

	}
}
