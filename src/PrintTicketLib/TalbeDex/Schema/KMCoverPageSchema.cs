/*
 * Defines the names and option tables for cover page settings. Three enums, for on/off, mode and
 * tray, each run from a Min bound to a Max bound. The members between Min and Max line up by
 * position with COVER_PAGE_OPTIONS (2 entries), COVER_PAGE_MODE_OPTIONS (4) and
 * COVER_PAGE_TRAY_OPTIONS (9). Front and back covers share these option tables and differ only in
 * their feature and subfeature names. Feature names are const strings, while option tables are
 * static arrays filled from StringTable.
 */
namespace PrintTicketLib.TalbeDex.Schema
{
	/// <summary>
	/// Class Info : ̐ݒS 
	/// </summary>
	public class KMCoverPageSchema
	{
		#region Public Defines
		/// <summary>
		/// ̗L
		/// </summary>
        public enum ECoverPageOption
		{
            /// <summary>
            /// ̃f[^$v^ɓ摜Ȃꍇ
            /// </summary>
            ECoverPageOptionMin = 0,

			/// <summary>
			/// OFF
			/// </summary>
            CoverPageOff = ECoverPageOptionMin,

            /// <summary>
			/// ON
			/// </summary>
            CoverPageOn,

            /// <summary>
            /// ̃f[^$v^ɓ摜Ȃꍇ
            /// </summary>
            ECoverPageOptionMax
		};

		/// <summary>
		/// ̓^C
		/// </summary>
        public enum ECoverPageTrayOption
		{
            /// <summary>
            /// EÈȊ̓^C
            /// </summary>
            ECoverPageTrayOptionMin = 0,

			/// <summary>
			/// Auto
			/// </summary>
            CoverPageAutoSelect = ECoverPageTrayOptionMin,

			/// <summary>
			/// Manual
			/// </summary>
            CoverPageManual,

			/// <summary>
			/// Tray1
			/// </summary>
            CoverPageTray1,

			/// <summary>
			/// Tray2
			/// </summary>
            CoverPageTray2,

			/// <summary>
			/// Tray3
			/// </summary>
            CoverPageTray3,

			/// <summary>
			/// Tray4
			/// </summary>
            CoverPageTray4,

			/// <summary>
			/// Tray5
			/// </summary>
            CoverPageTray5,

            /// <summary>
            /// PI Tray1
            /// </summary>
            CoverPagePiTray1,

            /// <summary>
            /// PiTray2
            /// </summary>
            CoverPagePiTray2,

            /// <summary>
            /// EÈȊ̓^C
            /// </summary>
            ECoverPageTrayOptionMax
		};

		/// <summary>
		/// ̏
		/// </summary>
        public enum ECoverPageModeOption
		{
            /// <summary>
            /// ̏ݒ
            /// </summary>
            ECoverPageModeOptionMin = 0,

			/// <summary>
			/// Blank
			/// </summary>
            CoverPageBlank = ECoverPageModeOptionMin,

			/// <summary>
			/// PrintSimplex
			/// </summary>
            CoverPagePrintSimplex,

			/// <summary>
			/// PrintDuplex
			/// </summary>
            CoverPagePrintDuplex,

			/// <summary>
			/// Print
			/// </summary>
            CoverPagePrint,

            /// <summary>
            /// ̏ݒ
            /// </summary>
            ECoverPageModeOptionMax
		};
		#endregion

		#region Public Members
		#region Front
		/// <summary>
		/// ̐ݒL
		/// </summary>
        public const string FRONT_COVER_FEATURE = "JobPelroRiaFrontCover";

        /// <summary>
        /// As a const, this name is compiled into each caller, so changing it requires rebuilding
        /// those callers; it uses the same COVER_PAGE_OPTIONS table as FRONT_COVER_FEATURE.
        /// </summary>
        public const string BACK_COVER_FEATURE = "JobPelroRiaBackCover";

		/// <summary>
		/// Valuing
		/// </summary>
        public static string[] COVER_PAGE_OPTIONS = new[] 
                                                            { 
                                                                PrintTicketHandlers.StringTable.pc(),
                                                                PrintTicketHandlers.StringTable.pd()
                                                            };

		/// <summary>
		/// ̏L
		/// </summary>
        public const string FRONT_COVER_MODE_SUBFEATURE = "JobPelroRiaFrontCoverMode";

		/// <summary>
        /// ̏
		/// </summary>
        public static string[] COVER_PAGE_MODE_OPTIONS = new[] 
                                                            { 
                                                                PrintTicketHandlers.StringTable.є(),
                                                                PrintTicketHandlers.StringTable.ѕ(),
                                                                PrintTicketHandlers.StringTable.і(),
                                                                PrintTicketHandlers.StringTable.ї()
                                                            };

		/// <summary>
        /// ̏L
		/// </summary>
        public const string BACK_COVER_MODE_SUBFEATURE = "JobPelroRiaBackCoverMode";

		/// <summary>
		/// ̓^CL
		/// </summary>
        public const string FRONT_COVER_TRAY_SUBFEATURE = "JobPelroRiaFrontCoverTray";

		/// <summary>
        /// ̓^C
		/// </summary>
        public static string[] COVER_PAGE_TRAY_OPTIONS = new[] 
                                                            { 
                                                                PrintTicketHandlers.StringTable.py(),
                                                                PrintTicketHandlers.StringTable.pz(),
                                                                PrintTicketHandlers.StringTable.qa(),
                                                                PrintTicketHandlers.StringTable.Έ(),
                                                                PrintTicketHandlers.StringTable.Ή(),
                                                                PrintTicketHandlers.StringTable.Ί(),
                                                                PrintTicketHandlers.StringTable.Ό(),
                                                                PrintTicketHandlers.StringTable.Ύ(),
                                                                PrintTicketHandlers.StringTable.Ώ()
                                                            };

        /// <summary>
        /// Shares COVER_PAGE_TRAY_OPTIONS with FRONT_COVER_TRAY_SUBFEATURE, whose nine entries
        /// match ECoverPageTrayOption from CoverPageAutoSelect through CoverPagePiTray2 in order.
        /// </summary>
        public const string BACK_COVER_TRAY_SUBFEATURE = "JobPelroRiaBackCoverTray";
		#endregion

		#region Common
        /// <summary>
        /// {̂DeviceName
        /// </summary>
        public const string DEVICE_NAME_PROPERTY = "KMDevicePrintTicketName";
		#endregion
		#endregion
	}
}
