namespace PrintTicketLib.Device.PrintTicketSchema
{
	/// <summary>
    /// Class Info : {pp 
	/// </summary>
    public class JobCoverSchema
	{
		#region Public Defines
		/// <summary>
        /// ̏
		/// </summary>
		public enum EJobCoverModeOption
		{
            /// <summary>
            /// EJobCoverModeMin
            /// </summary>
            EJobCoverModeMin = 0,

			/// <summary>
            /// None
			/// </summary>
            None = EJobCoverModeMin,

			/// <summary>
			/// Blank
			/// </summary>
            Blank,

			/// <summary>
			/// Print
			/// </summary>
            Print,

			/// <summary>
            /// EJobCoverModeMax
			/// </summary>
            EJobCoverModeMax,
            /// <summary>
            /// Options that callers compare with and that have no entry in the option table; they
            /// follow Max, so reading a ticket never yields them and the table bounds stay the same.
            /// </summary>
            Before,
            After
		};
		#endregion

		#region Public Members
		#region Front
		/// <summary>
		/// ̗L
		/// </summary>
        public static string JOBFRONTCOVERMODE_FEATURE = PrintTicketHandlers.StringTable.Ө();

		/// <summary>
		/// Ming
		/// </summary>
        public static string[] JOBFRONTCOVERMODE_OPTIONS = new[] 
                                                            { 
                                                                PrintTicketHandlers.StringTable.po(),
                                                                PrintTicketHandlers.StringTable.ө(),
                                                                PrintTicketHandlers.StringTable.qb()
                                                            };
    
        /// <summary>
		/// g̗L
		/// </summary>
        public static string JOBFRONTCOVERTRAY_FEATURE = PrintTicketHandlers.StringTable.qc();
		#endregion

		#region Back
		/// <summary>
		/// ̗L
		/// </summary>
        public static string JOBBACKCOVERMODE_FEATURE = PrintTicketHandlers.StringTable.qd();

		/// <summary>
		/// Ming
		/// </summary>
        public static string[] JOBBACKCOVERMODE_OPTIONS = new[] 
                                                            { 
                                                                PrintTicketHandlers.StringTable.po(),
                                                                PrintTicketHandlers.StringTable.ө(),
                                                                PrintTicketHandlers.StringTable.qb()
                                                            };
    
        /// <summary>
		/// g̗L
		/// </summary>
        public static string JOBBACKCOVERTRAY_FEATURE = PrintTicketHandlers.StringTable.qe();
        #endregion
		#endregion
	}
}
