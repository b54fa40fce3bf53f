/*
 * Holds staple limits for each print mode by paper size, weight and type, and works out how many
 * sheets may be stapled for a given combination. The internal Add methods fill three lists keyed
 * by print mode. Each TryGet method searches one list for its first matching entry.
 * GetSheetCountLimit chains the three searches, keeps the smallest positive count and falls back
 * to DefaultSheetLimit. The IsValid overloads run the same searches but keep only the success
 * flag. A kind of limit with no entries for any print mode counts as unrestricted.
 */
using System;
using System.Collections.Generic;
using PrintTicketLib.Device.PrintSettingsData;
using WELTAREL.PreviewDocument.Settings;
using SheetLimits;

namespace WELTAREL.PrinterLib.DeviceOptions.Staple
{
    /// <summary>
    /// This class represents device staple limitation like maximum sheet count that
    /// can be stapled for a media type , media size and media weight.
    /// This class implicitly represents default StapleDeviceLimitation.
    /// </summary>
    public class StapleDeviceLimitation : IStapleDeviceLimitation
    {
        /// <summary>
        /// Stays false as initialised, so EqualsMediaType compares only PageMediaType and ignores
        /// Namespace.
        /// </summary>
        private static bool UseNamespaceInKeyComparer = false;
        /// <summary>
        /// Each table maps a print mode to a list that is searched in insertion order; the first
        /// matching entry wins.
        /// </summary>
        private Dictionary<EPrintMode, List<SheetLimit2>> MediaWeightLimitations = null;
        private Dictionary<EPrintMode, List<SheetSizeLimits>> MediaSizeLimitations = null;
        private Dictionary<EPrintMode, List<ZFoldCapability>> MediaTypeLimitations = null;

        /// <summary>
        /// Limitations per print mode.
        /// </summary>
        private Dictionary<EPrintMode, List<PageMediaSizeData>> UnSupportedPageMediaSizes = null;

        /// <summary>
        /// A value of -1 means no default. GetSheetCountLimit uses this value only when it is
        /// positive, but the TryGet methods return it as-is when nothing matches.
        /// </summary>
        private int DefaultSheetLimit = -1;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public StapleDeviceLimitation()
        {
            // All tables are created here, so the overloaded constructor chains to this one before
            // setting the default.
            MediaWeightLimitations = new Dictionary<EPrintMode, List<SheetLimit2>>();
            MediaSizeLimitations = new Dictionary<EPrintMode, List<SheetSizeLimits>>();
            MediaTypeLimitations = new Dictionary<EPrintMode, List<ZFoldCapability>>();
            UnSupportedPageMediaSizes = new Dictionary<EPrintMode, List<PageMediaSizeData>>();
        }

        /// <summary>
        /// Overloaded Constructor.
        /// </summary>
        /// <param name="defaultSheetLimit"></param>
        public StapleDeviceLimitation(int defaultSheetLimit)
            : this()
        {
            this.DefaultSheetLimit = defaultSheetLimit;
        }

        /// <summary>
        /// Adds Staple media weight limitation to the device.
        /// </summary>
        /// <param name="mediaWeightLimitation"></param>
        internal void AddWeightLimit(EPrintMode printMode, SheetLimit2 mediaWeightLimitation)
        {
            List<SheetLimit2> mediaWeightLimitations = null;

            // The list for a print mode is created the first time a limit is added for that mode.
            // Later adds append to it, and duplicates are kept.
            if (this.MediaWeightLimitations.TryGetValue(printMode, out mediaWeightLimitations) == false)
            {
                mediaWeightLimitations = new List<SheetLimit2>();
                this.MediaWeightLimitations[printMode] = mediaWeightLimitations;
            }

            mediaWeightLimitations.Add(mediaWeightLimitation);
        }

