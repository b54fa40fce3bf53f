/*
 * Gathers the feature names, option tables, property names and limits for per-page-set and tab
 * printing. Each enum with a matching table uses its values as indices into that table, with Min
 * at zero and Max equal to the table length. Members placed after Max have no table entry. Tables
 * ending in _PROPS list property names rather than option names and are indexed the same way.
 * Nothing in this class enforces the numeric limits at the end.
 */
namespace PrintTicketLib.TalbeDex.Schema
{
    public class PerPageDataSchema
    {
        // A4 paper size info
        public static string TabSizeA4PaperInfoForFilter = "TabA4Filter";
        /// <summary>
        /// Each tab filter name has a companion horizontal tab property, and the "8" size follows
        /// the same name and property pattern as A4.
        /// </summary>
        public static string TabSizeA4PaperInfoForFilterHorzTabProperty = "FBTabA4Horz";

        public static string TabSize8PaperInfoForFilter = "Tab8Filter";
        public static string TabSize8PaperInfoForFilterHorzTabProperty = "FBTab8Horz";

        // refProperty
        public static string REF_PROPERTY = "refProperty";

        public static string PER_PAGE_SET_FEATURE = "FBPerPageSet";

        public enum EPerPageSetOption
        {
            EPerPageSetOptionMin = 0,
            PerPageSetOff = 0,
            PerPageSetOn,
            EPerPageSetOptionMax
        };

        /// <summary>
        /// PerPageSetOff (0) and PerPageSetOn (1) index these names; the same two strings reappear
        /// at the start of LIST_ITEM_N_OPTIONS.
        /// </summary>
        public static string[] PER_PAGE_SET_OPTIONS = { "FBPerPageSetOff", "FBPerPageSetOn" };

        public enum EPerPageSetSubFeatureProps
        {
            EPerPageSetSubFeaturePropsMin = 0,
            UpperMargin = 0,
            LowerMargin,
            Gap,
            TextPosition,
            EPerPageSetSubFeaturePropsMax
        };

        /// <summary>
        /// These are property names rather than options: Gap (2) names the "FBGap" property.
        /// </summary>
        public static string[] PER_PAGE_SET_SUBFEATURE_PROPS = { "FBUpperMargin", "FBLowerMargin", "FBGap", "FBTextPosition" };

        /// <summary>
        /// Tab paper size is both a feature with two options and a set of eight size properties,
        /// each with its own enum.
        /// </summary>
        public static string TAB_PAPER_SIZE_FEATURE = "FBTabSize";
        public enum ETabPaperSizeOption
        {
            ETabPaperSizeOptionMin = 0,
            FBA4Tab = 0,
            FBLetterTab,
            ETabPaperSizeOptionMax
        }
        public static string[] TAB_PAPER_SIZE_OPTIONS = { "FBA4Tab", "FBLetterTab" };

        public enum ETabPaperSizeProps
        {
            ETabPaperSizePropsMin = 0,
            TabPaperSizeWidth = 0,
            TabPaperSizeHeight,
            TabPaperSizeWidthDot,
            TabPaperSizeHeightDot,
            TabPaperSizePrintableWidthDot,
            TabPaperSizePrintableHeightDot,
            TabPaperSizeMarginDot,
            TabPaperSizePrintTicketName,
            ETabPaperSizePropsMax
        }
        /// <summary>
        /// Eight property names matched to ETabPaperSizeProps, so TabPaperSizePrintTicketName (7)
        /// selects the last entry.
        /// </summary>
        public static string[] TAB_PAPER_SIZE_PROPS = {
                                                    "FBTabPaperSizeWidth",
                                                    "FBTabPaperSizeHeight",
                                                    "FBTabPaperSizeWidthDot",
                                                    "FBTabPaperSizeHeightDot",
                                                    "FBTabPaperSizePrintableWidthDot",
                                                    "FBTabPaperSizePrintableHeightDot",
                                                    "FBTabPaperSizeMarginDot",
                                                    "FBTabPaperSizePrintTicketName"
                                                   };

        public static string TAB_COUNT_FEATURE = "FBTabCount";
        public enum ETabCountOption
        {
            ETabCountOptionMin = 0,
            Tab1 = 0,
            Tab2,
            Tab3,
            Tab4,
            Tab5,
            Tab6,
            Tab7,
            Tab8,
            Tab9,
            Tab10,
            Tab11,
            Tab12,
            Tab13,
            Tab14,
            Tab15,
            ETabCountOptionMax
        }
        /// <summary>
        /// Tab counts start at Tab1 = 0, so an index is one less than the count: Tab15 (14) maps to
        /// "FBTab15".
        /// </summary>
        public static string[] TAB_COUNT_OPTIONS = {"FBTab1", "FBTab2", "FBTab3", "FBTab4", "FBTab5",
                                                "FBTab6", "FBTab7", "FBTab8", "FBTab9", "FBTab10",
                                                "FBTab11", "FBTab12", "FBTab13", "FBTab14", "FBTab15"};

