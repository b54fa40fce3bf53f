/*
 * Base for job list view models; derived classes call OnPropertyChanged with a property's name
 * after changing it.
 */
using System.ComponentModel;

namespace WELTAREL.PrintPreviewApp.JobListArea.ViewModel
{
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps the checked delegate and the invoked one identical.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        #endregion
    }
}
