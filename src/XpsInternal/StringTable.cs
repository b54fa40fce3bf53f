// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace XpsInternal
{
    /// <summary>
    /// Holds no state: each member returns the same constant string on every call. Being internal,
    /// it can be reached only from inside its own assembly.
    /// </summary>
    internal static class StringTable
    {
        internal static string DecodedText01() { return "DecodedText01"; }
        internal static string DecodedText02() { return "DecodedText02"; }
        internal static string DecodedText03() { return "DecodedText03"; }
        internal static string DecodedText04() { return "DecodedText04"; }
        internal static string DecodedText05() { return "DecodedText05"; }
        internal static string DecodedText06() { return "DecodedText06"; }
        internal static string DecodedText07() { return "DecodedText07"; }
        internal static string DecodedText08() { return "DecodedText08"; }
        internal static string DecodedText09() { return "DecodedText09"; }
        internal static string DecodedText10() { return "DecodedText10"; }
        internal static string DecodedText11() { return "DecodedText11"; }
        internal static string DecodedText12() { return "DecodedText12"; }
        internal static string DecodedText13() { return "DecodedText13"; }
        internal static string DecodedText14() { return "DecodedText14"; }
        internal static string DecodedText15() { return "DecodedText15"; }
        internal static string DecodedText16() { return "DecodedText16"; }
        internal static string DecodedText17() { return "DecodedText17"; }
        internal static string DecodedText18() { return "DecodedText18"; }
        internal static string DecodedText19() { return "DecodedText19"; }
        internal static string DecodedText20() { return "DecodedText20"; }
        internal static string DecodedText21() { return "DecodedText21"; }
        internal static string DecodedText24() { return "DecodedText24"; }
        internal static string DecodedText26() { return "DecodedText26"; }
        internal static string DecodedText27() { return "DecodedText27"; }
        internal static string DecodedText28() { return "DecodedText28"; }
        internal static string ExtensionSeparator() { return "ExtensionSeparator"; }
        internal static string ImageContentText1() { return "ImageContentText1"; }
        internal static string ImageContentText2() { return "ImageContentText2"; }
        internal static string ImageContentText3() { return "ImageContentText3"; }
        internal static string NewUriFormat() { return "NewUriFormat"; }
        internal static string PageNumberError() { return "PageNumberError"; }
        internal static string PreservedContentType() { return "PreservedContentType"; }
        internal static string TempPathFormat() { return "TempPathFormat"; }
        internal static string ThumbnailRelationshipType() { return "ThumbnailRelationshipType"; }
        internal static string UnknownContentTypeText() { return "UnknownContentTypeText"; }
    }
}
