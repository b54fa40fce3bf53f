/*
 * Receives bytes from native code and writes them to a stream. That is either a temporary file
 * stream handed to a delegate on Close, or a caller's stream that Close rewinds to the start.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

using System.Windows.Markup;
using WELTAREL.XpsDocument;

namespace XpsInternal
{
    internal  class PrintWriteStreamAdapter : IPrintWriteStream
    {
        private Stream _stream;
        private PrintWriteStreamDelegate _output;  //out delegate

        private GCHandle _handle;


        public PrintWriteStreamAdapter(
                PrintWriteStreamDelegate writestream)
        {
            _stream = TempFileStream.Create(); //temp file stream
            _output = writestream;
            // The GCHandle keeps this adapter reachable until Close frees it, so Close must run
            // exactly once and no call may follow it.
            _handle = GCHandle.Alloc(this);
        }

        public PrintWriteStreamAdapter(
              Stream stream)
        {
            _stream = stream;
            _handle = GCHandle.Alloc(this);
        }
        #region  IPrintWriteStream メンバ
        public void WriteBytes(IntPtr pvBuffer, UInt32 cbBuffer, out UInt32 pcbWritten)
        {
            // Copies the whole native buffer into managed memory and reports all cbBuffer bytes as
            // written.
            byte[] managedArray = new byte[cbBuffer];
            Marshal.Copy(pvBuffer, managedArray, 0, managedArray.Length);
            _stream.Write(managedArray, 0, managedArray.Length);
            pcbWritten = cbBuffer;
        }

        public void Close()
        {
            
            if (_output != null)
            {
                _output(_stream);

            }
            else
            {
                _stream.Seek(0, System.IO.SeekOrigin.Begin);
            }
            _stream = null;
            _handle.Free();

        }

        #endregion

    }
}
