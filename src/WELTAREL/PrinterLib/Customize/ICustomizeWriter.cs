/*
 * Collects four kinds of customization content, each accepted as a string or a Stream, then
 * finishes with Close; the writer is also disposable.
 */
using System;
using System.IO;

namespace WELTAREL.PrinterLib.Customize
{
    public interface ICustomizeWriter : IDisposable 
    {
        void AddPrvOption(string source);

        void AddPrvOption(Stream source);

        void AddPrvCap(string source);

        void AddPrvCap(Stream source);
            
        void AddPrvVersion(string source);

        void AddPrvVersion(Stream source);

        void AddPrvCst(string source);

        void AddPrvCst(Stream source);

        void Close();
    }
}
