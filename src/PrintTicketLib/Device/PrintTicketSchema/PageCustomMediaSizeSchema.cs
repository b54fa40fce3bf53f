/*
 * Collects the string names used for a custom page size in a print ticket. There is an output
 * media size feature and a paper-size option. There are separate width and height features, each
 * paired with its own parameter reference name, and a property name for the custom size as a
 * whole.
 */
using System;
using PrintTicketLib.Device.PrintSettingsData;

namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class PageCustomMediaSizeSchema
    {
        public PageCustomMediaSizeSchema()
        {
        }

        public static String PAGEOUTPUTMEDIASIZE_FEATURE = "PageOutputMediaSize";
        public static String PAGECUSTOMMEDIASIZEWIDTH_FEATURE = "PageCustomMediaSizeWidth";
        public static String PAGECUSTOMMEDIASIZEWIDTH_PARAMREF = "pwCustomSizeX";
        public static String PAGECUSTOMMEDIASIZEHEIGHT_FEATURE = "PageCustomMediaSizeHeight";
        public static String PAGECUSTOMMEDIASIZEHEIGHT_PARAMREF = "pwCustomSizeY";
        public static String PAGECUSTOMMEDIASIZE_PROPERTY = "PageCustomMediaSize";
        public static String PAGEOUTPUTMEDIAUSEPAPERSIZE_OPTION = "PageOutputMediaUsePaperSize";
    }
}
