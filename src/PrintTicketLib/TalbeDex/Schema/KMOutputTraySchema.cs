/*
 * Names the output tray feature and lists its sixteen option strings; each EOutputTrayOption value
 * is the index of its string in OUTPUT_TRAY_OPTIONS.
 */
namespace PrintTicketLib.TalbeDex.Schema
{
	public class KMOutputTraySchema
	{
		public static string OUTPUT_TRAY_FEATURE = PrintTicketHandlers.StringTable.Р();
		public static string[] OUTPUT_TRAY_OPTIONS = new string[16]
		{
			PrintTicketHandlers.StringTable.С(),
			PrintTicketHandlers.StringTable.Т(),
			PrintTicketHandlers.StringTable.У(),
			PrintTicketHandlers.StringTable.Ф(),
			PrintTicketHandlers.StringTable.Ч(),
			PrintTicketHandlers.StringTable.Ц(),
			PrintTicketHandlers.StringTable.acb(),
			PrintTicketHandlers.StringTable.Ш(),
			PrintTicketHandlers.StringTable.Щ(),
			PrintTicketHandlers.StringTable.Ъ(),
			PrintTicketHandlers.StringTable.Ы(),
			PrintTicketHandlers.StringTable.Ь(),
			PrintTicketHandlers.StringTable.Э(),
			PrintTicketHandlers.StringTable.Ю(),
			PrintTicketHandlers.StringTable.Я(),
			PrintTicketHandlers.StringTable.а()
		};

		public enum EOutputTrayOption
		{
			/// <summary>
			/// Auto and Min share 0, so both select the first entry. Bin1 at 3 picks the fourth
			/// entry, and Bin13 at 15 picks the last, one below Max at 16.
			/// </summary>
			OutputTrayAuto = 0,
			EOutputTrayOptionMin = 0,
			OutputTrayMainTray = 1,
			OutputTraySubTray = 2,
			OutputTrayBin1 = 3,
			OutputTrayBin2 = 4,
			OutputTrayBin3 = 5,
			OutputTrayBin4 = 6,
			OutputTrayBin5 = 7,
			OutputTrayBin6 = 8, 
			OutputTrayBin7 = 9,
			OutputTrayBin8 = 10,
			OutputTrayBin9 = 11,
			OutputTrayBin10 = 12,
			OutputTrayBin11 = 13,
			OutputTrayBin12 = 14,
			OutputTrayBin13 = 15, 
			EOutputTrayOptionMax = 16
		};
	}
}
