/*
 * Adapts an IXpsPackageReader to the part iterator and part reader interfaces used for
 * rasterization. FixedPagePartIterator lists one fixed page's print ticket and resource URIs
 * together with their content types. XpsPartStreamReader opens a part stream from a URI string.
 * RasterizedImage carries an image size and stream as given. PackageSession gets a reader from a
 * delegate and calls Open while the page URI is set.
 */
using System;
using System.IO;
using WELTAREL.Rasterizer.XpsUtilities;


namespace XpsPackages
{
	// xps part列挙処理定義
	//
	// output:
	// uri	: resource location uri
	// contentType	: content type of part
	internal class FixedPagePartIterator	: IXpsPartIterator
	{
		WELTAREL.XpsDocument.IXpsPackageReader m_reader;
		
		Uri[] m_partUris;
		int m_index;
		
		public FixedPagePartIterator( WELTAREL.XpsDocument.IXpsPackageReader xpspackagereader, Uri fixedpageuri	) 
		{
			int i = 0;
			
			m_reader = xpspackagereader;
			m_index = 0;
			
			// get partUri list
			Uri printTicketUri = xpspackagereader.GetPrintTicketUri(fixedpageuri);
			if( printTicketUri != null )
			{
				// add printticket
				i++;
			}
			Uri [] partUriArray =  xpspackagereader.GetFixedPageResourceUriList(fixedpageuri);
			if( partUriArray != null && partUriArray.Length > 0 )
			{
				i += partUriArray.Length;
			}
			
			// Sized for the print ticket, if any, plus every resource. With a ticket and three
			// resources it holds 4 URIs: the ticket at index 0 and the resources at 1 to 3. With
			// neither, it is empty and IsDone is true at once.
			m_partUris = new Uri[ i ];
			
			int k = 0;
			// add printticket
			if( printTicketUri != null )
			{
				m_partUris[ 0 ] = printTicketUri;
				k++;
			}

			// add resources
			if( partUriArray != null )
			{
				foreach( Uri partUri in partUriArray )
				{
					m_partUris[k] = partUri;
					k++;
				}
			}
			
		}
		
		public void Reset() 
		{
			m_index = 0;
		}
		
		/// <summary>
		/// Call this only while IsDone is false, since past the end the array index throws; the
		/// content type is looked up from the reader on each call.
		/// </summary>
		public void Current( out string uri, out string contenttype ) 
		{
			Uri partUri = m_partUris[m_index];

			uri = partUri.ToString();
			contenttype = m_reader.GetContentType(partUri);
		}
	
		public bool IsDone() 
		{
			if( m_index >= m_partUris.Length )
			{
				return true;
			}
			return false;
		}

		public void Next() 
		{
			m_index++;
		}

		/// <summary>
		/// This overload is not supported and always throws.
		/// </summary>
		public void  Current(out string pUri, out IntPtr ppXpsPart)
		{
			throw new NotSupportedException();
		}
	}
	
	
	// xps part証取得処理定義
	internal class XpsPartStreamReader	: IXpsPartReader
	{
		WELTAREL.XpsDocument.IXpsPackageReader m_reader;
		
		public XpsPartStreamReader( WELTAREL.XpsDocument.IXpsPackageReader xpspackagereader ) 
		{
			m_reader = xpspackagereader;
		}
		
		public Stream GetStream( string Uri )
		{
			// RelativeOrAbsolute accepts both relative part names and full URIs; the encoding the
			// reader reports is discarded.
			Uri partUri = new System.Uri( Uri, System.UriKind.RelativeOrAbsolute );
			
			string encodingstring;
			return m_reader.GetStream( partUri, out encodingstring );
		}
	}
}


namespace Imaging
{

	// OpenXpsDocument.GetPageInfo()の戻り値(プレビュー画像情報)
	internal class RasterizedImage	: XpsRasterizer.IXpsRasterizeImage
	{
		System.Drawing.Size m_size;
		System.IO.Stream m_stream=null;
		
		public System.Drawing.Size ImageSize
		{
			get 
			{
				return m_size;
			}
		}
		public Stream imageStream
		{
			get
			{
				return m_stream;
			}
		}
		
		public RasterizedImage( System.Drawing.Size imagesize, Stream imagestream) 
		{
			m_stream = imagestream;
			m_size = imagesize;
		}
	}

}

// IDisposableを継承している理由は、不要に使われて警告が出たのを抑止するため。
// しかし、このクラスはやっつけ仕事で IXpsPackageReaderのDisposeを　Package の Disposeメソッドでまとめて面倒を見ているため問題が発生しないかもしれない。
// メモリーリーク要因ファイル名 XpsFixedPageViewer.cs を参照
namespace XpsPackages
{

	internal partial class PackageSession : IDisposable
	{
		WELTAREL.XpsDocument.GetXpsPackageReaderDelegate xpspackage_delegate;
		
		WELTAREL.XpsDocument.IXpsPackageReader m_xpspackagereader;
		
		Uri m_uri;
		
		System.IO.Stream m_stream= null;
		
		System.IO.Packaging.Package m_package;
		
		public System.IO.Packaging.Package Package
		{
			get
			{
				return m_package;
			}
		}
		
		Uri m_pacakgeuri;

		public System.Uri PackageUri
		{
			get
			{
				return m_pacakgeuri;
			}
		}
		
		bool m_disposed = false;
		
		public PackageSession( WELTAREL.XpsDocument.GetXpsPackageReaderDelegate getXpsPackageReader, System.Uri fixedPageUri )
		{
			xpspackage_delegate = getXpsPackageReader;
			// The reader is fetched from the delegate once per session.
			m_xpspackagereader = xpspackage_delegate();
			// Xps File URI
			m_uri = fixedPageUri;
			Open();
			
			// m_uri holds the page URI only for the Open call and is null afterward.
			m_uri = null;
		}
		
		
		public void Dispose()
		{
			Dispose(true);
		}
	}
}
