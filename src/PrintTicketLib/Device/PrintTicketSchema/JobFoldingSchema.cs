/*
 * Names the job folding feature, its folding type feature and a pages parameter. It pairs two
 * option-string tables with enums whose values are the indexes into those tables. Each table's
 * length equals its enum's Max value: 15 for folding and 4 for folding type.
 */
namespace PrintTicketLib.Device.PrintTicketSchema
{
	public class JobFoldingSchema
	{
		public static string JOBFOLDING_FEATURE = PrintTicketHandlers.StringTable.Ћ();
		public static string JOBFOLDINGTYPE_FEATURE = PrintTicketHandlers.StringTable.Ќ();
		public static string JOBFOLDINGPAGES_PARAMINIT = PrintTicketHandlers.StringTable.Ў();

		/// <summary>
		/// Index 0 reads StringTable.pc(), the same entry as index 0 of JOBFOLDINGTYPE_OPTIONS, and
		/// maps to Off; index 14 maps to MultiCenterFold.
		/// </summary>
		public static string[] JOBFOLDING_OPTIONS = new string[15]
		{
			PrintTicketHandlers.StringTable.pc(),
			PrintTicketHandlers.StringTable.Џ(),
			PrintTicketHandlers.StringTable.А(), 
			PrintTicketHandlers.StringTable.Б(),
			PrintTicketHandlers.StringTable.В(),
			PrintTicketHandlers.StringTable.Г(),
			PrintTicketHandlers.StringTable.Д(),
			PrintTicketHandlers.StringTable.Е(), 
			PrintTicketHandlers.StringTable.Ж(),
			PrintTicketHandlers.StringTable.З(),
			PrintTicketHandlers.StringTable.И(),
			PrintTicketHandlers.StringTable.Й(), 
			PrintTicketHandlers.StringTable.К(), 
			PrintTicketHandlers.StringTable.Л(), 
			PrintTicketHandlers.StringTable.М()
		};

		public static string[] JOBFOLDINGTYPE_OPTIONS = new string[4]
		{
			PrintTicketHandlers.StringTable.pc(),
			PrintTicketHandlers.StringTable.Н(),
			PrintTicketHandlers.StringTable.О(),
			PrintTicketHandlers.StringTable.П()
		};

		public enum EJobFoldingOption
		{
			/// <summary>
			/// Min and Off share 0, so either name selects the first table entry.
			/// </summary>
			EJobFoldingOptionMin = 0,
			Off = 0,
			CenterFoldIn = 1,
			CenterFoldOut = 2, 
			ZFold = 3,
			LetterFoldIn = 4,
			LetterFoldOut = 5,
			ZigzagIn = 6,
			ZigZagOut = 7,
			DoubleParallelIn = 8,
			DoubleParallelOut = 9,
			GateFoldIn = 10,
			GateFoldOut = 11,
			MultiLetterFoldIn = 12,
			MultiLetterFoldOut = 13,
			MultiCenterFold = 14,
			EJobFoldingOptionMax = 15,
			/// <summary>
			/// Folds that callers compare with and that none of the options above is; they have
			/// no entry in the option table and follow Max, so reading a ticket never yields them
			/// and the table bounds stay the same.
			/// </summary>
			ZAccordionBothSidesFold,
			/// <summary>
			/// ZAccordionBothSidesFold takes 16 by implicit numbering after Max, and these values
			/// run on to fourFold at 22, all past the last table index of 14.
			/// </summary>
			SingleSheetCenterFold,
			StaticFold,
			twoFoldGatefoldDouble,
			twoFoldGatefoldSingle,
			threeFold,
			fourFold
		};

		public enum EJobFoldingTypeOption
		{
			/// <summary>
			/// None and Min share 0; PageUnit at 3 is the last valid index into
			/// JOBFOLDINGTYPE_OPTIONS.
			/// </summary>
			EJobFoldingTypeOptionMin = 0,
			None = 0,
			AllPage = 1,
			OnePage = 2,
			PageUnit = 3,
			EJobFoldingTypeOptionMax = 4
		};
	}
}
