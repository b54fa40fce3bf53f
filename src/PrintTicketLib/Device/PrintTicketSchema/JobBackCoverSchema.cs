/*
 * Holds print ticket schema names for media color, driver color select and center erase, each
 * taken from PrintTicketHandlers.StringTable. Where an enum is declared, its values are indices
 * into the matching options array. The Min and Max members bound that range, with Max one past the
 * last option.
 */
using PrintTicketLib.Device.PrintTicketSchema;
namespace PrintTicketLib.Device.PrintTicketSchema
{
#region JobMediaColorSchema (from JobBackCoverSchema.cs)

    public class JobMediaColorSchema
    {

        public JobMediaColorSchema()
        {
        }

        /// <summary>
        /// Only a feature name is given here; no option list or enum is defined for media color.
        /// </summary>
        public static string JOBMEDIACOLOR_FEATURE =             PrintTicketHandlers.StringTable.Κ();
    }
#endregion

#region JobDriverColorSelectSchema (from JobBackCoverSchema.cs)

    public class JobDriverColorSelectSchema
    {
        /// <summary>
        /// Color and EJobDriverColorSelectOptionMin share 0. EJobDriverColorSelectOptionMax (2)
        /// equals the length of JOBDRIVERCOLORSELECT_OPTIONS.
        /// </summary>
        public enum EJobDriverColorSelectOption
        {
            EJobDriverColorSelectOptionMin = 0,  
            Color = 0,  
            Grayscale = 1, 
            EJobDriverColorSelectOptionMax = 2,  
        }

        public JobDriverColorSelectSchema()
        {
        }

        public static string JOBDRIVERCOLORSELECT_FEATURE =             PrintTicketHandlers.StringTable.Η(); 

        /// <summary>
        /// Order matches the enum: Color selects index 0 and Grayscale index 1.
        /// </summary>
        public static string[] JOBDRIVERCOLORSELECT_OPTIONS =             new string[]
            {
                PrintTicketHandlers.StringTable.Θ(),
                PrintTicketHandlers.StringTable.Ι(),
            };
    }
#endregion

#region JobCenterEraseSchema (from JobBackCoverSchema.cs)

    public class JobCenterEraseSchema
    {
        public enum EJobCenterEraseOption
        {
            EJobCenterEraseOptionMin = 0,  
            Off = 0,  
            On = 1,  
            EJobCenterEraseOptionMax = 2,  
        }

        public JobCenterEraseSchema()
        {
        }

        public static string JOBCENTERERASE_FEATURE = PrintTicketHandlers.StringTable.Ζ(); 
        /// <summary>
        /// Off selects index 0 and On index 1. These same two StringTable entries also form
        /// KMChapterSchema.CHAPTER_OPTIONS.
        /// </summary>
        public static string[] JOBCENTERERASE_OPTIONS = new string[]
            {
                PrintTicketHandlers.StringTable.pc(),
                PrintTicketHandlers.StringTable.pd()
            };
    }
#endregion

}