        /// <summary>
        /// Adds Staple media size limitation to the device.
        /// </summary>
        /// <param name="mediaSizeLimitation"></param>
        internal void AddSizeLimit(EPrintMode printMode, SheetSizeLimits mediaSizeLimitation)
        {
            List<SheetSizeLimits> mediaSizeLimitations = null;

            if (this.MediaSizeLimitations.TryGetValue(printMode, out mediaSizeLimitations) == false)
            {
                mediaSizeLimitations = new List<SheetSizeLimits>();
                this.MediaSizeLimitations[printMode] = mediaSizeLimitations;
            }

            mediaSizeLimitations.Add(mediaSizeLimitation);
        }

        /// <summary>
        /// Adds Staple media type limitation to the device.
        /// </summary>
        /// <param name="mediaTypeLimitation"></param>
        internal void AddTypeLimit(EPrintMode printMode, ZFoldCapability mediaTypeLimitation)
        {
            List<ZFoldCapability> mediaTypeLimitations = null;

            if (this.MediaTypeLimitations.TryGetValue(printMode, out mediaTypeLimitations) == false)
            {
                mediaTypeLimitations = new List<ZFoldCapability>();
                this.MediaTypeLimitations[printMode] = mediaTypeLimitations;
            }

            mediaTypeLimitations.Add(mediaTypeLimitation);
        }

        #region ISupportedOperationsChecker Members

        /// <summary>
        /// Media Weight is supported or Not.
        /// </summary>
        /// <param name="mediaWeight"></param>
        /// <returns></returns>
        public bool IsValid(JobMediaWeightData mediaWeight,
                                EPrintMode printMode)
        {
            int maxSheetCount;

            // The sheet count is thrown away. The result is true when the weight table is empty or
            // an entry covers this weight for the print mode.
            return this.TryGetDefaultSheetCountForMediaWeight(printMode, mediaWeight, out maxSheetCount);
        }

        /// <summary>
        /// Media Size is supported or Not.
        /// </summary>
        /// <param name="mediaSize"></param>
        /// <returns></returns>
        public bool IsValid(PageMediaSizeData mediaSize, EPrintMode printMode)
        {
            int maxSheetCount;

            // True when the size table is empty or one of its entries accepts this size for the
            // print mode.
            return this.TryGetDefaultSheetCountForMediaSize(printMode, mediaSize, out maxSheetCount);
        }

        /// <summary>
        /// Media Type is supported or Not.
        /// </summary>
        /// <param name="mediaType"></param>
        /// <param name="stapleEdgeLength"></param>
        /// <param name="zFoldON"></param>
        /// <returns></returns>
        public bool IsValid(PageMediaTypeData mediaType,
                            int stapleEdgeLength,
                            bool zFoldON, EPrintMode printMode)
        {
            int maxSheetCount;

            // True when the type table is empty or an entry matches the type, edge length and
            // Z-fold flag for the print mode.
            return this.TryGetDefaultSheetCountForMediaType(printMode, mediaType, stapleEdgeLength, zFoldON, out maxSheetCount);
        }

        #endregion

