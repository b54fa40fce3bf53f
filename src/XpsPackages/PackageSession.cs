using System;
using System.IO;
using System.IO.Packaging;

namespace XpsPackages
{
	// The rest of PackageSession: Open copies the fixed page and its resource parts from the
	// session's reader into a package of its own and registers that package in the PackageStore,
	// so pack URIs made from PackageUri resolve to it; Dispose removes and closes the package and
	// closes the reader.
	internal partial class PackageSession
	{
		void Open()
		{
			m_stream = new MemoryStream();
			m_package = Package.Open(m_stream, FileMode.Create, FileAccess.ReadWrite);

			CopyPart(m_uri);
			Uri[] resourceUris = m_xpspackagereader.GetFixedPageResourceUriList(m_uri);
			if (resourceUris != null)
			{
				foreach (Uri resourceUri in resourceUris)
				{
					CopyPart(resourceUri);
				}
			}

			// Each session gets its own package URI, so two sessions on the same page do not meet
			// in the PackageStore.
			m_pacakgeuri = new Uri("memorystream://" + Guid.NewGuid().ToString("N") + ".xps");
			PackageStore.AddPackage(m_pacakgeuri, m_package);
		}

		void CopyPart(Uri partUri)
		{
			string contentType;
			using (Stream source = m_xpspackagereader.GetStream(partUri, out contentType))
			{
				PackagePart part = m_package.CreatePart(partUri, contentType);
				using (Stream destination = part.GetStream(FileMode.Create, FileAccess.Write))
				{
					source.CopyTo(destination);
				}
			}
		}

		void Dispose(bool disposing)
		{
			if (m_disposed)
			{
				return;
			}
			if (disposing)
			{
				if (m_package != null)
				{
					PackageStore.RemovePackage(m_pacakgeuri);
					m_package.Close();
					m_package = null;
				}
				if (m_stream != null)
				{
					m_stream.Dispose();
					m_stream = null;
				}
				if (m_xpspackagereader != null)
				{
					m_xpspackagereader.CloseReader();
					m_xpspackagereader = null;
				}
			}
			m_disposed = true;
		}
	}
}
