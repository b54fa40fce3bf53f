/*
 * Drives the Emperor RIP COM object to render one XPS stream into BMP output, returned either as a
 * whole page or in bands. The public constructor runs three steps in order: it creates the RIP
 * object, starts a background thread that runs RunEmperorRipForXPS with a ThreadParams bundle, and
 * then reads the BMP header. If a step fails, the constructor releases what the earlier steps
 * acquired and leaves header null. GetPageImage and GetBandImage both need that header and consume
 * the imageSize counter as they read. Dispose and the finalizer both go through Dispose(bool).
 */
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
	// present encapsulates access to the rip
	internal partial class GetPageFromXps : IDisposable
	{
		/// <summary>
		/// Unmanaged block of sizeGetPageMemory bytes that the private constructor allocates
		/// alongside the managed array bytes, which has the same length.
		/// </summary>
		IntPtr threadGetPageMemory = System.IntPtr.Zero;
		byte[] bytes;

		const int sizeGetPageMemory = 65536;          // the length of resgetpagereader
		bool isDispose;

		IEmperorRIP emp;
		Thread XpsRendering;

		bool isThreadFinished;
		BmpHeader header;
		/// <summary>
		/// Amount still to be read. GetPageImage treats any positive value as pending data and then
		/// resets it to zero. GetBandImage caps each band's line count by it and subtracts the
		/// lines requested, so there it counts rows.
		/// </summary>
		int imageSize;
		Size _xpsPageSize= Size.Empty;
        
        /// <summary>
        ///  PrivateConsructor クラスのプライベート コンストラクタ 
        /// </summary>
		private GetPageFromXps()
		{
			// Both buffers are allocated for every instance before the public constructor's body
			// runs, so they exist even on its early-return paths.
			bytes = new byte[sizeGetPageMemory];
			threadGetPageMemory = Marshal.AllocHGlobal(bytes.Length);
			isThreadFinished = false;
		}

        /// <summary>
        /// GetPageFromXps クラスのコンストラクタ 
        /// XPSストリームの入力&レンダリング
        /// </summary>
		public GetPageFromXps(System.IO.Stream xpsStream,string pjlString)
            :this()
		{
            // A null stream returns before any RIP object or thread exists, so header stays null
            // and both image methods later throw.
            if (xpsStream == null)
            {
                System.Console.WriteLine("XPSが入力されていないのでリターンさせます。");
                return ;
            }
			try
			{
				emp = new EmperorRIPClass();
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.Message);
                System.Console.WriteLine("EMPERORCOMLIB取得失敗のためリソースを解放して終了します");
                ReleaseEMP();
				return;
			}

			try
			{
				XpsRendering = new Thread(RunEmperorRipForXPS);
				// A background thread does not keep the process alive if rendering is still
				// running when the foreground threads end.
				XpsRendering.IsBackground = true;

                ThreadParams threadData = new ThreadParams(emp, xpsStream, pjlString);
				XpsRendering.Start(threadData);
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.Message);
				System.Console.WriteLine("スレッド起動失敗のためリソースを解放して終了します");
				ReleaseThread();
                ReleaseEMP();
				return;
			}
			
			try
			{
				// If the header cannot be read, header is cleared and the thread and RIP object
				// are released; the object is still constructed, but GetPageImage and GetBandImage
				// will throw.
				ReadXPSRipHeader();
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.Message);
				System.Console.WriteLine("ReadXPSRipHeader失敗のためリソースを解放して終了します");
				if (header != null){
					header = null;
				}
                ReleaseThread();
                ReleaseEMP();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Runs only when Dispose was never called, because Dispose suppresses finalization; it
		/// passes false to Dispose(bool).
		/// </summary>
		~GetPageFromXps()
		{
			Dispose(false);
		}
		#region workmethod
        /// <summary>
        /// XpsPageSize
        /// </summary>
		public Size xpsPageSize
		{
			get
			{
				return _xpsPageSize;
			}
		}

		/// <summary>
		/// Builds a BMP stream positioned at 0: the header is written first, then header.imageSize
		/// bytes of pixels are appended by ReadRipData. A short read throws. Because imageSize is
		/// reset to zero, a second call returns an empty stream.
		/// </summary>
		public System.IO.Stream GetPageImage()
		{
            if (header == null)
            {
                ApplicationException ex = new ApplicationException("header is not found");
                throw ex;
            }
			MemoryStream ms = new MemoryStream();
			if (imageSize > 0)
			{
				header.Write(ms);
				if (ReadRipData(ms, 0, (int)header.imageSize) < header.imageSize)
				{
					ApplicationException ex = new ApplicationException("XPS rendering by RIP is failed");
					throw ex;
				}

				ms.Seek(0, SeekOrigin.Begin);
                imageSize = 0;
            }
			return ms;
		}

		/// <summary>
		/// Returns the next band as a standalone BMP, or null once imageSize is zero or below.
		/// Example: imageSize 1000 with readLines 256 gives bands of 256, 256, 256 and then 232
		/// lines. Each band's body is its line count times widthBytes.
		/// </summary>
		public System.IO.Stream  GetBandImage(uint readLines)
		{
            if (header == null)
            {
                ApplicationException ex = new ApplicationException("header is not found");
                throw ex;
            }

			MemoryStream ms = null;
			if (imageSize > 0)
			{
				ms = new MemoryStream();
                int bandingLines = Math.Min(imageSize, (int)readLines);
				// The height setter also recomputes biSizeImage and the offsets, so the header
				// written next describes only this band.
				header.height = (uint)bandingLines;
                header.Write(ms);
                int bandingBodySize = bandingLines * (int)header.widthBytes;
				if (ReadRipData(ms, 0, bandingBodySize) < bandingBodySize)
				{
					ApplicationException ex = new ApplicationException("XPS rendering by RIP is failed");
					throw ex;
				}

				ms.Seek(0, SeekOrigin.Begin);
				// The full request is subtracted, so after the last, shorter band the counter
				// drops below zero (232 - 256 = -24 in the example), and that also ends the
				// sequence.
				imageSize -=(int) readLines;
			}
			return ms;
		}
		#endregion
		#region RunEmperorRipForXPS
		/// <summary>
		/// Packs the RIP object, XPS stream and PJL text into the single object argument that
		/// Thread.Start accepts; the two-argument constructor leaves pjl null.
		/// </summary>
		internal struct ThreadParams
		{
			public IEmperorRIP emp;
			public Stream xps;
			public string pjl;

            public ThreadParams(IEmperorRIP emp_, Stream xps_, string pjl_)
			{
				emp = emp_;
				xps = xps_;
				pjl = pjl_;
            }

            public ThreadParams(IEmperorRIP emp_, Stream xps_)
			{
				emp = emp_;
				xps = xps_;
				pjl = null;
			}
		}
		#endregion
    }
    }
}
