using System;
using System.Runtime.InteropServices;

namespace WELTAREL.PrinterLib
{
    /// <summary>
    /// The winspool DRIVER_INFO_3 structure that GetPrinterDriver fills at level 3. The
    /// dependent files are a list of null-terminated strings ending with an empty one, so that
    /// field is kept as a pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct DRIVER_INFO_3
    {
        public uint cVersion;
        public string pName;
        public string pEnvironment;
        public string pDriverPath;
        public string pDataFile;
        public string pConfigFile;
        public string pHelpFile;
        public IntPtr pDependentFiles;
        public string pMonitorName;
        public string pDefaultDataType;
    }
}
