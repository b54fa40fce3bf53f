/*
 * Builds and keeps up the list of warnings shown in a summary view: device warnings first, then
 * one grouped item per page that holds that page's page warnings in priority order. It subscribes
 * to the device warning list, the page warning list, the analyzer, the XPS package reader and the
 * page editor. The add, remove and package-change notifications are queued onto the application
 * dispatcher before they touch the list. Per-type counters feed the info strings, and the page
 * editor's warnings manager is kept in step with which pages have entries. Dispose detaches every
 * handler, closes the reader and sets isClosed, after which add calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Threading;

using WELTAREL.DeviceSimulation;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PrintPreview.Localization;
using WELTAREL.PrintPreviewApp.Warnings;
using WELTAREL.XpsDocument;
using WELTAREL.PrintPreview;
using Localization;
using System.Windows.Threading;

namespace WELTAREL.PrintPreviewApp.Warnings.ViewModel
{
    public class WarningSummaryViewModel : IDisposable, INotifyPropertyChanged
    {
        #region Property const
        /// <summary>
        /// Names passed to NotifyPropertyChanged; each one matches a public property below, so
        /// renaming either side means changing both.
        /// </summary>
        private const string PROPERTY_NAME_WARNING_EXIST = "IsWarningExist";
        private const string PROPERTY_NAME_BLANKPAGEWARNING_ON = "IsDetectBlankPageOn";
        private const string PROPERTY_NAME_OVERFLOWPAGEWARNING_ON = "IsDetectOverflowPageOn";
        private const string PROPERTY_NAME_SMALLTEXTPAGEWARNING_ON = "IsDetectSmallTextPageOn";
        private const string PROPERTY_NAME_PAGEWARNING_ON = "IsDetectPageWarningOn";
        private const string PROPERTY_NAME_WARNING_INFO_EXIST = "IsWarningInfoExist";
        private const string PROPERTY_NAME_BLANK_PAGE_INFO = "BlankPageInfo";
        private const string PROPERTY_NAME_OVERFLOW_PAGE_INFO = "OverflowPageInfo";
        private const string PROPERTY_NAME_SMALLTEXT_PAGE_INFO = "SmallTextPageInfo";
        private const string PROPERTY_NAME_SELECTED_WARNING = "SelectedWarning";
        #endregion

        #region Properties
        public ObservableCollection<IWarningSummaryItem> WarningList { get; private set; }
        /// <summary>
        /// True once at least one item is in the list; a page group counts as one item however many
        /// warnings it holds.
        /// </summary>
        public bool IsWarningExist { get { return (WarningList.Count > 0); } }

        /// <summary>
        /// Each detection flag is on only when page warnings are enabled as a whole and that
        /// specific detection is also enabled.
        /// </summary>
        public bool IsDetectBlankPageOn
        {
            get { return PrintPreviewSettings.Warnings.PageWarnings.IsEnabled &&
                      PrintPreviewSettings.Warnings.PageWarnings.IsDetectBlankPage; }
        }

        public bool IsDetectOverflowPageOn
        {
            get{ return PrintPreviewSettings.Warnings.PageWarnings.IsEnabled &&
                       PrintPreviewSettings.Warnings.PageWarnings.IsDetectOverflowPage;}
        }

        public bool IsDetectSmallTextPageOn
        {
            get {return PrintPreviewSettings.Warnings.PageWarnings.IsEnabled &&
                       PrintPreviewSettings.Warnings.PageWarnings.IsDetectSmallTextPage;}
        }

        public bool IsDetectPageWarningOn { get { return (IsDetectBlankPageOn || IsDetectOverflowPageOn || IsDetectSmallTextPageOn); } }

        /// <summary>
        /// Lets the summary panel show when some detection is switched on, even with zero results,
        /// or when any warning exists.
        /// </summary>
        public bool IsWarningInfoExist { get { return (IsDetectPageWarningOn || IsWarningExist); } }

        /// <summary>
        /// While the analyzer reports Analyzing, returns the fixed localized text read in the
        /// constructor; otherwise formats the current blank page count into the localized number
        /// format.
        /// </summary>
        public string BlankPageInfo 
        { 
            get 
            {
                if (this.pageWarningAnalyzer.Status == EWarningAnalyzerStatus.Analyzing)
                {
                    return blankPageInfo;
                }

                return String.Format(blankPageInfoFormat, this.blankpagewarningcount);
            } 
        }
        
        /// <summary>
        /// Makes the same analyzing-or-count choice as BlankPageInfo, with overflowpagewarningcount
        /// as the formatted value.
        /// </summary>
        public string OverflowPageInfo 
        {
            get
            {
                if (this.pageWarningAnalyzer.Status == EWarningAnalyzerStatus.Analyzing)
                {
                    return blankPageInfo;
                }

                return String.Format(blankPageInfoFormat, overflowpagewarningcount);
            }
        }

        public string SmallTextPageInfo 
        {
            get
            {
                if (this.pageWarningAnalyzer.Status == EWarningAnalyzerStatus.Analyzing)
                {
                    return blankPageInfo;
                }

                return String.Format(blankPageInfoFormat, smalltextpagewarningcount);
            }
        }

        /// <summary>
        /// Private counter: a changed value is clamped so it never goes below zero, and the
        /// matching info notification is raised so the shown count refreshes. Example: a count of 0
        /// decremented to -1 differs from 0, so 0 is stored and the notification still fires.
        /// </summary>
        private int blankpagewarningcount
        {
            get
            {
                return _blankpagewarningcount;
            }
            set
            {
                if (_blankpagewarningcount != value)
                {
                    _blankpagewarningcount = value < 0 ? 0 : value;
                    NotifyPropertyChanged(PROPERTY_NAME_BLANK_PAGE_INFO);
                }
            }
        }

        private int overflowpagewarningcount
        {
            get
            {
                return _overflowpagewarningcount;
            }
            set
            {
                if (_overflowpagewarningcount != value)
                {
                    _overflowpagewarningcount = value < 0 ? 0 : value;
                    NotifyPropertyChanged(PROPERTY_NAME_OVERFLOW_PAGE_INFO);
                }
            }
        }

        private int smalltextpagewarningcount
        {
            get
            {
                return _smalltextpagewarningcount;
            }
            set
            {
                if (_smalltextpagewarningcount != value)
                {
                    _smalltextpagewarningcount = value < 0 ? 0 : value;
                    NotifyPropertyChanged(PROPERTY_NAME_SMALLTEXT_PAGE_INFO);
                }
            }
        }

        /// <summary>
        /// Raises a notification only when the item differs; the displayed-page handler sets it to
        /// keep the selection on the group for the page in view.
        /// </summary>
        public IWarningSummaryItem SelectedWarning
        {
            get { return seletedWarning; }
            set
            {
                if (seletedWarning != value)
                {
                    seletedWarning = value;
                    NotifyPropertyChanged(PROPERTY_NAME_SELECTED_WARNING);
                }
            }
        }
        #endregion
        
        /// <summary>
        /// Takes the page warning list from the analyzer and gets the XPS package reader through
        /// the delegate; this instance closes that reader in Dispose. The counters start at zero
        /// before any handler is attached.
        /// </summary>
        public WarningSummaryViewModel(PageEditorLib.IPageEditor pageEditor,
            GetXpsPackageReaderDelegate getXpsReaderDelegate,
            DeviceWarningList deviceWarnings,
            PageWarningAnalyzer pageWarningAnalyzer)
        {
            // Created before RefreashListContent runs at the end of the constructor, which fills
            // it from the device and page warnings already present.
            WarningList = new ObservableCollection<IWarningSummaryItem>();
            deviceWarningCount = 0;

            this.deviceWarningList = deviceWarnings;
            this.pageWarningAnalyzer = pageWarningAnalyzer;
            this.pageWarningList = pageWarningAnalyzer.PageWarnings;
            this.pageEditor = pageEditor;
            this.xpsPackageReader = getXpsReaderDelegate();

            this._blankpagewarningcount = 0;
            this._overflowpagewarningcount = 0;
            this._smalltextpagewarningcount = 0;

            // Analyzer start and completion only re-notify the three info strings, so they switch
            // between the analyzing text and the formatted count.
            this.pageWarningAnalyzer.AnalyzeStarting += new EventHandler(pageWarningAnalyzer_AnalyzeStarting);
            this.pageWarningAnalyzer.Completed += new EventHandler<PageWarningAnalyzerCompleteEventArgs>(pageWarningAnalyzer_Completed);

            // Each of these handlers queues its work on the application dispatcher instead of
            // changing WarningList directly.
            this.deviceWarningList.WarningAdded += new EventHandler<DeviceWarningAddedEventArgs>(deviceWarningList_WarningAdded);            
            this.pageWarningList.WarningAdded += new EventHandler<PageWarningAddedEventArgs>(pageWarningList_WarningAdded);

            this.pageWarningList.WarningRemoved += new EventHandler<PageWarningRemovedEventArgs>(pageWarningList_WarningRemoved);
 
            this.xpsPackageReader.XpsPackageChangedEvent += new XpsPackageChangedEventHandler(xpsPackageReader_XpsPackageChanged);

            // Used to move SelectedWarning to the group for the page now displayed.
            this.pageEditor.CurrentDisplayedLogicalPageNumberChanged += new EventHandler(pageEditor_CurrentDisplayedLogicalPageNumberChanged);
            
            // Localized texts are read once: blankPageInfo is returned while analyzing,
            // blankPageInfoFormat takes one count argument, and overflowPageInfo is handed to
            // every PageWarningSummaryItem.
            this.blankPageInfo = LocalizationData.Query(StringResources.SR_WarningSummary_BlankPageInfo());
            this.blankPageInfoFormat = LocalizationData.Query(StringResources.SR_WarningSummary_BlankPageInfoNumFormat());
            this.overflowPageInfo = LocalizationData.Query(StringResources.SR_WarningSummary_OverflowPageInfo());

            // Populates the list from warnings that exist before any event arrives.
            RefreashListContent();
        }
        
        /// <summary>
        /// Rebuilds the whole list from scratch through RefreashListContent.
        /// </summary>
        public void Refresh()
        {
            RefreashListContent();
        }

        /// <summary>
        /// Only the info strings depend on analyzer status, so completion re-raises just those
        /// three notifications; list entries change through the WarningAdded and WarningRemoved
        /// handlers.
        /// </summary>
        void pageWarningAnalyzer_Completed(object sender, PageWarningAnalyzerCompleteEventArgs e)
        {
            NotifyPropertyChanged(PROPERTY_NAME_BLANK_PAGE_INFO);
            NotifyPropertyChanged(PROPERTY_NAME_OVERFLOW_PAGE_INFO);
            NotifyPropertyChanged(PROPERTY_NAME_SMALLTEXT_PAGE_INFO);
        }

        void pageWarningAnalyzer_AnalyzeStarting(object sender, EventArgs e)
        {
            NotifyPropertyChanged(PROPERTY_NAME_BLANK_PAGE_INFO);
            NotifyPropertyChanged(PROPERTY_NAME_OVERFLOW_PAGE_INFO);
            NotifyPropertyChanged(PROPERTY_NAME_SMALLTEXT_PAGE_INFO);
        }

        /// <summary>
        /// The event args are captured in a local and the removal is queued on the application
        /// dispatcher at Normal priority. It therefore runs later on the UI thread, in order with
        /// the other queued list changes.
        /// </summary>
        void pageWarningList_WarningRemoved(object sender, PageWarningRemovedEventArgs e)
        {
            PageWarningRemovedEventArgs eventInfo = e;
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, 
                (ThreadStart)delegate()
                {
                    RemoveWarningFromList(eventInfo.PageNumber, eventInfo.PageWarningType);                    
                });
        }

        /// <summary>
        /// Queues the insert on the dispatcher in the same way as removal, so adds and removes stay
        /// in the order they arrived.
        /// </summary>
        void pageWarningList_WarningAdded(object sender, PageWarningAddedEventArgs e)
        {
            PageWarningAddedEventArgs eventInfo = e;
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, 
                (ThreadStart)delegate()
                {
                    AddWarningToList(eventInfo.PageWarning);                    
                });
        }

        void deviceWarningList_WarningAdded(object sender, DeviceWarningAddedEventArgs e)
        {
            DeviceWarningAddedEventArgs eventInfo = e;
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, 
                (ThreadStart)delegate()
                {
                    AddWarningToList(eventInfo.Warning);                    
                });
        }

        /// <summary>
        /// A package change affects every entry, so the whole list is rebuilt on the dispatcher.
        /// </summary>
        void xpsPackageReader_XpsPackageChanged(object sender, XpsPackageChangedEventArgs e)
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                (ThreadStart)delegate()
                {
                    RefreashListContent();
                });
        }

        /// <summary>
        /// Walks the page groups in list order, which AddWarningToList keeps sorted by ascending
        /// page number. It selects the group that matches the displayed page and stops early at the
        /// first larger page; if nothing matches, SelectedWarning is left as it was. Example:
        /// groups for pages 2, 5 and 9 with displayed page 5 select the second group; displayed
        /// page 4 stops at page 5 with no change.
        /// </summary>
        void pageEditor_CurrentDisplayedLogicalPageNumberChanged(object sender, EventArgs e)
        {
            foreach (IWarningSummaryItem item in this.WarningList)
            {
                if (item.WarningType == EWarningType.Page)
                {
                    SinglePageWarningSummaryItem pageWarningItem = item as SinglePageWarningSummaryItem;

                    if (pageWarningItem != null)
                    {
                        if (pageWarningItem.PageNumber == this.pageEditor.CurrentDisplayedLogicalPageNumber)
                        {
                            this.SelectedWarning = item;
                            break;
                        }
                        else if (pageWarningItem.PageNumber > this.pageEditor.CurrentDisplayedLogicalPageNumber)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposes and clears every current item, clears all warnings in the page editor's
        /// warnings manager, and resets the device insertion index and the counters. It then
        /// re-adds every device warning followed by every page warning, and finally raises
        /// notifications for all the flag properties so bound views re-read them.
        /// </summary>
        private void RefreashListContent()
        {
            IDisposable disposableItem;

            foreach (IWarningSummaryItem item in this.WarningList)
            {
                disposableItem = item as IDisposable;

                if (disposableItem != null)
                {
                    disposableItem.Dispose();
                }
            }

            // Clearing the manager here keeps it in step, because AddWarningToList registers each
            // page again as it receives an entry.
            WarningList.Clear();
            this.pageEditor.WarningsManager.ClearAllWarnings();
            deviceWarningCount = 0;

            // The backing fields are set directly, bypassing the notifying setters; the adds below
            // rebuild the counts, and their increments do notify.
            _blankpagewarningcount = 0;
            _overflowpagewarningcount = 0;
            _smalltextpagewarningcount = 0;

            int i;

            // Device warnings are added first, so deviceWarningCount ends equal to the number of
            // device items at the head of the list.
            for (i = 0; i < deviceWarningList.DeviceWarningsCollection.Count; i++)
            {
                this.AddWarningToList(deviceWarningList.DeviceWarningsCollection[i]);
            }

            // Page warnings come as pairs keyed by page number; their order does not matter,
            // because AddWarningToList finds the sorted position of each one.
            foreach (KeyValuePair<int, List<IPageWarning>> pageNumner in this.pageWarningList.PageWarnings)
            {
                foreach (IPageWarning pageWarning in pageNumner.Value)
                {
                    this.AddWarningToList(pageWarning);
                }
            }

            NotifyPropertyChanged(PROPERTY_NAME_WARNING_EXIST);
            NotifyPropertyChanged(PROPERTY_NAME_BLANKPAGEWARNING_ON);
            NotifyPropertyChanged(PROPERTY_NAME_OVERFLOWPAGEWARNING_ON);
            NotifyPropertyChanged(PROPERTY_NAME_SMALLTEXTPAGEWARNING_ON);
            NotifyPropertyChanged(PROPERTY_NAME_PAGEWARNING_ON);
            NotifyPropertyChanged(PROPERTY_NAME_WARNING_INFO_EXIST);
        }

        /// <summary>
        /// Device items are inserted at index deviceWarningCount, so they stay in arrival order
        /// ahead of all page groups; the same count is passed to the item. Nothing happens after
        /// Dispose or when device warnings are disabled in the settings. Example: with two device
        /// warnings present, a third goes to index 2 and the count becomes 3.
        /// </summary>
        private void AddWarningToList(IDeviceWarning deviceWarning)
        {
            if (false == isClosed && PrintPreviewSettings.Warnings.DeviceWarnings.IsEnabled)
            {
                WarningList.Insert(deviceWarningCount, new DeviceWarningSummaryItem(deviceWarning ,deviceWarningCount));

                deviceWarningCount++;

                NotifyPropertyChanged(PROPERTY_NAME_WARNING_EXIST);
                NotifyPropertyChanged(PROPERTY_NAME_WARNING_INFO_EXIST);
            }
        }

        /// <summary>
        /// Adds a page warning unless the instance is closed, the page's fixed page is marked
        /// deleted in the package, or the warning does not apply under the current page warning
        /// settings. The reader is given PageNumber - 1 when asked for the fixed page URI.
        /// </summary>
        private void AddWarningToList(IPageWarning pageWarning)
        {
            bool isInserted = false;

            if (false == isClosed && false == xpsPackageReader.IsFixedPageDeleted(xpsPackageReader.GetFixedPageUri(pageWarning.PageNumber - 1, true)) && pageWarning.IsWarningExist(PrintPreviewSettings.Warnings.PageWarnings))
            {
                PageWarningSummaryItem item = new PageWarningSummaryItem(pageWarning, overflowPageInfo);
                // Scanning starts after the device items, because page groups fill the rest of the
                // list in ascending page order.
                int currentListIndex = deviceWarningCount;

                for (; currentListIndex < WarningList.Count; currentListIndex++)
                {
                    // The null check skips any item that is not a page group.
                    SinglePageWarningSummaryItem pSPItem = WarningList[currentListIndex] as SinglePageWarningSummaryItem;

                    if (pSPItem != null)
                    {
                        // A group already exists for this page. The new item goes before the first
                        // entry that GetWarningPriority ranks after it, otherwise at the end.
                        // Example: the group holds [Overflow, SmallText] and a Blank warning
                        // arrives; GetWarningPriority(Overflow, Blank) is 1, so it is inserted at
                        // index 0.
                        if (pSPItem.PageNumber == pageWarning.PageNumber)
                        {
                            for (int i = 0; i < pSPItem.PageWarningList.Count; i++)
                            {
                                if (GetWarningPriority(pSPItem.PageWarningList[i].WarningType, item.WarningType) > 0)
                                {
                                    pSPItem.PageWarningList.Insert(i, item);

                                    isInserted = true;
                                    break;
                                }
                            }

                            if (false == isInserted)
                            {
                                pSPItem.PageWarningList.Add(item);
                            }

                            // Set again so that the appended case also counts as placed, which
                            // stops a second group from being created below.
                            isInserted = true;
                            break;
                        }
                        else if (pSPItem.PageNumber > pageWarning.PageNumber)
                        {
                            // Passed the place where this page belongs; currentListIndex now holds
                            // the insertion index for a new group.
                            break;
                        }
                    }
                }

                // No group was found, so a new one is inserted at currentListIndex, which is
                // either the first larger page or the end of the list; this keeps the groups
                // sorted. Example: with groups for pages 3 and 7, a page 5 warning stops at page
                // 7's index and is inserted there.
                if (false == isInserted)
                {
                    SinglePageWarningSummaryItem newItem = new SinglePageWarningSummaryItem(pageWarning.PageNumber, pageEditor);

                    newItem.PageWarningList.Add(item);

                    WarningList.Insert(currentListIndex, newItem);
                }

                // Only these three types change a counter; other types are listed but not counted.
                if (item.WarningType == typeof(BlankPageWarning))
                {
                    this.blankpagewarningcount += 1;
                }
                else if (item.WarningType == typeof(OverflowPageWarning))
                {
                    this.overflowpagewarningcount += 1;
                }
                else if (item.WarningType == typeof(SmallTextPageWarning))
                {
                    this.smalltextpagewarningcount += 1;
                }

                // Registers the page with the editor's warnings manager on every add, even when
                // the page already had a group.
                this.pageEditor.WarningsManager.AddWarning(pageWarning.PageNumber, null);

                NotifyPropertyChanged(PROPERTY_NAME_WARNING_EXIST);
                NotifyPropertyChanged(PROPERTY_NAME_WARNING_INFO_EXIST);
            }
        }

        /// <summary>
        /// Finds the group for the page among the items after the device entries and removes the
        /// first entry of the given type, decrementing its counter. Returns as soon as the page's
        /// group is found, whether or not a matching entry was there; does nothing if the page has
        /// no group.
        /// </summary>
        private void RemoveWarningFromList(int pageNumber, Type type)
        {
            int currentListIndex = deviceWarningCount;

            for (; currentListIndex < WarningList.Count; currentListIndex++)
            {
                SinglePageWarningSummaryItem pSPItem = WarningList[currentListIndex] as SinglePageWarningSummaryItem;

                if (pSPItem != null)
                {
                    if (pSPItem.PageNumber == pageNumber)
                    {
                        for (int i = 0; i < pSPItem.PageWarningList.Count; i++)
                        {
                            if (pSPItem.PageWarningList[i].WarningType == type)
                            {
                                pSPItem.PageWarningList.RemoveAt(i);

                                if (type == typeof(BlankPageWarning))
                                {
                                    this.blankpagewarningcount -= 1;
                                }
                                else if (type == typeof(OverflowPageWarning))
                                {
                                    this.overflowpagewarningcount -= 1;
                                }
                                else if (type == typeof(SmallTextPageWarning))
                                {
                                    this.smalltextpagewarningcount -= 1;
                                }

                                // An emptied group is disposed, removed from the list and
                                // unregistered from the warnings manager, the same way
                                // RefreashListContent and Dispose release items.
                                if (pSPItem.PageWarningList.Count == 0)
                                {
                                    pSPItem.Dispose();

                                    WarningList.RemoveAt(currentListIndex);

                                    this.pageEditor.WarningsManager.RemoveWarning(pageNumber);
                                }

                                NotifyPropertyChanged(PROPERTY_NAME_WARNING_EXIST);
                                NotifyPropertyChanged(PROPERTY_NAME_WARNING_INFO_EXIST);
                                return;
                            }
                        }

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Orders two warning types within a page group; a positive result means type2 should come
        /// before type1. Blank page ranks first, then overflow, then small text; other pairs give 0
        /// or -1, which leaves type2 after type1. Example: (OverflowPageWarning, BlankPageWarning)
        /// returns 1.
        /// </summary>
        private static int GetWarningPriority(Type type1, Type type2)
        {
            if (type1 == typeof(BlankPageWarning))
            {
                if (type2 == typeof(BlankPageWarning))
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (type1 == typeof(OverflowPageWarning))
            {
                if (type2 == typeof(BlankPageWarning))
                {
                    return 1;
                }
                else if (type2 == typeof(OverflowPageWarning))
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (type1 == typeof(SmallTextPageWarning))
            {
                if (type2 == typeof(BlankPageWarning) || type2 == typeof(OverflowPageWarning))
                {
                    return 1;
                }
                else if (type2 == typeof(OverflowPageWarning))
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }

            return -1;
        }

        /// <summary>
        /// The finalizer passes false, so only isClosed is set; items, subscriptions and the reader
        /// are left untouched on the finalizer thread.
        /// </summary>
        ~WarningSummaryViewModel()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The body runs once, guarded by isClosed. Setting that flag also turns later
        /// AddWarningToList calls into no-ops, including ones already queued on the dispatcher.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (false == isClosed)
            {
                if (disposing)
                {
                    IDisposable disposableItem;

                    foreach (IWarningSummaryItem item in this.WarningList)
                    {
                        disposableItem = item as IDisposable;

                        if (disposableItem != null)
                        {
                            disposableItem.Dispose();
                        }
                    }

                    WarningList.Clear();

                    // Detaching with new delegate instances works because delegate removal matches
                    // on target and method.
                    this.pageWarningAnalyzer.AnalyzeStarting -= new EventHandler(pageWarningAnalyzer_AnalyzeStarting);
                    this.pageWarningAnalyzer.Completed -= new EventHandler<PageWarningAnalyzerCompleteEventArgs>(pageWarningAnalyzer_Completed);

                    this.deviceWarningList.WarningAdded -= new EventHandler<DeviceWarningAddedEventArgs>(deviceWarningList_WarningAdded);
                    this.pageWarningList.WarningAdded -= new EventHandler<PageWarningAddedEventArgs>(pageWarningList_WarningAdded);
                    this.pageWarningList.WarningRemoved -= new EventHandler<PageWarningRemovedEventArgs>(pageWarningList_WarningRemoved);
                    this.xpsPackageReader.XpsPackageChangedEvent -= new XpsPackageChangedEventHandler(xpsPackageReader_XpsPackageChanged);
                    this.pageEditor.CurrentDisplayedLogicalPageNumberChanged -= new EventHandler(pageEditor_CurrentDisplayedLogicalPageNumberChanged);

                    // The reader obtained in the constructor is closed only after its event
                    // handler has been detached.
                    this.xpsPackageReader.CloseReader();
                }

                isClosed = true;
            }
        }

        #region data member

        /// <summary>
        /// blankPageInfo is the text returned while analyzing; blankPageInfoFormat is a format
        /// string with one count argument.
        /// </summary>
        string blankPageInfo;
        string blankPageInfoFormat;
        string overflowPageInfo;
        DeviceWarningList deviceWarningList;
        PageWarningAnalyzer pageWarningAnalyzer;
        PageWarningList pageWarningList;
        PageEditorLib.IPageEditor pageEditor;
        IXpsPackageReader xpsPackageReader;
        int _blankpagewarningcount;
        int _overflowpagewarningcount;
        int _smalltextpagewarningcount;
        IWarningSummaryItem seletedWarning;
        /// <summary>
        /// Number of device items at the head of WarningList; it is also the index where page
        /// groups start and where the next device warning is inserted.
        /// </summary>
        int deviceWarningCount;

        #endregion

        #region PropertyChanged event

        /// <summary>
        /// Event whish is rasied when a property is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Raises the "PropertyChanged" event.
        /// </summary>
        /// <param name="propertyName">Name of the property that has been changed.</param>
        private void NotifyPropertyChanged(string propertyName)
        {
            // Handlers run synchronously on the calling thread.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Must do not remove these lines of code

        /// <summary>
        /// Set only by Dispose(bool) and read by both AddWarningToList overloads to stop adding
        /// after disposal.
        /// </summary>
        private bool isClosed = false;

        #endregion
    }
}
