/*
 * Disposable source of XPS data that hands out package readers and writers and reports emptiness
 * and write-lock state.
 */
using System;
using System.Windows.Xps.Packaging;
using System.IO.Packaging;

namespace WELTAREL.XpsDocument
{
    public interface IXpsData : IDisposable
    {
        IXpsPackageReader GetXpsPackageReader();

        IXpsPackageWriter GetXpsPackageWriter();

        bool IsEmpty { get; }

        bool IsLockedReadOnly { get; }

        bool IsWriteSessionAvailable { get; }
    }
}
