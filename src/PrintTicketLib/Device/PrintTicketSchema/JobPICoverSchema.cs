/*
 * Defines an Off/On cover mode enum, whose Min member aliases Off and whose Max (2) lies one past
 * On. It also holds the option string "Off" and the feature names for the front and back covers
 * and for the front and back pages. There is no option array here, unlike the neighbouring schema
 * classes.
 */
using System;
   
namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class JobPICoverSchema
    {
        #region Public Enums
        
        public enum EJobPICoverModeOption
        {
            EJobCoverModeMin = 0,
            Off = 0,
            On,
            EJobCoverModeMax
        }

        #endregion

        #region Constructor

        public JobPICoverSchema()
        {
        }

        #endregion

        public static String JOBPICOVER_OPTION_OFF = "Off";
        public static String JOBPIFRONTCOVER_FEATURE = "JobPIFrontCover";
        public static String JOBPIFRONTPAGES_FEATURE = "JobPIFrontPages";
        public static String JOBPIBACKCOVER_FEATURE = "JobPIBackCover";
        public static String JOBPIBACKPAGES_FEATURE = "JobPIBackPages";
        
    }
}
