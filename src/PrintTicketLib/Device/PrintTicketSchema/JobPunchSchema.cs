namespace PrintTicketLib.Device.PrintTicketSchema
{
	/// <summary>
	/// 	Class Info : {pp` hI pݒ
	/// </summary>
	public class JobPunchSchema
	{
		#region Public Defines
        /// <summary>
        /// z[iacj
        /// </summary>
        public enum EJobPunchOption
		{
            /// <summary>
            /// None equals Min, so a punch value of 0 means no punching.
            /// </summary>
            EJobPunchOptionMin = 0,

            None = EJobPunchOptionMin,

            Num2,

            /// <summary>
            /// Punch 3holes
            /// </summary>
            Num3,

            /// <summary>
            /// Punch 4holes
            /// </summary>
            Num4,

            /// <summary>
            /// Max is a count sentinel, not an option; JOBPUNCH_OPTIONS has one string for each
            /// value below it.
            /// </summary>
            EJobPunchOptionMax
		};
		#endregion

		#region Public Members
		/// <summary>
		/// zi̗L
		/// </summary>
		public static string JOBPUNCH_FEATURE = PrintTicketHandlers.StringTable.qg();

		/// <summary>
        /// zing
		/// </summary>
		public static string[] JOBPUNCH_OPTIONS = new[]
			{
                PrintTicketHandlers.StringTable.po(),
                PrintTicketHandlers.StringTable.qh(),
				PrintTicketHandlers.StringTable.qi(),
				PrintTicketHandlers.StringTable.qj()
			};
		#endregion
	}
}
