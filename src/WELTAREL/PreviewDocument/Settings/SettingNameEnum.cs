/*
 * Lists the print setting names as one enumeration whose values are implicit, numbered upward from
 * zero in declaration order.
 */
namespace WELTAREL.PreviewDocument.Settings
{
	public enum SettingNameEnum
	{
		/// <summary>
		/// As the first member it has value 0, so PerfectBindSetting is 1.
		/// </summary>
		SETTING_NAME_START,
		PerfectBindSetting,
		ResolutionSetting,
		PageColorSetting,
		SortSetting,
		CopySetting,
		OffsetSetting,
		CombinationSetting,
		CenterStapleFoldSetting,
		BookletSetting,
		TandemModeSetting,
		OutputModeSetting,
		PilePermissionSetting,
		BindingPositionSetting,
		SeparatorPageSetting,
		OHPSetting,
		TabPageSetting,
		FoldSetting,
		FoldLimitSetting,
		DuplexTypeSetting,
		CoverSetting,
		PostInsertCoverSetting,
		CenterEraseSetting,
		TrimSetting,
		StapleSetting,
		StapleLimitSetting,
		PunchedHoleSetting,
		ChapterSetting,
		ImageShiftSetting,
		PrintableAreaSetting,
		BlankPageSetting,
		RotationSetting,
		MediaSizeSetting,
		MediaTypeSetting,
		OrientationSetting,
		SheetSetting,
		InputBinSetting,
		OutputBinSetting,
		PunchLimitSetting,
		TonerSaveSetting,
		/// <summary>
		/// Declared last, so its value exceeds every setting name; inserting a member anywhere
		/// above renumbers every member after it.
		/// </summary>
		SETTING_NAME_END
	}
}