        public static string LIST_ITEM_N_FEATURE = "ListItemN";
        public enum EListItemNOption
        {
            EListItemNOptionMin = 0,
            ListItemNOff = 0,
            ListItemNOn,
            ListItemNWarn,
            EListItemNOptionMax
        }
        /// <summary>
        /// ListItemNWarn (2) is the only option with a name of its own here; indices 0 and 1 reuse
        /// the per-page-set option names.
        /// </summary>
        public static string[] LIST_ITEM_N_OPTIONS = { "FBPerPageSetOff", "FBPerPageSetOn", "FBListItemNWarnOn" };

        public enum EListItemNSubFeatureProps
        {
            EListItemNSubFeaturePropsMin = 0,
            PageNumberText = 0,
            EListItemNSubFeaturePropsMax
        }
        public static string[] LIST_ITEM_N_SUBFEATURE_PROPS = { "FBPageNumberText" };

        /// <summary>
        /// TRAY_FEATURE has no option table in this class; the device name property is taken from
        /// SchemaConstants.
        /// </summary>
        public static string TRAY_FEATURE = "FBTray";
        public static string DEVICE_NAME_PROPERTY = SchemaConstants.DEVICE_NAME_PROPERTY;

        public static string MODE_FEATURE = "FBMode";
        public enum EModeOption
        {
            EModeOptionMin = 0,
            BlankFront = 0,
            PrintSimplex,
            Blank,
            PrintDuplex,
            Print,
            EModeOptionMax,
            /// <summary>
            /// Options that callers compare with and that have no entry in the option table; they
            /// follow Max, so reading a ticket never yields them and the table bounds stay the same.
            /// </summary>
            RE_PRINT,
            OFF
        }
        /// <summary>
        /// Five names for BlankFront (0) through Print (4); RE_PRINT and OFF, at 6 and 7, would
        /// index past the end of this table.
        /// </summary>
        public static string[] MODE_OPTIONS = { "FBBlankFront", "FBPrintSimplex", "FBBlank", "FBPrintDuplex", "FBPrint" };

        public static string TAB_FEATURE = "FBTab";
        public enum ETabSubFeatureProps
        {
            ETabSubFeaturePropsMin = 0,
            TextProp = 0,
            ETabSubFeaturePropsMax
        }
        public static string[] TAB_SUBFEATURE_PROPS = { "FBTextProp" };

        public static string TAB_POSITION_FEATURE = "FBTabPosition";
        public enum ETabPositionOption
        {
            ETabPositionOptionMin = 0,
            TPContinue = 0,
            TP1,
            TP2,
            TP3,
            TP4,
            TP5,
            TP6,
            TP7,
            TP8,
            TP9,
            TP10,
            TP11,
            TP12,
            TP13,
            TP14,
            TP15,
            ETabPositionOptionMax,
            /// <summary>
            /// Options that callers compare with and that have no entry in the option table; they
            /// follow Max, so reading a ticket never yields them and the table bounds stay the same.
            /// </summary>
            aleternate
        }
        /// <summary>
        /// TPContinue takes index 0, so TP1 (1) maps to "FB1Tab1" and TP15 (15) maps to the
        /// sixteenth and last entry; aleternate is 17 and has no entry.
        /// </summary>
        public static string[] TAB_POSITION_OPTIONS = {"FBTPContinue", "FB1Tab1", "FB1Tab2",  "FB1Tab3",  "FB1Tab4",  "FB1Tab5",  "FB1Tab6",
                                                    "FB1Tab7",  "FB1Tab8",  "FB1Tab9",  "FB1Tab10", "FB1Tab11", "FB1Tab12",
                                                    "FB1Tab13", "FB1Tab14", "FB1Tab15" };

        public static string TEXT_FEATURE = "FBText";
        public enum ETextSubFeatureProps
        {
            ETextSubFeaturePropsMin = 0,
            FontSize = 0,
            ETextSubFeaturePropsMax
        }
        /// <summary>
        /// Single-entry property tables such as this one hold one property name at index 0.
        /// </summary>
        public static string[] TEXT_SUBFEATURE_PROPS = { "FBFontSize" };

        public static string ORIENTATION_FEATURE = "FBTextOrientation";
        public enum ETextOrientationOption
        {
            ETextOrientationOptionMin = 0,
            Normal = 0,
            Flipped,
            Vertical,
            ETextOrientationOptionMax
        }
        public static string[] ORIENTATION_OPTIONS = { "FBONormal", "FBOFlipped", "FBOVertical" };

        /// <summary>
        /// Vertical positions run top, center, bottom, so CenterV (1) maps to "FBTextAlignCenterV".
        /// </summary>
        public static string POSITION_V_FEATURE = "FBPositionV";
        public enum EPositionVOption
        {
            EPositionVOptionMin = 0,
            TopV = 0,
            CenterV,
            BottomV,
            EPositionVOptionMax
        }
        public static string[] POSITION_V_OPTIONS = { "FBTextAlignTopV", "FBTextAlignCenterV", "FBTextAlignBottomV" };

