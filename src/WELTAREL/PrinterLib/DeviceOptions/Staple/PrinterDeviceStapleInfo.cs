/*
 * Stores staple geometry for one printer in two nested lookup tables, one keyed by named media
 * size and one by sheet size ranges, and turns a stored entry into concrete staple points. Callers
 * fill the tables through the AddStaplePosition overloads before asking for positions. Lookups
 * walk staple mode, print mode, side, orientation, size, feed edge and edge-length range, in that
 * order. The full GetStaplePosition first checks size, weight and type against one of two
 * limitation objects. It then finds the raw entry and evaluates its point expressions against the
 * sheet's dimensions.
 */
using System;
using System.Collections.Generic;
using WELTAREL.PrinterLib.Utilities;
using WELTAREL.PreviewDocument.Settings;
using PrintTicketLib.Device.PrintSettingsData;

namespace WELTAREL.PrinterLib.DeviceOptions.Staple
{
    /// <summary>
    /// Object for containing staple information for a specific printer
    /// </summary>
    public class PrinterDeviceStapleInfo : IPrinterDeviceStapleInfo
    {
        /// <summary>
        /// Width of one staple wire
        /// </summary>
        public int OneStapleWireLength { get; set; }

        /// <summary>
        /// Width of two staple wire
        /// </summary>
        public int TwoStapleWireLength { get; set; }

        /// <summary>
        /// Center staple mode wire width
        /// </summary>
        public int CenterStapleWireLength { get; set; }

        // key: staple mode -> print mode -> staple pos -> orientation -> media size -> binding edge -> edge length range -> staple position
        private Dictionary<EStapleMode,
            Dictionary<EPrintMode,
                Dictionary<EStaplePositionSide,
                    Dictionary<OrientationEnum,
                        Dictionary<string,
                            Dictionary<EStapleBindingEdge,
                                Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>>> rawStapleTypeCache;
        
        // key: staple mode -> print mode -> staple pos -> orientation -> media size range -> binding edge -> edge length range -> staple position
        private Dictionary<EStapleMode,
            Dictionary<EPrintMode,
                Dictionary<EStaplePositionSide,
                    Dictionary<OrientationEnum,
                        Dictionary<SheetSizeRange,
                            Dictionary<EStapleBindingEdge,
                                Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>>> rawSheetRangeStapleTypeCache;

        /// <summary>
        /// Limitation object consulted by IsValid and GetSheetCountLimit for every staple mode
        /// except CenterStapleMode.
        /// </summary>
        private IStapleDeviceLimitation stapleLimitation;
        /// <summary>
        /// Limitation object used only when the staple mode is CenterStapleMode; those calls always
        /// receive false for the zFold flag.
        /// </summary>
        private IStapleDeviceLimitation centerStapleLimitation;
        /// <summary>
        /// Set once by the constructor and exposed read-only through DeviceName.
        /// </summary>
        private string deviceName;

        /// <summary>
        /// Create printer device
        /// </summary>
        /// <param name="deviceName">Name of device</param>
        /// <param name="limitation">General staple limitation</param>
        /// <param name="centerStapleLimitation">Center staple limitation</param>
        public PrinterDeviceStapleInfo(string deviceName, 
            IStapleDeviceLimitation limitation, 
            IStapleDeviceLimitation centerStapleLimitation)
        {
            // The limitation objects are stored as given, with no null check. The validators call
            // them directly, so each one must be non-null for the staple modes that will be
            // queried.
            this.deviceName = deviceName;
            this.stapleLimitation = limitation;
            this.centerStapleLimitation = centerStapleLimitation;
            // Both caches start empty. Any lookup against an empty cache raises
            // KeyNotFoundException inside GetRawStaplePosition, which is caught and reported
            // through its error value.
            this.rawStapleTypeCache = new Dictionary<EStapleMode, Dictionary<EPrintMode, Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>>>();
            // The range cache is only consulted when a sheet is a custom size or the caller asks
            // for the default. The named-size cache serves every other request.
            this.rawSheetRangeStapleTypeCache = new Dictionary<EStapleMode, Dictionary<EPrintMode, Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>>>();
        }

