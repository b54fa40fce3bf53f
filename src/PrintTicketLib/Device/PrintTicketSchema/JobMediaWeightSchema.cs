namespace PrintTicketLib.Device.PrintTicketSchema
{
	/// <summary>
    /// Class Info : {pp mUCY pݒ              
	/// </summary>
	public class JobMediaWeightSchema
	{
		#region Public Members
		/// <summary>
        /// mUCȕݒ
		/// </summary>
		public static string JOBMEDIAWEIGHT_FEATURE = PrintTicketHandlers.StringTable.qf();
		#endregion
	}
}