        /// <summary>
        /// Gets Sheet Count Limit that can be stapled for the given limit specifier.
        /// This routine smalles sheet count of those that are specified in the SheetLimitSpecifier.
        /// </summary>
        /// <param name="limitSpecifier"></param>
        /// <param name="stapleEdgeLength"></param>
        /// <param name="zFoldOn"></param>
        /// <param name="error"></param>
        /// <param name="printMode"></param>
        /// <returns>int</returns>
        public int GetSheetCountLimit(SheetLimitSpecifier limitSpecifier, EPrintMode printMode, int stapleEdgeLength, bool zFoldOn, out bool error)
        {
            // Starts at -1 meaning "no limit found yet"; it is only ever replaced by a positive
            // count, so it is never zero.
            int limitedSheetCount = -1;
            // Starts true so that a specifier with every field null reports no error.
            bool foundValidMatch = true;

            #region Query Paper Size Limit
            // Null fields in the specifier are skipped. Once one check fails, the later checks are
            // also skipped, because each one requires foundValidMatch to be true.
            if (limitSpecifier.MediaSize != null)
            {
                int sheetCount = 0;
                foundValidMatch = this.TryGetDefaultSheetCountForMediaSize(printMode, limitSpecifier.MediaSize, out sheetCount);
                if (foundValidMatch == true)
                {
                    // Keeps the smaller positive count. For example, size 50, then type 30, then
                    // weight 100 gives 50, then 30, and 30 stays. A count of -1 from an empty
                    // table never replaces anything.
                    if ((sheetCount > 0) && ((limitedSheetCount < 0) || ((limitedSheetCount > 0) && (limitedSheetCount > sheetCount))))
                    {
                        limitedSheetCount = sheetCount;
                    }
                }
            }
            #endregion

            #region Query Paper Type Limit
            if (limitSpecifier.MediaType != null && foundValidMatch == true)
            {
                int sheetCount = 0;
                foundValidMatch = this.TryGetDefaultSheetCountForMediaType(printMode, limitSpecifier.MediaType, stapleEdgeLength, zFoldOn, out sheetCount);
                if (foundValidMatch == true)
                {
                    if ((sheetCount > 0)
                        && ((limitedSheetCount < 0)
                            || ((limitedSheetCount > 0) && (limitedSheetCount > sheetCount))))
                    {
                        limitedSheetCount = sheetCount;
                    }
                }
            }
            #endregion

            #region Query Paper Weight Limit
            if (limitSpecifier.MediaWeight != null && foundValidMatch == true)
            {
                int sheetCount = 0;
                foundValidMatch = this.TryGetDefaultSheetCountForMediaWeight(printMode, limitSpecifier.MediaWeight, out sheetCount);
                if (foundValidMatch == true)
                {
                    if ((sheetCount > 0) && ((limitedSheetCount < 0) || ((limitedSheetCount > 0) && (limitedSheetCount > sheetCount))))
                    {
                        limitedSheetCount = sheetCount;
                    }
                }
            }
            #endregion

            // If no positive limit was collected, a positive default is used and any earlier
            // failure is cleared. If a size of 50 matched and the type check then failed, 50 is
            // returned with error set.
            if (limitedSheetCount < 0)
            {
                if (this.DefaultSheetLimit > 0)
                {
                    limitedSheetCount = this.DefaultSheetLimit;
                    foundValidMatch = true;
                }
            }

            // A caller should check error before trusting the count. The count can be -1 when
            // there was no positive limit and no positive default.
            error = !foundValidMatch;
            return limitedSheetCount;
        }
        /// <summary>
        /// This routine returns the Sheet count limit based on the provided Media Size.
        /// </summary>
        /// <param name="mediaSize"></param>
        /// <param name="maxSheetCount"></param>
        /// <param name="printMode"></param>
        private bool TryGetDefaultSheetCountForMediaSize(EPrintMode printMode,
                                        PageMediaSizeData mediaSize,
                                        out int maxSheetCount)
        {
            List<SheetSizeLimits> sizeLimitations = null;
            // An empty table for every print mode means that size imposes no limit: the search
            // succeeds with -1.
            if (this.MediaSizeLimitations.Count == 0)
            {
                maxSheetCount = -1;
                return true;
            }

            // When the table has entries but none for this print mode, the result is false with
            // the default count.
            bool foundLimitation = this.MediaSizeLimitations.TryGetValue(printMode, out sizeLimitations);

            maxSheetCount = this.DefaultSheetLimit;
            if (foundLimitation)
            {
                foundLimitation = false;

                foreach (SheetSizeLimits limitation in sizeLimitations)
                {
                    // The first entry whose IsWithinRange accepts the width and height supplies
                    // the count, and the search stops there.
                    if (limitation.IsWithinRange(mediaSize.PageMediaSizeWidth, mediaSize.PageMediaSizeHeight))
                    {
                        maxSheetCount = limitation.MaxSheetCount;
                        foundLimitation = true;
                        break;
                    }
                }
            }


            return foundLimitation;
        }

