/*
 * Finds a customisation file, either next to the executing assembly or at a given path, and opens
 * it through CustomizePackage. Its stream is deserialised as PrvCst into one static field, and
 * GetPrvCstData returns that field. The state is shared by every caller. GetPrvCstData returns
 * null until an initialise call has found an existing file, and a later call replaces the data
 * only when its own file exists.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
 
namespace WELTAREL.PrinterLib.Customize
{
	public class PrvCstFactory
	{
		private static string prvCustomDefaultPath = "";
		private static PrvCst prvCustomData;

		public static void InitializePrvCstDataDefault()
		{
			string Binding = Assembly.GetExecutingAssembly().CodeBase;
			UriBuilder Driverdatapath = new UriBuilder(Binding);
			// CodeBase is a file URI, so its path is unescaped (for example %20 back to a space)
			// before the directory is taken.
			string Filepath = Path.GetDirectoryName(Uri.UnescapeDataString(Driverdatapath.Path));
			prvCustomDefaultPath = Path.Combine(Filepath, DevModeStructs.ElementNames.PrvCstFileName());

			if (File.Exists(prvCustomDefaultPath))
			{
				readPrvCst();
			}
		}

		public static void InitializePrvCstData(string prvCstFilePath)
		{
			prvCustomDefaultPath = prvCstFilePath;

			if (File.Exists(prvCustomDefaultPath))
			{
				readPrvCst();
			}
		}

		private static void readPrvCst()
		{
			ICustomizeReader reader = CustomizePackage.GetReader(prvCustomDefaultPath);
			ReadPrvCst(reader.Stream);
		}

		private static void ReadPrvCst(Stream prvStream)
		{
			XmlSerializer mySerializer = new XmlSerializer(typeof(PrvCst));
			prvCustomData = (PrvCst)mySerializer.Deserialize(prvStream);

			// The stream is rewound after deserialisation so the same bytes can be loaded again,
			// with external resolution turned off.
			prvStream.Seek(0, SeekOrigin.Begin);
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(prvStream);
		}

		public static PrvCst GetPrvCstData()
		{
			return prvCustomData;
		}
	}
}
