using System;
using System.Windows;
using System.Xml;
using System.IO.Packaging;
using System.Windows.Xps.Packaging;
using WELTAREL.XpsDrv.Interop.Imports;
using WELTAREL.XpsDocument;

namespace PageEditorLib
{
  /// <summary>
  /// The interface defines what is needed by the bridge between the page editor and the xps writing
  /// library.
  /// </summary>
  /// <remarks>
  /// As of 2012-07-19 there are no events!
  /// </remarks>
  public interface IPageEditorXpsPackageBridge
  {
    /// <summary>
    /// Gets the print ticket to show to the user.
    /// </summary>
    /// <returns>The intended show print ticket. If no job print ticket could be created "AutoPrintTicket will be retuend".</returns>
    XmlDocument GetJobPrintTicket();

    /// <summary>
    /// Gets the print ticket defined by the given page uri.
    /// </summary>
    /// <returns>The intended show print ticket. If no print ticket could be created "AutoPrintTicket will be retuend".</returns>
    XmlDocument GetPagePrintTicket(Uri pageUri);

    /// <summary>
    /// Sets the job level print ticket.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="pt">Print ticket in xmldocument form. Note 'pt' will not be validated inside method.</param>
    void SetJobPrintTicket(XmlDocument pt);

    /// <summary>
    /// Sets the print ticket for the defined page uri.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="pageUri">Page uri identifying the XPS source to change print ticket for. This must start with the source uri.</param>
    /// <param name="pt">Print setting in XML document form. Note 'pt' will not be validated inside method.</param>
    void SetPagePrintTicket(Uri pageUri, XmlDocument pt);

    /// <summary>
    /// Sets the page to be marked as deleted.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="pageUri">Page uri identifying the XPS source to change print ticket for. This must start with the source uri.</param>
    void DeletePage(Uri pageUri);

    /// <summary>
    /// Sets the page to be marked as undeleted.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="pageUri">Page uri identifying the XPS source to change print ticket for. This must start with the source uri.</param>
    void UndeletePage(Uri pageUri);
  }
}
