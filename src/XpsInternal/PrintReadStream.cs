/*
 * A read cursor over a shared stream. Each instance keeps its own offset and, under a lock shared
 * with the other cursors, seeks the stream to that offset before every read, so several cursors
 * can read one stream independently.
 */
using System;
using System.Runtime.InteropServices;

using System.IO;

using System.Windows.Markup;
using WELTAREL.XpsDocument;

namespace XpsInternal
{
  internal class  PrintReadStream :  IPrintReadStream
    {
        private Stream  _stream;
        private long   _offset;

        private object _objlock;


        public PrintReadStream(Stream   stream, object streamlock )
        {
            _stream = stream;
            _objlock  = streamlock;
            _offset = 0;
        }

        /// <summary>
        /// Origin 0 counts from the start, 1 from the current offset and any other value from the
        /// end. Only the offset changes, and the new value is written to plibNewPosition when that
        /// pointer is set.
        /// </summary>
        public void Seek(long dlibMove, UInt32 dwOrigin, IntPtr plibNewPosition)
        {
            if (dwOrigin == 0)
            {
                _offset = dlibMove;
            }
            else if (dwOrigin == 1)
            {
                _offset += dlibMove;
            }
            else
            {
                _offset = _stream.Length + dlibMove;
            }
            if (plibNewPosition != IntPtr.Zero)
            {
                
                Marshal.WriteInt64(plibNewPosition, System.Convert.ToInt64(_offset));
            }
        }

        public void ReadBytes(IntPtr pvBuffer, UInt32 cbRequested, out UInt32 pcbRead, out bool pbEndOfFile)
        {
            BinaryReader br;
            byte[] byteArray ;
            lock (_objlock)
            {
                _stream.Seek(_offset, SeekOrigin.Begin);
                br = new BinaryReader(_stream);
                // Reads at most what remains. Example: with length 10, offset 7 and 5 bytes
                // requested, it reads 3 bytes, the offset becomes 10, and end of file is true.
                if (_stream.Length - _offset >= cbRequested)
                {
                    byteArray = br.ReadBytes(System.Convert.ToInt32(cbRequested));
                }
                else
                {
                    byteArray = br.ReadBytes(System.Convert.ToInt32(_stream.Length - _offset));
                }
            }
            pcbRead = System.Convert.ToUInt32(byteArray.Length);
            _offset += pcbRead;
            Marshal.Copy(byteArray, 0, pvBuffer, System.Convert.ToInt32(pcbRead));
            if (_stream.Length > _offset)
            {
                pbEndOfFile = false;
            }
            else
            {
                pbEndOfFile = true;
            }
        }
    }
}
