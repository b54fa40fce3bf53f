/*
 * Wraps OLE stream creation: a COM IStream over global memory, or one built from an XmlDocument.
 */
using System;
using System.Xml;

namespace WELTAREL.PrinterLib.Native
{
    public interface IOle32
    {
        int CreateStreamOnHGlobal(IntPtr hGlobal, bool fDeleteOnRelease, 
            out System.Runtime.InteropServices.ComTypes.IStream ppstm);

        System.Runtime.InteropServices.ComTypes.IStream ToComStream(XmlDocument doc);
    }
}