        /// <summary>
        /// Add staple position to cache with staple edge limit
        /// </summary>
        /// <param name="stapleMode">staple mode</param>
        /// <param name="stapleSide">staple pos</param>
        /// <param name="bindingEdge">binding edge</param>
        /// <param name="mediaSizeNamespace">media size namespace</param>
        /// <param name="mediaSize">media size</param>
        /// <param name="minMaxStapleEdgeLength">staple edge length limit</param>
        /// <param name="staplePosition">staple position</param>
        public void AddStaplePosition(EStapleMode stapleMode, EStaplePositionSide stapleSide, EStapleBindingEdge bindingEdge, string mediaSizeNamespace, string mediaSize, StapleEdgeLengthRange minMaxStapleEdgeLength, RawStaplePosition staplePosition)
        {
            // Walks the named-size cache one level at a time and creates each missing inner
            // dictionary. By the time of the final assignment every level exists, so the indexer
            // chain in GetRawStaplePosition can reach the new entry.
            bool isFound = false;
            Dictionary<EPrintMode, Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>> printModeDictionary;
            // Staple mode is the outermost key. The first call for a mode creates its whole branch
            // of the tree.
            if (!(isFound = rawStapleTypeCache.TryGetValue(stapleMode, out printModeDictionary)))
            {
                printModeDictionary = new Dictionary<EPrintMode, Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>>();
                rawStapleTypeCache[stapleMode] = printModeDictionary;
            }

            Dictionary< EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>> stapleSideDictionary;
            // The print-mode level is always filled under EPrintMode.Normal. GetRawStaplePosition
            // indexes this level with the caller's printMode, so entries added here are only
            // reached when that value is Normal.
            if (!(isFound = printModeDictionary.TryGetValue(EPrintMode.Normal, out stapleSideDictionary)))
            {
                stapleSideDictionary = new Dictionary< EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>();
                printModeDictionary[EPrintMode.Normal] = stapleSideDictionary;
            }
            Dictionary<OrientationEnum, Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>> orientationDictionary;
            // The side level uses the stapleSide argument as given.
            if (!(isFound = stapleSideDictionary.TryGetValue(stapleSide, out orientationDictionary)))
            {
                orientationDictionary = new Dictionary<OrientationEnum, Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>();
                stapleSideDictionary[stapleSide] = orientationDictionary;
            }

            Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>> mediaSizeDictionary;
            // The orientation level is always filled under OrientationEnum.Landscape. A lookup
            // only reaches these entries when sheetOrientation is Landscape; any other value
            // raises KeyNotFoundException and yields the UnsupportedPaperSize error.
            if (!(isFound = orientationDictionary.TryGetValue(OrientationEnum.Landscape, out mediaSizeDictionary)))
            {
                mediaSizeDictionary = new Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>();
                orientationDictionary[OrientationEnum.Landscape] = mediaSizeDictionary;
            }

            Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>> edgeDictionary;
            // The size key is the mediaSize string alone. GetRawStaplePosition later indexes this
            // level with mediaSize.PageMediaSize, so the two strings must match exactly under the
            // dictionary's default string comparison.
            if (!(isFound = mediaSizeDictionary.TryGetValue(mediaSize, out edgeDictionary)))
            {
                edgeDictionary = new Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>();
                mediaSizeDictionary[mediaSize] = edgeDictionary;
            }

            Dictionary<StapleEdgeLengthRange, RawStaplePosition> edgeLengthDictionary;
            // Binding edge is the last fixed key. Below it sit one or more edge-length ranges,
            // each mapping to its own raw position.
            if (!(isFound = edgeDictionary.TryGetValue(bindingEdge, out edgeLengthDictionary)))
            {
                edgeLengthDictionary = new Dictionary<StapleEdgeLengthRange, RawStaplePosition>();
                edgeDictionary[bindingEdge] = edgeLengthDictionary;
            }

            // Indexer assignment replaces any entry whose range key compares equal. Repeating a
            // call with the same keys keeps only the last staplePosition.
            edgeLengthDictionary[minMaxStapleEdgeLength] = staplePosition;
        }

        /// <summary>
        /// Add staple position to cache
        /// </summary>
        /// <param name="stapleMode">staple mode</param>
        /// <param name="stapleSide">staple pos</param>
        /// <param name="bindingEdge">binding edge</param>
        /// <param name="mediaSizeNamespace">media size namespace</param>
        /// <param name="mediaSize">media size</param>
        /// <param name="staplePosition">staple position</param>
        public void AddStaplePosition(EStapleMode stapleMode, EStaplePositionSide stapleSide, EStapleBindingEdge bindingEdge, string mediaSizeNamespace, string mediaSize, RawStaplePosition staplePosition)
        {
            // Same walk as the overload above, but with no edge-length limit from the caller.
            bool isFound = false;
            // The synthetic range spans 0 to ulong.MaxValue. Any sheet edge that passes the uint
            // comparisons in GetRawStaplePosition therefore falls inside it. For example, a height
            // of 297 satisfies 297 >= 0 and 297 <= ulong.MaxValue.
            StapleEdgeLengthRange minMaxStapleEdgeLength = new StapleEdgeLengthRange(0, false, ulong.MaxValue, false);
            Dictionary<EPrintMode, Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>> printModeDictionary;
            // Uses the same named-size cache as the ranged overload. Both overloads can add
            // different ranges under one size and binding edge.
            if (!(isFound = rawStapleTypeCache.TryGetValue(stapleMode, out printModeDictionary)))
            {
                printModeDictionary = new Dictionary<EPrintMode, Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>>();
                rawStapleTypeCache[stapleMode] = printModeDictionary;
            }

            Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>> stapleSideDictionary;
            // As in the other overloads, the print-mode key is fixed at EPrintMode.Normal.
            if (!(isFound = printModeDictionary.TryGetValue(EPrintMode.Normal, out stapleSideDictionary)))
            {
                stapleSideDictionary = new Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>();
                printModeDictionary[EPrintMode.Normal] = stapleSideDictionary;
            }
            Dictionary<OrientationEnum, Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>> orientationDictionary;
            if (!(isFound = stapleSideDictionary.TryGetValue(stapleSide, out orientationDictionary)))
            {
                orientationDictionary = new Dictionary<OrientationEnum, Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>();
                stapleSideDictionary[stapleSide] = orientationDictionary;
            }

            Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>> mediaSizeDictionary;
            // As in the other overloads, the orientation key is fixed at
            // OrientationEnum.Landscape.
            if (!(isFound = orientationDictionary.TryGetValue(OrientationEnum.Landscape, out mediaSizeDictionary)))
            {
                mediaSizeDictionary = new Dictionary<string, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>();
                orientationDictionary[OrientationEnum.Landscape] = mediaSizeDictionary;
            }

            Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>> edgeDictionary;
            if (!(isFound = mediaSizeDictionary.TryGetValue(mediaSize, out edgeDictionary)))
            {
                edgeDictionary = new Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>();
                mediaSizeDictionary[mediaSize] = edgeDictionary;
            }

            Dictionary<StapleEdgeLengthRange, RawStaplePosition> edgeLengthRangeDictionary;
            if (!(isFound = edgeDictionary.TryGetValue(bindingEdge, out edgeLengthRangeDictionary)))
            {
                edgeLengthRangeDictionary = new Dictionary<StapleEdgeLengthRange, RawStaplePosition>();
                edgeDictionary[bindingEdge] = edgeLengthRangeDictionary;
            }

            // A second call with the same keys overwrites the earlier position, because every call
            // of this overload builds an equal full-span range.
            edgeLengthRangeDictionary[minMaxStapleEdgeLength] = staplePosition;
        }

