/*
 * Holds the string names of the media type feature and its properties, all read from StringTable;
 * the class has only these static fields.
 */
namespace PrintTicketLib.Device.PrintTicketSchema
{
	public class PageMediaTypeSchema
	{
		public static string PAGEMEDIATYPE_FEATURE = PrintTicketHandlers.StringTable.Є();
		public static string PAGEMEDIATYPE_PROP_BACKCOATING = PrintTicketHandlers.StringTable.Ѕ();
		public static string PAGEMEDIATYPE_PROP_FRONTCOATING = PrintTicketHandlers.StringTable.І();
		public static string PAGEMEDIATYPE_PROP_MATERIAL = PrintTicketHandlers.StringTable.Ї();
		public static string PAGEMEDIATYPE_PROP_PREPRINTED = PrintTicketHandlers.StringTable.Ј();
		public static string PAGEMEDIATYPE_PROP_PREPUNCHED = PrintTicketHandlers.StringTable.Љ();
		/// <summary>
		/// This option value and PAGEMEDIATYPE_PROP_PREPUNCHED both come from StringTable.Љ(), so
		/// they hold the same string.
		/// </summary>
		public static string PAGEMEDIATYPE_PREPUNCHED_ON = PrintTicketHandlers.StringTable.Љ();
		public static string PAGEMEDIATYPE_PROP_RECYCLED = PrintTicketHandlers.StringTable.θ();
		public static string PAGEMEDIATYPE_PROP_WEIGHT = PrintTicketHandlers.StringTable.Њ();
	}
}
