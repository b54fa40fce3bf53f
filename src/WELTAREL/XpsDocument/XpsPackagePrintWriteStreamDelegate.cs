/*
 * Declares a callback that is handed a Stream to work with.
 */
using System.IO;

namespace WELTAREL.XpsDocument
{
    public delegate void PrintWriteStreamDelegate(Stream stream);
}