        /// <summary>
        /// Add staple position to cache
        /// </summary>
        /// <param name="stapleMode">staple mode</param>
        /// <param name="stapleSide">staple pos</param>
        /// <param name="bindingEdge">binding edge</param>
        /// <param name="sizeRange">sheet size range</param>
        /// <param name="minMaxStapleEdgeLength">staple edge length limit</param>
        /// <param name="staplePosition">staple position</param>
        public void AddStaplePosition(EStapleMode stapleMode, EStaplePositionSide stapleSide, EStapleBindingEdge bindingEdge, SheetSizeRange sizeRange, StapleEdgeLengthRange minMaxStapleEdgeLength, RawStaplePosition staplePosition)
        {
            // Fills the range cache instead of the named-size cache. The levels are the same
            // except that the size level is keyed by a SheetSizeRange object.
            bool isFound = false;
            Dictionary<EPrintMode, Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>> printModeDictionary;
            // Staple mode is again the outermost key, here in the range cache.
            if (!(isFound = rawSheetRangeStapleTypeCache.TryGetValue(stapleMode, out printModeDictionary)))
            {
                printModeDictionary = new Dictionary<EPrintMode, Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>>();
                rawSheetRangeStapleTypeCache[stapleMode] = printModeDictionary;
            }

            Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>> stapleSideDictionary;
            // As in the named-size overloads, the print-mode key is fixed at EPrintMode.Normal.
            if (!(isFound = printModeDictionary.TryGetValue(EPrintMode.Normal, out stapleSideDictionary)))
            {
                stapleSideDictionary = new Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>();
                printModeDictionary[EPrintMode.Normal] = stapleSideDictionary;
            }
            Dictionary<OrientationEnum, Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>> orientationDictionary;
            if (!(isFound = stapleSideDictionary.TryGetValue(stapleSide, out orientationDictionary)))
            {
                orientationDictionary = new Dictionary<OrientationEnum, Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>();
                stapleSideDictionary[stapleSide] = orientationDictionary;
            }

            Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>> mediaSizeDictionary;
            // As in the named-size overloads, the orientation key is fixed at
            // OrientationEnum.Landscape.
            if (!(isFound = orientationDictionary.TryGetValue(OrientationEnum.Landscape, out mediaSizeDictionary)))
            {
                mediaSizeDictionary = new Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>();
                orientationDictionary[OrientationEnum.Landscape] = mediaSizeDictionary;
            }

            Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>> edgeDictionary;
            // GetRawStaplePosition never looks a SheetSizeRange up directly. It enumerates these
            // keys and tests the sheet's width, or width and height, against each one. After a
            // match it reuses that same key object for indexing.
            if (!(isFound = mediaSizeDictionary.TryGetValue(sizeRange, out edgeDictionary)))
            {
                edgeDictionary = new Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>();
                mediaSizeDictionary[sizeRange] = edgeDictionary;
            }

            Dictionary<StapleEdgeLengthRange, RawStaplePosition> edgeLengthDictionary;
            if (!(isFound = edgeDictionary.TryGetValue(bindingEdge, out edgeLengthDictionary)))
            {
                edgeLengthDictionary = new Dictionary<StapleEdgeLengthRange, RawStaplePosition>();
                edgeDictionary[bindingEdge] = edgeLengthDictionary;
            }

            // Indexer assignment again replaces an equal range key, so the last call for that key
            // wins.
            edgeLengthDictionary[minMaxStapleEdgeLength] = staplePosition;
        }

