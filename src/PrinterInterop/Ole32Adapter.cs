using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.IO;

using WELTAREL.PrinterLib.Native;

namespace PrinterInterop
{
	/// <summary>
	/// Guts of the singleton implementation that provides native OLE stream interop functionality.
	/// </summary>
	internal sealed class Ole32Adapter : IOle32
	{
		// Singleton implementation...
		private Ole32Adapter()
		{
		}

		/// <summary>
		/// Created eagerly and shared by every caller.
		/// </summary>
		private static readonly Ole32Adapter instance = new Ole32Adapter();

		public static Ole32Adapter Instance
		{
			get { return instance; }
		}
		// ...Singleton implementation

		#region IOle32 Members

		/// <summary>
		/// Creates a stream object that uses an HGLOBAL memory handle to store the stream contents.
		/// This object is the OLE-provided implementation of the IStream interface.
		/// </summary>
		/// <param name="hGlobal"></param>
		/// <param name="fDeleteOnRelease"></param>
		/// <param name="ppstm"></param>
		/// <returns></returns>
		public int CreateStreamOnHGlobal(IntPtr hGlobal, bool fDeleteOnRelease, out System.Runtime.InteropServices.ComTypes.IStream ppstm)
		{
			return Ole32Native.CreateStreamOnHGlobal(hGlobal, fDeleteOnRelease, out ppstm);
		}

		public System.Runtime.InteropServices.ComTypes.IStream ToComStream(XmlDocument doc)
		{
			return Ole32Native.ToComStream(doc);
        }
		#endregion
	}
}


namespace PrinterInterop
{
	internal static class Ole32Native
	{
		[DllImport("ole32.dll")]
		public static extern int CreateStreamOnHGlobal(IntPtr hGlobal, bool fDeleteOnRelease, out System.Runtime.InteropServices.ComTypes.IStream ppstm);

		/// <summary>
		/// Returns a stream structure, from xmldocument.
		/// </summary>
		/// <param name="doc">xml document to copy into the stream.</param>
		/// <returns><c>IStream</c> interface pointer for the new stream object. </returns>
		public static unsafe System.Runtime.InteropServices.ComTypes.IStream ToComStream(XmlDocument doc)
		{
			System.Runtime.InteropServices.ComTypes.IStream stream;
			// With a zero handle and deleteOnRelease true, OLE allocates the memory and frees it
			// when the stream is released. A negative HRESULT means no stream was created.
			int result = CreateStreamOnHGlobal(IntPtr.Zero, true, out stream);
			if (result < 0) throw new System.InvalidOperationException(DevModeStructs.ElementNames.StreamCreationFailedMessage());
            MemoryStream mss = new MemoryStream();
			doc.Save(mss);

			int bytesWritten;
            // GetBuffer can be longer than the data, so Length is the byte count. The byte count
            // is written through a pointer to a stack local, which requires unsafe code.
            stream.Write(mss.GetBuffer(), (int)mss.Length, new IntPtr(&bytesWritten));
            // A short write throws rather than returning a truncated document.
            if (bytesWritten != mss.Length) throw new System.IO.InvalidDataException(DevModeStructs.ElementNames.StreamWriteIncompleteMessage());
			// Rewinds to the first byte so a reader starts at the beginning. The zero pointer
			// means the new position is not reported.
			stream.Seek(0, 0, System.IntPtr.Zero);
            return stream;
		}
	}
}
