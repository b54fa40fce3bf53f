/*
 * Declares three native-layout records for passing tray paper settings, full-to-half paper size
 * pairs and two-sided paper pairings between managed code and unmanaged memory. Fields are laid
 * out in declaration order, with strings stored inline as fixed-length character arrays, so the
 * field order and each SizeConst must match the native definition.
 */
namespace DevModeStructs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct TrayPaperSettings
    {
        /// <summary>
        /// SizeConst counts characters including the terminating null, so at most 31 characters of
        /// the tray name survive marshaling and longer values are truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string strInTrayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strInTrayOption;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strPaperSizeOption;
        public int iPaperSizeWidth;
        public int iPaperSizeHeight;
        /// <summary>
        /// Enum fields marshal as their underlying 32-bit int, so each takes four bytes in the
        /// layout.
        /// </summary>
        public Orientation eOrient;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strMediaTypeOption;
        public MediaWeightKind eMediaWeight;
        public MediaColorKind eMediaColor;
        public PrePunchedKind eMediaPrePunched;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct HalfPaperSizeInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strPaperSizeOption;
        public int iPaperSizeWidth;
        public int iPaperSizeHeight;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strHalfPaperSizeOption;
        public int iHalfPaperSizeWidth;
        public int iHalfPaperSizeHeight;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct DuplexPaperEntry
    {
        public int iListNo;
        public int iPaperID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strOption;
        public int i2ndPaperID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string str2ndSideOption;
    }
}
