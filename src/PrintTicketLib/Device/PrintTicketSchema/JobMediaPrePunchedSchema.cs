/*
 * Defines the JobMediaPrePunched feature name and its option strings. Each enum value is an index
 * into the array: Off (0) gives "Off" and On (1) gives "On". The Min member aliases Off, and Max
 * (2) equals the option count.
 */
using System;
using PrintTicketLib.Device;

namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class JobMediaPrePunchedSchema
    {
        #region Public Enums

        public enum EJobMediaPrePunchedOption
        {
            EJobMediaPrePunchedOptionMin = 0,
            Off = 0,
            On,
            EJobMediaPrePunchedOptionMax
        }

        #endregion
	    
	    #region Constructor

        public JobMediaPrePunchedSchema()
        {
            
        }

        #endregion
        
        public static String JOBMEDIAPREPUNCHED_FEATURE                 = "JobMediaPrePunched";
        public static String[] JOBMEDIAPREPUNCHED_OPTIONS               = new String[] { "Off", "On" };
    }
}
