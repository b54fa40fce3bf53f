using System.ComponentModel;

namespace PageEditorViewModels
{
    // The change notifications of the logical page view model.
    internal partial class LogicalPageViewModel
    {
        // raises PropertyChanged for the named property of this view model.
        private void OnPropertyChanged(string propertyName)
        {
            if (m_PropertyChanged != null)
            {
                m_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        // passes a property change of the page model on as a change of this view model.
        private void PageChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
    }
}