        /// <summary>
        /// Add staple position to cache
        /// </summary>
        /// <param name="stapleMode">staple mode</param>
        /// <param name="stapleSide">staple pos</param>
        /// <param name="bindingEdge">binding edge</param>
        /// <param name="sizeRange">sheet size range</param>
        /// <param name="staplePosition">staple position</param>
        public void AddStaplePosition(EStapleMode stapleMode, EStaplePositionSide stapleSide, EStapleBindingEdge bindingEdge, SheetSizeRange sizeRange, RawStaplePosition staplePosition)
        {
            // Adds a size-range entry with no caller-supplied edge-length limit.
            bool isFound = false;
            // Same full 0 to ulong.MaxValue range as the named-size overload. Any edge length that
            // passes the comparisons in GetRawStaplePosition matches it.
            StapleEdgeLengthRange minMaxStapleEdgeLength = new StapleEdgeLengthRange(0, false, ulong.MaxValue, false); 
            Dictionary<EPrintMode, Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>> printModeDictionary;
            if (!(isFound = rawSheetRangeStapleTypeCache.TryGetValue(stapleMode, out printModeDictionary)))
            {
                printModeDictionary = new Dictionary<EPrintMode, Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>>();
                rawSheetRangeStapleTypeCache[stapleMode] = printModeDictionary;
            }

            Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>> stapleSideDictionary;
            if (!(isFound = printModeDictionary.TryGetValue(EPrintMode.Normal, out stapleSideDictionary)))
            {
                stapleSideDictionary = new Dictionary<EStaplePositionSide, Dictionary<OrientationEnum, Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>>();
                printModeDictionary[EPrintMode.Normal] = stapleSideDictionary;
            }
            Dictionary<OrientationEnum, Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>> orientationDictionary;
            if (!(isFound = stapleSideDictionary.TryGetValue(stapleSide, out orientationDictionary)))
            {
                orientationDictionary = new Dictionary<OrientationEnum, Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>>();
                stapleSideDictionary[stapleSide] = orientationDictionary;
            }

            Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>> mediaSizeDictionary;
            if (!(isFound = orientationDictionary.TryGetValue(OrientationEnum.Landscape, out mediaSizeDictionary)))
            {
                mediaSizeDictionary = new Dictionary<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>>();
                orientationDictionary[OrientationEnum.Landscape] = mediaSizeDictionary;
            }

            Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>> edgeDictionary;
            // A sizeRange key seen for the first time gets a fresh binding-edge dictionary.
            if (!(isFound = mediaSizeDictionary.TryGetValue(sizeRange, out edgeDictionary)))
            {
                edgeDictionary = new Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>();
                mediaSizeDictionary[sizeRange] = edgeDictionary;
            }

            Dictionary<StapleEdgeLengthRange, RawStaplePosition> edgeLengthRangeDictionary;
            if (!(isFound = edgeDictionary.TryGetValue(bindingEdge, out edgeLengthRangeDictionary)))
            {
                edgeLengthRangeDictionary = new Dictionary<StapleEdgeLengthRange, RawStaplePosition>();
                edgeDictionary[bindingEdge] = edgeLengthRangeDictionary;
            }

            // This stored position is found for any edge length once its size range and feed edge
            // match.
            edgeLengthRangeDictionary[minMaxStapleEdgeLength] = staplePosition;
        }

        /// <summary>
        /// Retrieves staple length by staple mode
        /// </summary>
        /// <param name="stapleMode">staple mode</param>
        /// <returns>staple length</returns>
        public int GetStapleLength(EStapleMode stapleMode)
        {
            // Stays 0 for any staple mode not listed in the switch. That 0 is what the
            // staple-length variable of the expression helpers receives in that case.
            int staplePosition = 0;

            // Each listed mode maps to one of the three wire-length properties, whose values are
            // whatever the caller assigned (default 0).
            switch (stapleMode)
            {
                case EStapleMode.OneStapleMode:
                    staplePosition = OneStapleWireLength;
                    break;
                case EStapleMode.TwoStapleMode:
                    staplePosition = TwoStapleWireLength;
                    break;
                case EStapleMode.CenterStapleMode:
                    staplePosition = CenterStapleWireLength;
                    break;
            }

            return staplePosition;
        }

        /// <summary>
        /// Device name
        /// </summary>
        public string DeviceName
        {
            get
            {
                // Returns the name passed to the constructor.
                return this.deviceName;
            }
        }

