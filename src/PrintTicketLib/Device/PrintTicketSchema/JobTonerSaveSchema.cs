namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class JobTonerSaveSchema
    {
        /// <summary>
        /// Names for the toner save feature and options; enum values index JOBTONERSAVE_OPTIONS.
        /// </summary>
        public static string JOBTONERSAVE_FEATURE = "JobTonerSave";
        public static string[] JOBTONERSAVE_OPTIONS = {"Off", "Type1", "Type2"};

        public JobTonerSaveSchema()
        {
        }

        public enum EJobTonerSaveOption
        {
            /// <summary>
            /// Min and Off share 0; Max equals the option count, 3.
            /// </summary>
            EJobTonerSaveOptionMin = 0,
            Off = 0,
            Type1,
            Type2,
            EJobTonerSaveOptionMax,
            /// <summary>
            /// Options that callers compare with and that have no entry in the option table; they
            /// follow Max, so reading a ticket never yields them and the table bounds stay the same.
            /// </summary>
            tonerSave,
            photo
        }
    }
}
