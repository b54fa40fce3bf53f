/*
 * Gives access to customization data as a Stream; the reader is disposable.
 */
using System;
using System.IO;

namespace WELTAREL.PrinterLib.Customize
{
    public interface ICustomizeReader : IDisposable 
    {
        Stream Stream { get;}
    }
}
