using System;
using System.Xml.Serialization;

namespace WELTAREL.PrinterLib.Customize
{
	[Serializable()]
	public class PrintPreview
	{
		/// <summary>
		/// Serialized as the version attribute of the PrintPreview element.
		/// </summary>
		String version;		// Customize.xsd + version
		/// <summary>
		/// Customize.xsd version string		
		/// </summary>
		/// <remarks>Date format of this string is 2008Sep30.</remarks>
		/// <example>&lt;PrintPreview version="2008Sep30"&gt;</example>
		[XmlAttribute()]
		public string Version
		{
			get { return this.version; }
			set { this.version = value; }
		}
	}
}