        /// <summary>
        /// Gets the Sheet count limit based on the Media Weight for the specified printmode..
        /// 
        /// </summary>
        /// <param name="mediaWeight"></param>
        /// <param name="maxSheetCount"></param>
        /// <param name="printMode"></param>
        private bool TryGetDefaultSheetCountForMediaWeight(EPrintMode printMode,
                                                    JobMediaWeightData mediaWeight,
                                                    out int maxSheetCount)
        {
            List<SheetLimit2> weightLimitations = null;

            // An empty weight table means no restriction: the search succeeds with -1.
            if (this.MediaWeightLimitations.Count == 0)
            {
                maxSheetCount = -1;
                return true;
            }

            bool foundLimitation = this.MediaWeightLimitations.TryGetValue(printMode, out weightLimitations);

            maxSheetCount = this.DefaultSheetLimit;

            if (foundLimitation)
            {
                foundLimitation = false;

                foreach (SheetLimit2 limitation in weightLimitations)
                {
                    // The job's whole weight range must lie inside the entry's inclusive range. A
                    // job range of 80–90 fits an entry of 64–105, but 60–90 does not.
                    if ((mediaWeight.WeightRangeMin >= limitation.MinWeight) && (mediaWeight.WeightRangeMax <= limitation.MaxWeight))
                    {
                        maxSheetCount = limitation.MaxSheetCount;
                        foundLimitation = true;
                        break;
                    }
                }
            }

            return foundLimitation;
        }

        /// <summary>
        /// Gets the Sheet count limit corresponding to the provided Paper Type for the specified print mode.
        /// </summary>
        /// <param name="mediaType"></param>
        /// <param name="stapleEdgeLength"></param>
        /// <param name="zFoldON"></param>
        /// <param name="maxSheetCount"></param>
        /// <param name="printMode"></param>
        private bool TryGetDefaultSheetCountForMediaType(EPrintMode printMode, PageMediaTypeData mediaType, int stapleEdgeLength, bool zFoldON, out int maxSheetCount)
        {
            // An empty type table means no restriction: the search succeeds with -1.
            List<ZFoldCapability> typeLimitations = null; ;

            if (this.MediaTypeLimitations.Count == 0)
            {
                maxSheetCount = -1;
                return true;
            }

            bool foundLimitation = this.MediaTypeLimitations.TryGetValue(printMode, out typeLimitations);

            maxSheetCount = this.DefaultSheetLimit;
            if (foundLimitation)
            {
                foundLimitation = false;

                foreach (ZFoldCapability limitation in typeLimitations)
                {
                    // All four conditions must hold. The edge length is cast to ulong and checked
                    // against an inclusive range, and the Z-fold setting must be equal, not merely
                    // compatible.
                    if (this.EqualsMediaType(mediaType, limitation.SheetType)
                        && limitation.MinSupportedEdgeLength <= (ulong)stapleEdgeLength
                        && limitation.MaxSupportedEdgeLength >= (ulong)stapleEdgeLength
                        && limitation.ZFoldON == zFoldON)
                    {
                        maxSheetCount = limitation.MaxSheetCount;
                        foundLimitation = true;
                        break;
                    }
                }
            }

            return foundLimitation;
        }

        
        /// <summary>
        /// The two types are compared with ==; the namespace is included only when the static flag
        /// is set.
        /// </summary>
        private bool EqualsMediaType(PageMediaTypeData lhs, PageMediaTypeData rhs)
        {
            if (StapleDeviceLimitation.UseNamespaceInKeyComparer)
            {
                return lhs.Namespace == rhs.Namespace && lhs.PageMediaType == rhs.PageMediaType;
            }
            else
            {
                return lhs.PageMediaType == rhs.PageMediaType;
            }
        }
    }
}
