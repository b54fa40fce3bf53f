namespace PrintTicketLib.Device.PrintTicketSchema
{
    #region JobOHPSchema
    /// <summary>
    /// Container class that represents the Job OHP print ticket schema.
    /// </summary>
    public class JobOHPSchema
    {
	    #region public enum variables
	    /// <summary>
	    /// Defines the OHP Interleave Option.
	    /// </summary>        
	    public enum EJobOHPInterleaveOption
	    {
		    /// <summary>
		    /// Min and None share the value 0, and the values 0 to 2 line up with the
		    /// JOBOHPINTERLEAVE_OPTIONS entries, so the enum value can be used as an index into
		    /// that array. Max equals the array length.
		    /// </summary>
		    EJobOHPInterleaveOptionMin = 0,
		    None = 0,
		    Blank = 1,
		    Print = 2,
		    EJobOHPInterleaveOptionMax = 3
	    }
	    #endregion
	    #region public static variables
	    /// <summary>
	    /// Static variable for JOB OHP Interleave feature
	    /// </summary>
	    public static string JOBOHPINTERLEAVE_FEATURE = 
		    "JobOHPInterleave";

	    /// <summary>
	    /// Static variable for JOB OHP Interleave Options
	    /// </summary>
	    public static string[] JOBOHPINTERLEAVE_OPTIONS =
            new string[] {"None", "Blank", "Print"};

	    /// <summary>
	    /// Static variable for JOB OHP Interleave Option Tray feature
	    /// </summary>
	    public static string JOBOHPOPTRAY_FEATURE = 
            "JobOHPInterleaveOptTray";
	    #endregion
    }
    #endregion
}
