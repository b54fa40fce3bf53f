namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class JobChapterSchema
    {
        #region Option strings
        public static string JOBCHAPTER_FEATURE = "JobChapter";
        public static string JOBCHAPTER_TEXT_FEATURE = "JobChapterText";

        /// <summary>
        /// The set of options that can be specified as valid Job Chaptor settings for this
        /// Xps device. Each enum element has its literal string value as an element in this array.
        /// </summary>
        public static string[] JOBCHAPTER_OPTIONS = { EJobChapterOption.Off.ToString(),
                                                        EJobChapterOption.On.ToString()};
        #endregion

        #region Job Chapter settings
        /// <summary>
        /// Valid options for job chapter properties
        /// </summary>
        public enum EJobChapterOption
        {
            /// <summary>
            /// Min and Off both equal 0 and Max equals 2, so Min is inclusive and Max is exclusive
            /// when checking a value such as (int)On = 1.
            /// </summary>
            EJobChapterOptionMin,
            Off = 0,
            On,
            EJobChapterOptionMax,
        }
        #endregion
    }
}