        /// <summary>
        /// Retreives raw staple position
        /// </summary>
        /// <param name="stapleMode">staple mode</param>
        /// <param name="printMode">print mode</param>
        /// <param name="stapleSide">staple pos</param>
        /// <param name="sheetOrientation">sheet orientation</param>
        /// <param name="bindingEdge">binding edge</param>
        /// <param name="feedEdge">edge facing printer</param>
        /// <param name="mediaSize">media size</param>
        /// <param name="useDefault">set to true to use the default value (A least size if not found)</param>
        /// <param name="error">error</param>
        /// <returns></returns>
        public RawStaplePosition GetRawStaplePosition(EStapleMode stapleMode, EPrintMode printMode, EStaplePositionSide stapleSide, OrientationEnum sheetOrientation, EStapleBindingEdge bindingEdge, EStapleBindingEdge feedEdge, PageMediaSizeData mediaSize, bool useDefault, out EStaplePaperErrorType error)
        {
            // Both branches below overwrite this. NoError only survives when a matching entry is
            // actually found.
            error = EStaplePaperErrorType.StapleNoError;

            // Returned as-is whenever no entry matches or a key is missing, so callers must check
            // error rather than test the result.
            RawStaplePosition orientationData = new RawStaplePosition();
            // Set only when an edge-length range matches. The final lookup in either branch is
            // guarded on it being non-null.
            StapleEdgeLengthRange minMaxRange = null;
            // Holds the size range currently being tested. It is only used for the final lookup
            // when minMaxRange is set, and at that point it is the range that matched, because
            // every loop breaks on a match.
            SheetSizeRange sizeRange = null;
            bool isFound = false;

            try
            {
                // Custom sizes and default requests take the range cache. Everything else is
                // matched by exact named size.
                if (mediaSize.IsCustomSize || useDefault)
                {
                    // The error advances as the search gets further. It stays UnsupportedPaperSize
                    // if no size range contains the sheet, or if the indexer chain below throws
                    // because a key is missing.
                    error = EStaplePaperErrorType.UnsupportedPaperSize;
                    // Enumerates every stored size range for this mode, print mode, side and
                    // orientation. The first range containing the sheet and having a matching feed
                    // edge and edge length is used.
                    foreach (KeyValuePair<SheetSizeRange, Dictionary<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>>> selectedSize
                        in rawSheetRangeStapleTypeCache[stapleMode][printMode][stapleSide][sheetOrientation])
                    {
                        sizeRange = selectedSize.Key;

                        bool isWithinRange = false;
                        // With one staple only the width is checked against the range. Other modes
                        // check width and height together.
                        if (stapleMode == EStapleMode.OneStapleMode)
                        {
                            isWithinRange = sizeRange.IsWithinWidthRange(mediaSize.PageMediaSizeWidth);
                        }
                        else
                        {
                            isWithinRange = sizeRange.IsWithinRange(mediaSize.PageMediaSizeWidth, mediaSize.PageMediaSizeHeight);
                        }


                        if (isWithinRange)
                        {
                            // Some size matched, so a later failure is reported as a feed-edge
                            // problem. This stays true even if further size ranges are tried and
                            // none completes a match.
                            error = EStaplePaperErrorType.UnsupportedFeedEdge;
                            foreach (KeyValuePair<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>> bindingEdgeInfo
                                in rawSheetRangeStapleTypeCache[stapleMode][printMode][stapleSide][sheetOrientation][sizeRange])
                            {
                                // if centerstaple, use width as binding edge
                                if (stapleMode == EStapleMode.CenterStapleMode)
                                {
                                    // This overwrites the caller's feedEdge for the rest of the
                                    // call, including the final dictionary lookup below.
                                    feedEdge = EStapleBindingEdge.ShortEdge;
                                }

                                // Only the stored binding edge equal to the requested feed edge is
                                // searched. Other edges stored under the same size range are
                                // skipped.
                                if (bindingEdgeInfo.Key == feedEdge)
                                {
                                    foreach (KeyValuePair<StapleEdgeLengthRange, RawStaplePosition> edgeLengthInfo
                                        in rawSheetRangeStapleTypeCache[stapleMode][printMode][stapleSide][sheetOrientation][sizeRange][feedEdge])
                                    {
                                        // get staple position
                                        switch (feedEdge)
                                        {
                                            // For the long edge the sheet height is tested,
                                            // inclusive at both ends, after a cast to uint. For
                                            // example, a height of 297 matches a range of 200 to
                                            // 300 but not one of 300 to 420.
                                            case EStapleBindingEdge.LongEdge:
                                                if ((uint)mediaSize.PageMediaSizeHeight >= edgeLengthInfo.Key.MinStapleEdgeLength && (uint)mediaSize.PageMediaSizeHeight <= edgeLengthInfo.Key.MaxStapleEdgeLength)
                                                {
                                                    isFound = true;
                                                    minMaxRange = edgeLengthInfo.Key;
                                                }
                                                break;
                                            case EStapleBindingEdge.ShortEdge:
                                                // For the short edge the sheet width is tested in
                                                // the same inclusive way.
                                                if ((uint)mediaSize.PageMediaSizeWidth >= edgeLengthInfo.Key.MinStapleEdgeLength && (uint)mediaSize.PageMediaSizeWidth <= edgeLengthInfo.Key.MaxStapleEdgeLength)
                                                {
                                                    isFound = true;
                                                    minMaxRange = edgeLengthInfo.Key;
                                                }
                                                break;
                                        }

                                        // Stops at the first matching edge-length range, so
                                        // overlapping ranges resolve to whichever the dictionary
                                        // enumerates first.
                                        if (isFound)
                                        {
                                            break;
                                        }
                                    }
                                }

                                // Propagates the match out of the binding-edge loop without trying
                                // further edges.
                                if (isFound)
                                {
                                    break;
                                }
                            }
                        }

                        // Propagates the match out of the size-range loop. This keeps sizeRange
                        // pointing at the range that matched.
                        if (isFound)
                        {
                            break;
                        }
                    }

                    // Reuses the exact key objects found during the search, so this lookup
                    // succeeds whenever minMaxRange is set. For center stapling, feedEdge already
                    // holds ShortEdge here.
                    if (minMaxRange != null &&
                        sizeRange != null &&
                        rawSheetRangeStapleTypeCache[stapleMode][printMode][stapleSide][sheetOrientation][sizeRange][feedEdge].TryGetValue(minMaxRange, out orientationData))
                    {
                        // Only this success path clears the error that was set during the search.
                        error = EStaplePaperErrorType.StapleNoError;
                    }
                }
                else
                {
                    // Named-size branch. It starts from UnsupportedPaperSize and keeps that value
                    // if the indexer chain throws because the media size string, or any outer key,
                    // is not in the cache.
                    error = EStaplePaperErrorType.UnsupportedPaperSize;
                    // The indexer chain raises KeyNotFoundException at the first missing level.
                    // The catch below ends the search with the error as last set.
                    foreach (KeyValuePair<EStapleBindingEdge, Dictionary<StapleEdgeLengthRange, RawStaplePosition>> stapleDefinitions
                        in rawStapleTypeCache[stapleMode][printMode][stapleSide][sheetOrientation][mediaSize.PageMediaSize])
                    {
                        // The size was found, so from here a failure is reported as
                        // UnsupportedFeedEdge, even if no binding edge matches.
                        error = EStaplePaperErrorType.UnsupportedFeedEdge;
                        // if centerstaple, use width as binding edge
                        if (stapleMode == EStapleMode.CenterStapleMode)
                        {
                            feedEdge = EStapleBindingEdge.ShortEdge;
                        }

                        // Searches only the binding edge equal to the requested feed edge, as in
                        // the range branch.
                        if (stapleDefinitions.Key == feedEdge)
                        {
                            foreach (KeyValuePair<StapleEdgeLengthRange, RawStaplePosition> edgeLengthInfo
                                in rawStapleTypeCache[stapleMode][printMode][stapleSide][sheetOrientation][mediaSize.PageMediaSize][feedEdge])
                            {
                                // get staple position
                                switch (feedEdge)
                                {
                                    // Same inclusive uint comparison as the range branch: height
                                    // for the long edge, width for the short edge.
                                    case EStapleBindingEdge.LongEdge:
                                        if ((uint)mediaSize.PageMediaSizeHeight >= edgeLengthInfo.Key.MinStapleEdgeLength && (uint)mediaSize.PageMediaSizeHeight <= edgeLengthInfo.Key.MaxStapleEdgeLength)
                                        {
                                            isFound = true;
                                            minMaxRange = edgeLengthInfo.Key;
                                        }
                                        break;
                                    case EStapleBindingEdge.ShortEdge:
                                        if ((uint)mediaSize.PageMediaSizeWidth >= edgeLengthInfo.Key.MinStapleEdgeLength && (uint)mediaSize.PageMediaSizeWidth <= edgeLengthInfo.Key.MaxStapleEdgeLength)
                                        {
                                            isFound = true;
                                            minMaxRange = edgeLengthInfo.Key;
                                        }
                                        break;
                                }

                                // Stops on the first matching edge-length range.
                                if (isFound)
                                {
                                    break;
                                }
                            }
                        }

                        // Leaves the binding-edge loop once a range has matched.
                        if (isFound)
                        {
                            break;
                        }
                    }

                    // if centerstaple, use width as binding edge
                    if (stapleMode == EStapleMode.CenterStapleMode && minMaxRange != null)
                    {
                        // Keeps the final lookup on ShortEdge for center stapling, matching the
                        // edge used when the range was found inside the loop.
                        feedEdge = EStapleBindingEdge.ShortEdge;
                    }

                    // The range key came from this same dictionary, so the lookup succeeds
                    // whenever a match was recorded above.
                    if (minMaxRange != null && rawStapleTypeCache[stapleMode][printMode][stapleSide][sheetOrientation][mediaSize.PageMediaSize][feedEdge].TryGetValue(minMaxRange, out orientationData))
                    {
                        error = EStaplePaperErrorType.StapleNoError;
                    }
                }
            }
            catch (KeyNotFoundException)
            {
            }

            // On a missing key this returns the placeholder from the start of the method, with
            // error describing how far the search got.
            return orientationData;
        }

