using System.Xml;

namespace PageEditorSharedDataLib
{
  /// <summary>
  /// This interface defines a print ticket for print setup retrieval.
  /// </summary>
  public interface IKmPrintTicket
  {
    /// <summary>
    /// Get and set the print ticket. 
    /// Implementation to evaluate what kind of pt is provided (type and scope) and save it to
    /// 'itself'.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <value>The print ticket of the print setting tool.</value>
    XmlDocument PrintTicket { get; set; }

    /// <summary>
    /// Method for getting the full PrintTicket with job, document and page information.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="getPageNumberMethod">Method for getting page numbers for the third party
    /// implementation.</param>
    /// <returns>The resulting print ticket including all levels if allowed by the printer.</returns>
    XmlDocument GetResultingPrintTicket(IPaginatedDocumentSearcher getPageNumberMethod);

    /// <summary>
    /// Container for page information.
    /// </summary>
    IPageLevelSettingsContainer PageLevelSettingsContainer { get; }
  }
}
