using System.Linq;
using PageEditorSharedDataLib;
using System.Collections.ObjectModel;


namespace PageEditorLib
{
  /// <summary>
  /// This interface defines a container for badges.
  /// </summary>
  public interface IPageEditorBadgeContainer
  {
    /// <summary>
    /// Access to the collection of badge items. Notifies when collection is changed.
    /// </summary>
    ObservableCollection<IPrintSettingBadge> Badges { get; }

    /// <summary>
    /// Will return a badge matching the given groupID. If no match is found, null is returned.
    /// </summary>
    /// <param name="printSettingGroupId">Id for wanted badge.</param>
    /// <returns>Badge with matching Id, null if no match is found.</returns>
    IPrintSettingBadge GetBadge(string printSettingGroupId);

    /// <summary>
    /// Method for adding a badge to the container.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="badge">The badge that shall be added. Must not be null.</param>
    void AddBadge(IPrintSettingBadge badge);

    /// <summary>
    /// Method for removing a badge from the container.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="badge">The badge that shall be removed. Must not be null.</param>
    void RemoveBadge(IPrintSettingBadge badge);
  }


}