        /// <summary>
        /// Retrieves StaplePosition given media size, orientation, and staple edge length
        /// </summary>
        /// <param name="stapleMode">staple mode</param>
        /// <param name="bindingEdge">binding edge</param>
        /// <param name="mediaSize">media size</param>
        /// <param name="rawStaplePos">raw staple position</param>
        /// <returns>StaplePosition object</returns>
        public StaplePosition GetStaplePosition(EStapleMode stapleMode, EStapleBindingEdge bindingEdge, PageMediaSizeData mediaSize, RawStaplePosition rawStaplePos)
        {
            // Stays null only until the StaplePosition is built below. This overload always
            // returns a new object and does no validation of its own.
            StaplePosition stapleData = null;
            // One evaluator serves both the helper's delegates and the final point evaluation. The
            // delegates capture it and run only when an expression is evaluated.
            ExpressionEvaluatorLite evaluator = new ExpressionEvaluatorLite();

            StapleExpressionHelper expressionHelper = null;

            // Center stapling gets the center-specific helper. Both helpers receive the same nine
            // delegates, in the same order.
            if (stapleMode == EStapleMode.CenterStapleMode)
            {
                // The first delegate picks the sheet width when bindingEdge is LongEdge and the
                // height otherwise. For a 210 by 297 sheet bound on the long edge it yields 210;
                // on the short edge it yields 297. The remaining delegates supply height, width,
                // width, height, the staple wire length for this mode, and the evaluated first,
                // second and third raw point expressions.
                expressionHelper = new CenterStapleExpressionHelper(
                    (param) => { return (bindingEdge == EStapleBindingEdge.LongEdge) ? mediaSize.PageMediaSizeWidth : mediaSize.PageMediaSizeHeight; },
                    (param) => { return mediaSize.PageMediaSizeHeight; },
                    (param) => { return mediaSize.PageMediaSizeWidth; },
                    (param) => { return mediaSize.PageMediaSizeWidth; },
                    (param) => { return mediaSize.PageMediaSizeHeight; },
                    (param) => { return GetStapleLength(stapleMode); },
                    (param) => { return evaluator.Execute(rawStaplePos.FirstPoint.RawValue); },
                    (param) => { return evaluator.Execute(rawStaplePos.SecondPoint.RawValue); },
                    (param) => { return evaluator.Execute(rawStaplePos.ThirdPoint.RawValue); }
                    );
            }
            else
            {
                // The delegates are identical to the center case. Only the helper type differs.
                expressionHelper = new StapleExpressionHelper(
                    (param) => { return (bindingEdge == EStapleBindingEdge.LongEdge) ? mediaSize.PageMediaSizeWidth : mediaSize.PageMediaSizeHeight; },
                    (param) => { return mediaSize.PageMediaSizeHeight; },
                    (param) => { return mediaSize.PageMediaSizeWidth; },
                    (param) => { return mediaSize.PageMediaSizeWidth; },
                    (param) => { return mediaSize.PageMediaSizeHeight; },
                    (param) => { return GetStapleLength(stapleMode); },
                    (param) => { return evaluator.Execute(rawStaplePos.FirstPoint.RawValue); },
                    (param) => { return evaluator.Execute(rawStaplePos.SecondPoint.RawValue); },
                    (param) => { return evaluator.Execute(rawStaplePos.ThirdPoint.RawValue); }
                    );
            }

            // Must be set before the Execute calls below. The point expressions resolve their
            // variables through the helper, and the helper's delegates in turn read the sheet
            // dimensions and evaluate other point expressions with this same evaluator.
            evaluator.VariableLookup = expressionHelper.VariableLookup;

            // Each raw point expression is evaluated once more here and paired with its stored
            // error margin. Orientation type and angle are copied from the raw entry as-is.
            stapleData = new StaplePosition(
                rawStaplePos.OrientationType,
                rawStaplePos.OrientationAngle,
                new StaplePoint(evaluator.Execute(rawStaplePos.FirstPoint.RawValue), rawStaplePos.FirstPoint.ErrorMargin),
                new StaplePoint(evaluator.Execute(rawStaplePos.SecondPoint.RawValue), rawStaplePos.SecondPoint.ErrorMargin),
                new StaplePoint(evaluator.Execute(rawStaplePos.ThirdPoint.RawValue), rawStaplePos.ThirdPoint.ErrorMargin)
            );

            return stapleData;
        }

