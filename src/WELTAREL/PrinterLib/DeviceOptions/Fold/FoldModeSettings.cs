using System.Collections.Generic;

using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PrinterLib.DeviceOptions.Fold
{
    /// <summary>
    /// Base of the fold mode settings: the fold positions the factory registers per paper size,
    /// per size range and as defaults, each by feed direction, and the device limitation.
    /// </summary>
    public class FoldModeSettings
    {
        /// <summary>
        /// Fold positions per named paper size and feed direction.
        /// </summary>
        private Dictionary<MediaSizeSetting, Dictionary<EPaperFeedDirection, List<FoldPosition>>> mediaSizeFolds =
            new Dictionary<MediaSizeSetting, Dictionary<EPaperFeedDirection, List<FoldPosition>>>();

        /// <summary>
        /// Fold positions per paper size range and feed direction, in the order they were added.
        /// </summary>
        private Dictionary<SheetSizeRange, Dictionary<EPaperFeedDirection, List<FoldPosition>>> sheetSizeRangeFolds =
            new Dictionary<SheetSizeRange, Dictionary<EPaperFeedDirection, List<FoldPosition>>>();

        /// <summary>
        /// Fold positions for sheets that no size or range entry covers, per feed direction.
        /// </summary>
        private Dictionary<EPaperFeedDirection, List<FoldPosition>> defaultFoldSettings =
            new Dictionary<EPaperFeedDirection, List<FoldPosition>>();

        /// <summary>
        /// Initializes the settings of the given fold mode.
        /// </summary>
        /// <param name="foldMode">fold mode</param>
        public FoldModeSettings(EFoldMode foldMode)
        {
            this.FoldMode2 = foldMode;
        }

        /// <summary>
        /// Initializes the settings of the given fold mode and fold mode type.
        /// </summary>
        public FoldModeSettings(EFoldMode foldMode, EFoldModeType foldModeType)
            : this(foldMode)
        {
            this.FoldModeType2 = foldModeType;
        }

        /// <summary>
        /// Gets the fold mode given to the constructor.
        /// </summary>
        protected EFoldMode FoldMode2 { get; private set; }

        /// <summary>
        /// Gets the fold mode type.
        /// </summary>
        protected EFoldModeType FoldModeType2 { get; private set; }

        /// <summary>
        /// Gets the device limitation set by SetDeviceLimitation; null until then.
        /// </summary>
        protected IFoldDeviceLimitation DeviceLimitation { get; private set; }

        protected Dictionary<MediaSizeSetting, Dictionary<EPaperFeedDirection, List<FoldPosition>>> MediaSizeFolds
        {
            get { return this.mediaSizeFolds; }
        }

        protected Dictionary<SheetSizeRange, Dictionary<EPaperFeedDirection, List<FoldPosition>>> SheetSizeRangeFolds
        {
            get { return this.sheetSizeRangeFolds; }
        }

        protected Dictionary<EPaperFeedDirection, List<FoldPosition>> DefaultFoldSettings
        {
            get { return this.defaultFoldSettings; }
        }

        /// <summary>
        /// Registers the fold positions of a named paper size for one feed direction.
        /// </summary>
        public void AddFoldSettings(MediaSizeSetting mediaSize, EPaperFeedDirection paperFeedDirection, List<FoldPosition> foldPositions)
        {
            Dictionary<EPaperFeedDirection, List<FoldPosition>> byFeedDirection;
            if (!this.mediaSizeFolds.TryGetValue(mediaSize, out byFeedDirection))
            {
                byFeedDirection = new Dictionary<EPaperFeedDirection, List<FoldPosition>>();
                this.mediaSizeFolds.Add(mediaSize, byFeedDirection);
            }
            byFeedDirection[paperFeedDirection] = foldPositions;
        }

        /// <summary>
        /// Registers the fold positions of a paper size range for one feed direction.
        /// </summary>
        public void AddFoldSettings(SheetSizeRange sheetSizeRange, EPaperFeedDirection paperFeedDirection, List<FoldPosition> foldPositions)
        {
            Dictionary<EPaperFeedDirection, List<FoldPosition>> byFeedDirection;
            if (!this.sheetSizeRangeFolds.TryGetValue(sheetSizeRange, out byFeedDirection))
            {
                byFeedDirection = new Dictionary<EPaperFeedDirection, List<FoldPosition>>();
                this.sheetSizeRangeFolds.Add(sheetSizeRange, byFeedDirection);
            }
            byFeedDirection[paperFeedDirection] = foldPositions;
        }

        /// <summary>
        /// Registers the default fold positions for one feed direction.
        /// </summary>
        public void AddDefaultFoldSettings(EPaperFeedDirection paperFeedDirection, List<FoldPosition> foldPositions)
        {
            this.defaultFoldSettings[paperFeedDirection] = foldPositions;
        }

        /// <summary>
        /// Sets the device limitation of this fold mode.
        /// </summary>
        public void SetDeviceLimitation(IFoldDeviceLimitation deviceLimitation)
        {
            this.DeviceLimitation = deviceLimitation;
        }
    }
}
