namespace PrintTicketLib.Device.PrintTicketSchema
{
    /// <summary>
    /// Offset Mode of job level
    /// </summary>
    public class JobOffsetSchema 
    {
        public static string JOBOFFSET_FEATURE = "PsfJob_ADTOffset";

        /// <summary>
        /// Off and On index JOBOFFSET_OPTIONS.
        /// </summary>
        public enum EJobOffsetOption
        {
            EJobOffsetOptionMin = 0,
            Off = 0,        // Off - JOB_COLLATE_OFFSET_OFF
            On,             // On - JOB_COLLATE_OFFSET_ON
            EJobOffsetOptionMax
        }
        public static string[] JOBOFFSET_OPTIONS = { "ADTOffsetOff", "ADTOffsetOn" };

    }

}
