/*
 * Read-model contracts for an XPS package as a tree. The document model gives the fixed document
 * sequence, which holds fixed documents by Uri, which in turn hold fixed pages by Uri. Each level
 * exposes print settings. Documents and pages return merged print tickets, while the sequence
 * returns its own ticket.
 */
using System;
using System.Xml;
using WELTAREL.PrintTicketLib.Settings;

namespace WELTAREL.XpsDocument
{
	public interface IXpsDocumentModel
	{
		IXpsFixedDocumentSequenceModel GetFixedDocumentSequence();
	}
	public interface IXpsFixedDocumentModel
	{
		Uri FixedDocumentUri
		{
			get;
		}

		IXpsPrintSettings Settings
		{
			get;
		}

		void AddFixedPage(Uri uri, IXpsFixedPageModel fixedPage);

		IXpsFixedPageModel GetFixedPage(Uri uri);

		XmlDocument GetMergedPrintTicket();
	}
	public interface IXpsFixedDocumentSequenceModel
	{
		IXpsPrintSettings Settings
		{
			get;
		}

		void AddFixedDocument(Uri uri, IXpsFixedDocumentModel fixedDocument);

		IXpsFixedDocumentModel GetFixedDocument(Uri uri);

		XmlDocument GetPrintTicket();
	}
	public interface IXpsFixedPageModel
	{
		GetXpsPackageReaderDelegate GetXpsReaderDelegate
		{
			get;
		}

		Uri FixedDocumentSequenceUri
		{
			get;
		}

		Uri FixedDocumentUri
		{
			get;
		}

		Uri FixedPageUri
		{
			get;
		}

		int VirtualPipelinePageNumber
		{
			get;
		}

		IXpsPrintSettings Settings
		{
			get;
		}

		XmlDocument GetMergedPrintTicket();
	}
}
