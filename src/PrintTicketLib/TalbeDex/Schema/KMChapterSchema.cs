/*
 * Holds schema names for the chapter setting: the feature, a scored property, a text feature and a
 * parameter-init name, all taken from PrintTicketHandlers.StringTable. The OFF and ON values index
 * CHAPTER_OPTIONS.
 */
using System;

namespace PrintTicketLib.TalbeDex.Schema
{
#region KMChapterSchema (from KMChapterSchema.cs)
    public class KMChapterSchema
    {
        public enum EChapterOption
        {
            EChapterOptionMin = 0,
            OFF = 0,
            ON = 1,
            EChapterOptionMax = 2,
        }

        public KMChapterSchema()
        {
        }

        public static String CHAPTER_FEATURE = PrintTicketHandlers.StringTable.pu();

        public static String CHAPTER_SCORED_PROP = PrintTicketHandlers.StringTable.pv();

        public static String CHAPTER_TEXT_FEATURE = PrintTicketHandlers.StringTable.º();

        public static String CHAPTER_PARAM_INIT = PrintTicketHandlers.StringTable.pw();

        /// <summary>
        /// OFF selects index 0 and ON index 1. These are the same StringTable entries as
        /// JobCenterEraseSchema.JOBCENTERERASE_OPTIONS.
        /// </summary>
        public static String[] CHAPTER_OPTIONS =
            new String[]{
                PrintTicketHandlers.StringTable.pc(),
                PrintTicketHandlers.StringTable.pd()
            };
    }
#endregion

}