        /// <summary>
        /// Retrieves StaplePosition
        /// </summary>
        /// <param name="stapleMode">staple mode</param>
        /// <param name="printMode">print mode</param>
        /// <param name="stapleSide">staple pos</param>
        /// <param name="sheetOrientation">sheet orientation</param>
        /// <param name="bindingEdge">binding edge</param> 
        /// <param name="feedEdge">edge facing printer</param>
        /// <param name="mediaSize">media size</param>
        /// <param name="mediaWeight">media weight</param>
        /// <param name="mediaType">media type</param>
        /// <param name="stapleEdgeLength">staple edge length</param>
        /// <param name="useDefault">set to true to use the default value (A least size if not found)</param>
        /// <param name="zFoldON">zfold</param>
        /// <param name="error">error</param>
        /// <returns>StapleData object</returns>
        public StaplePosition GetStaplePosition(EStapleMode stapleMode, EPrintMode printMode, EStaplePositionSide stapleSide, OrientationEnum sheetOrientation, EStapleBindingEdge bindingEdge, EStapleBindingEdge feedEdge, PageMediaSizeData mediaSize, JobMediaWeightData mediaWeight, PageMediaTypeData mediaType, int stapleEdgeLength, bool useDefault, bool zFoldON, out EStaplePaperErrorType error)
        {
            // Cleared here and overwritten by each failure path below.
            error = EStaplePaperErrorType.StapleNoError;
            // Size is checked first, then weight, then type. Evaluation stops at the first
            // rejection, and each check uses the center limitation only for CenterStapleMode.
            if (!IsValid(stapleMode, mediaSize, printMode) || !IsValid(stapleMode, mediaWeight, printMode) || !IsValid(stapleMode, mediaType, stapleEdgeLength, zFoldON, printMode))
            {
                // Any limitation failure, whether size, weight or type, is reported as
                // UnsupportedPaperSize, and no lookup is attempted.
                error = EStaplePaperErrorType.UnsupportedPaperSize;
                return null;
            }
            // GetRawStaplePosition overwrites error. Its entries are matched by feedEdge, while
            // bindingEdge only later decides which sheet dimension the first expression variable
            // receives.
            RawStaplePosition orientationData = GetRawStaplePosition(stapleMode, printMode, stapleSide, sheetOrientation, bindingEdge, feedEdge, mediaSize, useDefault, out error);
            // Any lookup error yields null, even though GetRawStaplePosition still returned a
            // placeholder object.
            if (error != EStaplePaperErrorType.StapleNoError)
            {
                return null;
            }
            // Converts the found raw entry into concrete coordinates for this sheet size.
            return GetStaplePosition(stapleMode, bindingEdge, mediaSize, orientationData);
        }

