using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // filterpipeline.h
    //    IPrintReadStreamFactory
    //
    //    Hands out IPrintReadStream objects.
    // Clients of this interface must release the interface (using Marshal.ReleaseComObject()) when 
    // they are no longer using it.
    [ComImport]
    [Guid("ACB971E3-DF8D-4FC2-BEE6-0609D15F3CF9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPrintReadStreamFactory
    {
        void GetStream(out IPrintReadStream ppStream);
    }
}
