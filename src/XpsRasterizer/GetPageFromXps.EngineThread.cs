using System;
using System.IO;

using System.Drawing;
using System.Threading;
using System.Runtime.InteropServices;
using EmperorCOMLib;

namespace XpsRasterizer
{
    public partial class SampleRasterizer
    {
	// The rest of GetPageFromXps: the engine thread, reading the engine's output, and releasing
	// the engine, the thread and the transfer buffer.
	internal partial class GetPageFromXps
	{
		#region RunEmperorRipForXPS
		/// <summary>
		/// Body of the rendering thread: hands the PJL text and the whole XPS stream to the engine,
		/// which renders the page. isThreadFinished tells the reading side that no more output
		/// will come.
		/// </summary>
		void RunEmperorRipForXPS(object threadData)
		{
			try
			{
				ThreadParams param = (ThreadParams)threadData;
				param.emp.BeginJob(param.pjl);

				byte[] xpsBuffer = new byte[sizeGetPageMemory];
				int len;
				param.xps.Seek(0, SeekOrigin.Begin);
				while ((len = param.xps.Read(xpsBuffer, 0, xpsBuffer.Length)) > 0)
				{
					param.emp.WriteXps(xpsBuffer, len);
				}
				param.emp.EndJob();
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.Message);
			}
			finally
			{
				Volatile.Write(ref isThreadFinished, true);
			}
		}
		#endregion

		#region read
		/// <summary>
		/// Reads the bitmap header the engine writes first. imageSize is the number of image lines
		/// still to be read, and the page size is the one the engine found in the package.
		/// </summary>
		void ReadXPSRipHeader()
		{
			MemoryStream ms = new MemoryStream();
			if (ReadRipData(ms, 0, BmpHeader.sizeofBMPHeader) < BmpHeader.sizeofBMPHeader)
			{
				throw new ApplicationException("XPS rip header is not found");
			}
			header = new BmpHeader(ms.ToArray());
			imageSize = (int)header.height;

			int pageWidth, pageHeight;
			emp.GetPageSize(out pageWidth, out pageHeight);
			_xpsPageSize = new Size(pageWidth, pageHeight);
		}

		/// <summary>
		/// Copies size bytes of the engine's output into ms, through the unmanaged buffer and the
		/// managed array bytes starting at offset. It waits while the engine thread still runs and
		/// returns fewer bytes only when the engine has stopped.
		/// </summary>
		int ReadRipData(MemoryStream ms, int offset, int size)
		{
			int readTotal = 0;
			while (readTotal < size)
			{
				// The flag is read before the engine, so output written just before the thread
				// ended is still read.
				bool finished = Volatile.Read(ref isThreadFinished);
				int readSize = emp.ReadImage(threadGetPageMemory, Math.Min(size - readTotal, bytes.Length - offset));
				if (readSize > 0)
				{
					Marshal.Copy(threadGetPageMemory, bytes, offset, readSize);
					ms.Write(bytes, offset, readSize);
					readTotal += readSize;
				}
				else if (finished)
				{
					break;
				}
				else
				{
					Thread.Sleep(1);
				}
			}
			return readTotal;
		}
		#endregion

		#region release
		/// <summary>
		/// The engine and the thread are released only on Dispose; the unmanaged buffer also from
		/// the finalizer.
		/// </summary>
		void Dispose(bool disposing)
		{
			if (isDispose)
			{
				return;
			}
			if (disposing)
			{
				ReleaseThread();
				ReleaseEMP();
			}
			if (threadGetPageMemory != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(threadGetPageMemory);
				threadGetPageMemory = IntPtr.Zero;
			}
			isDispose = true;
		}

		/// <summary>
		/// Gives the thread a second to return; a thread still feeding the engine after that, when
		/// nothing reads its output any more, is stopped.
		/// </summary>
		void ReleaseThread()
		{
			if (XpsRendering != null)
			{
				if (XpsRendering.IsAlive && !XpsRendering.Join(1000))
				{
					XpsRendering.Abort();
				}
				XpsRendering = null;
			}
		}

		void ReleaseEMP()
		{
			if (emp != null)
			{
				if (Marshal.IsComObject(emp))
				{
					Marshal.ReleaseComObject(emp);
				}
				emp = null;
			}
		}
		#endregion
	}
    }
}