        /// <summary>
        /// Media weight validator
        /// </summary>
        /// <param name="stapleMode"></param>
        /// <param name="mediaWeight">media weight</param>
        /// <param name="printMode">print mode</param>
        /// <returns></returns>
        public bool IsValid(EStapleMode stapleMode, JobMediaWeightData mediaWeight, EPrintMode printMode)
        {
            // Weight limits come from the general limitation for every mode except center
            // stapling.
            return (stapleMode != EStapleMode.CenterStapleMode) ? this.stapleLimitation.IsValid(mediaWeight, printMode) : this.centerStapleLimitation.IsValid(mediaWeight, printMode);
        }

        /// <summary>
        /// Media size validator 
        /// </summary>
        /// <param name="stapleMode"></param>
        /// <param name="mediaSize">media size</param>
        /// <param name="printMode">print mode</param>
        /// <returns></returns>
        public bool IsValid(EStapleMode stapleMode, PageMediaSizeData mediaSize, EPrintMode printMode)
        {
            // Size limits follow the same split between the general and center limitations.
            return (stapleMode != EStapleMode.CenterStapleMode) ? this.stapleLimitation.IsValid(mediaSize, printMode) : this.centerStapleLimitation.IsValid(mediaSize, printMode);
        }

        /// <summary>
        /// Media type validator
        /// </summary>
        /// <param name="stapleMode"></param>
        /// <param name="mediaType">media type</param>
        /// <param name="stapleEdgeLength">staple edge length</param>
        /// <param name="zFoldON">zfold on</param>
        /// <param name="printMode">print mode</param>
        /// <returns></returns>
        public bool IsValid(EStapleMode stapleMode, PageMediaTypeData mediaType, int stapleEdgeLength, bool zFoldON, EPrintMode printMode)
        {
            // In center mode zFoldON is not passed on; the center limitation always receives false
            // for it.
            return (stapleMode != EStapleMode.CenterStapleMode) ? 
                this.stapleLimitation.IsValid(mediaType, stapleEdgeLength, zFoldON, printMode) : 
                this.centerStapleLimitation.IsValid(mediaType, stapleEdgeLength, false, printMode);
        }

        /// <summary>
        /// Retrieves sheet count limit given criteria
        /// </summary>
        /// <param name="stapleMode"></param>
        /// <param name="limitSpecifier">limit specifier type</param>
        /// <param name="printMode">print mode</param>
        /// <param name="stapleEdgeLength">staple edge length</param>
        /// <param name="zFoldON">zfold on</param>
        /// <param name="error">error</param>
        /// <returns>Limit count or 0 if none found</returns>
        public int GetSheetCountLimit(EStapleMode stapleMode, SheetLimitSpecifier limitSpecifier, EPrintMode printMode, int stapleEdgeLength, bool zFoldON, out bool error)
        {
            // The error flag is set by whichever limitation answers. In center mode that
            // limitation always receives false for zFold, as in the media type check.
            return (stapleMode != EStapleMode.CenterStapleMode) ? 
                this.stapleLimitation.GetSheetCountLimit(limitSpecifier, printMode, stapleEdgeLength, zFoldON, out error) : 
                this.centerStapleLimitation.GetSheetCountLimit(limitSpecifier, printMode, stapleEdgeLength, false, out error);
        }
    }
}
