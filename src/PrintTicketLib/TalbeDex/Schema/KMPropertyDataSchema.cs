namespace PrintTicketLib.TalbeDex.Schema
{
	/// <summary>
	/// These keys are compile-time constants, so assemblies that use them embed the values and have
	/// to be rebuilt if a value changes.
	/// </summary>
	public class KMPropertyDataSchema
	{
		/// <summary>
		/// `P[gL[@Ɨp{bNg̈󎚗L
		/// </summary>
		public const string PROPERTY_FEATURE_BOOKLET_PRINT = "PelroRiaFeatureBookletPrint";

        /// <summary>
        /// `P[gL[@Ɨp\i\摖摜\j
        /// </summary>
        public const string PROPERTY_FEATURE_FCOVER_PRINT = "PelroRiaFeatureFCoverPrint";

        /// <summary>
        /// `P[gL[@Ɨp𖖎i\摖摜\j
        /// </summary>
        public const string PROPERTY_FEATURE_BCOVER_PRINT = "PelroRiaFeatureBCoverPrint";

		/// <summary>
		/// `P[gL[@]y[Wɑ}i𖇕}j
		/// </summary>
		public const string PROPERTY_SEPARATE_PAGE_PRINT = "PelroRiaSeparatePagePrint";

		/// <summary>
		/// OHP藓
		/// </summary>
		public const string PROPERTY_FEATURE_OHP_INTERLEAVE_PRINT = "PelroRiaFeatureOHPInterleavePrint";

		/// <summary>
		/// 摜sړ
		/// </summary>
		public const string PROPERTY_IMAGE_SHIFT_PRINT = "PelroRiaImageShiftPrint";

		/// <summary>
		/// `P[gL[@̓PbgA̓f[^ɏd萔ȂꍇɁAf[^d˂Ĉ󎚂邩
		/// </summary>
		public const string PROPERTY_OVERLAY = "PelroRiaOverlay";

		/// <summary>
		/// `P[gL[@AGqɐ؂rn
		/// </summary>
		public const string PROPERTY_SAVE_BLANK_PAPER = "PelroRiaSaveBlankPaper";

		/// <summary>
		/// `P[gL[@PelroRiaSaveBlankPaper𗘗pꍇɍsÃpXݒ
		/// </summary>
		public const string PROPERTY_PRINT_WITH_BLACK = "BririRaWithBlack";

		/// <summary>
		/// v`P[gf[^̐hnh
		/// </summary>
		public const string PROPERTY_DRIVER_VALUE = "Driver";

        /// <summary>
		/// v`P[gf[^̐hnh
		/// </summary>
		public const string PROPERTY_PRINTER_VALUE = "Printer";
	}
}