        public static string POSITION_H_FEATURE = "FBPositionH";
        public enum EPositionHOption
        {
            EPositionHOptionMin = 0,
            RightH = 0,
            CenterH,
            LeftH,
            EPositionHOptionMax
        }
        /// <summary>
        /// The horizontal order runs right, center, left, so RightH is 0 and LeftH (2) maps to
        /// "FBTextAlignLeftH", the reverse of the top-to-bottom vertical order.
        /// </summary>
        public static string[] POSITION_H_OPTIONS = { "FBTextAlignRightH", "FBTextAlignCenterH", "FBTextAlignLeftH" };

        public static string FONT_NAME_FEATURE = "FBFontName";
        /// <summary>
        /// The font name has a feature and a property name but no option table, unlike the font
        /// style and color features.
        /// </summary>
        public static string FONT_NAME_PROPERTY = "FBFontNameProp";

        public static string FONT_STYLE_FEATURE = "FBFontStyle";
        public enum EFontStyleOption
        {
            EFontStyleOptionMin = 0,
            Regular = 0,
            Bold,
            Italic,
            BoldItalic,
            EFontStyleOptionMax
        }
        /// <summary>
        /// Bold (1) maps to "DFBFontStyleBold"; the regular name uses a different prefix, so the
        /// names cannot be built from the enum.
        /// </summary>
        public static string[] FONT_STYLE_OPTIONS = { "DOFontStyleRegular", "DFBFontStyleBold", "DFBFontStyleItalic", "DFBFontStyleBoldItalic" };

        public static string FONT_COLOR_FEATURE = "FBOutputColor";
        public enum EOutputColorFeatureOption
        {
            EOutputColorFeatureOptionMin = 0,
            Black = 0,
            Silver,
            Gray,
            Marron,
            Red,
            Purple,
            Magenta,
            Green,
            Lime,
            Olive,
            Yellow,
            Navy,
            Blue,
            Teal,
            Cyan,
            EOutputColorFeatureOptionMax
        }
        /// <summary>
        /// Fifteen colors in enum order, so Red (4) maps to "FBOutputColorRed" and Cyan (14) maps
        /// to the last entry.
        /// </summary>
        public static string[] FONT_COLOR_FEATURE_OPTIONS = {"FBOutputColorBlack", "FBOutputColorSilver", "FBOutputColorGray", "FBOutputColorMarron", "FBOutputColorRed",
                                                         "FBOutputColorPurple", "FBOutputColorMagenta", "FBOutputColorGreen", "FBOutputColorLime", "FBOutputColorOlive",
                                                         "FBOutputColorYellow", "FBOutputColorNavy", "FBOutputColorBlue", "FBOutputColorTeal", "FBOutputColorCyan" };

        public enum EOutputColorColorProps
        {
            EOutputColorColorPropsMin = 0,
            RedValue = 0,
            GreenValue,
            BlueValue,
            EOutputColorColorPropsMax
        }
        /// <summary>
        /// Property names for the red, green and blue components, indexed by EOutputColorColorProps
        /// so that BlueValue (2) selects "BlueValue".
        /// </summary>
        public static string[] FONT_COLOR_COLOR_PROPS = { "RedValue", "GreenValue", "BlueValue" };


        /// <summary>
        /// A lone property name with no enum or table.
        /// </summary>
        public static string JOB_PER_PAGE_SET_NUM_PARAM_INIT = "FBPageNumberTextNum";

        public enum EPerPageSetIndexCount
        {
            EPerPageSetIndexCountMin = 0,
            Index1 = 0,
            Index2,
            EPerPageSetIndexCountMax
        }
        /// <summary>
        /// Index1 (0) and Index2 (1) select the two index count names.
        /// </summary>
        public static string[] PER_PAGE_SET_INDEX_COUNT = { "FBDocumentBindingEdgeIndexcount1", "FBDocumentBindingEdgeIndexcount2" };

        /// <summary>
        /// The line and character limits for tab text are unsigned, while the adjustment limits
        /// below are signed ints.
        /// </summary>
        public static uint TAB_MAX_LINES = 3;
        public static uint TAB_MAX_CHARS = 100;
        /// <summary>
        /// Adjustment limits come in min and max pairs: space above and below run 0 to 50, the gap
        /// 0 to 20, and the text position -10 to 10, the only range that allows negative values.
        /// </summary>
        public static int TAB_MIN_ADJUSTSPACEABOVE = 0;
        public static int TAB_MAX_ADJUSTSPACEABOVE = 50;
        public static int TAB_MIN_ADJUSTSPACEBELOW = 0;
        public static int TAB_MAX_ADJUSTSPACEBELOW = 50;
        public static int TAB_MIN_ADJUSTGAP = 0;
        public static int TAB_MAX_ADJUSTGAP = 20;
        public static int TAB_MIN_ADJUSTTEXTPOSITION = -10;
        public static int TAB_MAX_ADJUSTTEXTPOSITION = 10;

    }
}
