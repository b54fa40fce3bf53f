using System;
using System.Collections.Generic;
using WELTAREL.PrinterLib.Utilities;
using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PrinterLib.DeviceOptions.Fold
{
	/// <summary>
	/// TwoFoldModeSettings class
	/// </summary>
	public class TwoFoldModeSettings : FoldModeSettings ,IFoldModeSettings
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public TwoFoldModeSettings() : base(EFoldMode.TwoFoldIn) { }

		/// <summary>
		/// Constructor for one of the two half fold modes and its mode type.
		/// </summary>
		public TwoFoldModeSettings(EFoldMode foldMode, EFoldModeType foldModeType) : base(foldMode, foldModeType) { }

		/// <summary>
		/// Gets the current Fold mode.
		/// </summary>
		public EFoldMode FoldMode
		{
			get
			{
				// FoldMode2 comes from the FoldModeSettings base: the mode the constructor was
				// given, EFoldMode.TwoFoldIn by default.
				return FoldMode2;
			}
		}

		/// <summary>
		/// Gets the constraints for Folding feature.
		/// </summary>
		public IFoldDeviceLimitation FoldDeviceLimitation
		{
			get
			{
				// DeviceLimitation is inherited from FoldModeSettings and is exposed here under
				// the interface name.
				return DeviceLimitation;
			}
		}

		/// <summary>
		/// Gets the Fold settings for finishing option
		/// </summary>
		/// <param name="mediaSize">paper size</param>
		/// <param name="paperFeedDirection">paper feed direction</param>
		/// <param name="isDefault">settings are default or not</param>
		/// <returns>Fold settings</returns>
		public List<FoldPosition> GetFoldSettings(MediaSizeSetting mediaSize, EPaperFeedDirection paperFeedDirection, bool isDefault)
		{
			// Default settings are keyed only by feed direction, so media size is used for the
			// fold length and not for the lookup.
			if (isDefault)
			{
				// DefaultFoldSettings is indexed directly, so a feed direction with no default
				// entry throws KeyNotFoundException instead of returning null.
				return ResolveFoldPosition(mediaSize, DefaultFoldSettings[paperFeedDirection]);
			}
			// User-defined paper has no fixed size entry, so it is matched by whether its width
			// and height fall within a size range.
			if (mediaSize.MediaSizeName == Strings.UserDefinedPaperSizeName)
			{
				// The first range that contains the size and has an entry for the feed direction
				// wins; a range without that direction is skipped and the search goes on.
				foreach (var rangeInfo in SheetSizeRangeFolds)
				{
					if (rangeInfo.Key.IsWithinRange(mediaSize.MediaSizeWidthInMicrons,
												mediaSize.MediaSizeHeightInMicrons))
					{
						var sheetfeedInfo = rangeInfo.Value;
						if (sheetfeedInfo.ContainsKey(paperFeedDirection))
						{
							return ResolveFoldPosition(mediaSize, sheetfeedInfo[paperFeedDirection]);
						}
					}
				}
			}
			else
			{
				// Named sizes are matched through MediaSizeSetting.Equals against each key, so the
				// result depends on how that type defines equality.
				foreach (var foldInfo in MediaSizeFolds)
				{
					if (mediaSize.Equals(foldInfo.Key))
					{
						var sheetfeedInfo = foldInfo.Value;
						if (sheetfeedInfo.ContainsKey(paperFeedDirection))
						{
							return ResolveFoldPosition(mediaSize, sheetfeedInfo[paperFeedDirection]);
						}
					}
				}
			}
			// Null means no fold entry matches this size and feed direction; callers must handle
			// it.
			return null;
		}

		/// <summary>
		/// Calculate the fold settings by using calculation helper.
		/// </summary>
		/// <param name="mediaSize">media size</param>
		/// <param name="settings">setting retrived from the XML</param>
		private List<FoldPosition> ResolveFoldPosition(MediaSizeSetting mediaSize, List<FoldPosition> settings)
		{
			// A new evaluator is created for each call so that its variable lookup is bound only
			// to this media size.
			var calculationHelper = new ExpressionEvaluatorLite();

			double foldLength = 0;

			// The fold length is the edge that runs across the sheet for the orientation: the
			// width for portrait and the height otherwise, in microns.
			if (mediaSize.MediaOrientation == OrientationEnum.Portrait)
			{
				foldLength = mediaSize.EffectiveMediaSizeWidthInMicrons;
			}
			else
			{
				foldLength = mediaSize.EffectiveMediaSizeHeightInMicrons;
			}

			// Only the first variable (binding edge length) receives the fold length; the other
			// three always evaluate to 0 inside fold expressions.
			var foldSettingExp = new FoldFinisherOptionExpressionHelper(param => foldLength, param => 0, param => 0, param => 0);
			calculationHelper.VariableLookup = foldSettingExp.VariableLookup;

			var fold = new List<FoldPosition>();
			FoldPosition fp;
			// One FoldPosition is produced per configured setting, in the same order; the margins
			// are copied and only FoldSize is evaluated.
			foreach (var setting in settings)
			{
				fp = new FoldPosition();
				fp.AlignmentErrorMargin = setting.AlignmentErrorMargin;
				fp.SizeErrorMargin = setting.SizeErrorMargin;
				// For example, an expression that halves the binding edge on a 210000 micron
				// portrait width gives a FoldSize of 105000.
				fp.FoldSize = calculationHelper.Execute(setting.FoldSizeExpression);
				fold.Add(fp);
			}
			return fold;
		}
	}
}
