using System;
using System.Runtime.InteropServices;

namespace WELTAREL.PrinterLib.PrinterStatus
{
    /// <summary>
    /// Header the driver interface library writes for the input tray query (function 0x202).
    /// A dwSize of 0 means there is no entry array; otherwise IntraySettingInfo points to
    /// dwListNum TrayPaperSettings entries, dwSize_IntraySettingListInfo bytes apart, allocated
    /// with CoTaskMemAlloc.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct TrayListHeader
    {
        public uint dwSize;
        public uint dwListNum;
        public uint dwSize_IntraySettingListInfo;
        public IntPtr IntraySettingInfo;
    }

    /// <summary>
    /// Header of the custom paper query (function 0x214): dwListNum DuplexPaperEntry entries,
    /// dwSize_CustomMediaTypeInfo bytes apart.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CustomMediaTypeListHeader
    {
        public uint dwSize;
        public uint dwListNum;
        public uint dwSize_CustomMediaTypeInfo;
        public IntPtr CustomMediaTypeInfo;
    }

    /// <summary>
    /// Header of the half paper query (function 0x215): dwListNum HalfPaperSizeInfo entries,
    /// dwSize_HalfPaperListInfo bytes apart.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct HalfPaperListHeader
    {
        public uint dwSize;
        public uint dwListNum;
        public uint dwSize_HalfPaperListInfo;
        public IntPtr HalfPaperInfo;
    }

    /// <summary>
    /// Header of the display name queries (functions 0x211 to 0x213): dwListNum DisplayNameInfo
    /// entries, dwSize_DisplayNameListInfo bytes apart.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DisplayNameListHeader
    {
        public uint dwSize;
        public uint dwListNum;
        public uint dwSize_DisplayNameListInfo;
        public IntPtr DisplayNameInfo;
    }

    /// <summary>
    /// One option name with its display name; the strings are sized like the option names of
    /// the other driver entries.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct DisplayNameInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strOption;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strDisplayName;
    }
}
