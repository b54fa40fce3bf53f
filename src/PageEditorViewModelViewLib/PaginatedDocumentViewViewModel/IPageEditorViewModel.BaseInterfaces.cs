using System.Collections.Generic;
using PageEditorLib;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
  /// <summary>
  /// This interface defines the data fields and action events 
  /// for the page editors MVC controller
  /// </summary>
  public partial interface IPageEditorViewModel :
    IPageEditorCommands, System.ComponentModel.INotifyPropertyChanged
  {
  }
}
