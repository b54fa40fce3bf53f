/*
 * Holds the content-type and relationship-type strings that createPackage uses to label parts and
 * to link print tickets and page resources.
 */
namespace XpsRasterizer
{
	public partial class SampleRasterizer
	{
		internal struct ContentTypes
		{
			public const string Obfuscated = "application/vnd.ms-package.obfuscated-opentype";
			public const string PrintTicket = "application/vnd.ms-printing.printticket+xml";
		}

		internal struct RelationshipTypes
		{
			public const string PrintTicket = "http://schemas.microsoft.com/xps/2005/06/printticket";
			public const string Resource = "http://schemas.microsoft.com/xps/2005/06/required-resource";
		}
	}
}
