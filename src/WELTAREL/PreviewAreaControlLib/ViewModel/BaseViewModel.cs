/*
 * Base for preview area view models that report property changes to WPF bindings.
 */
using System.ComponentModel;

namespace WELTAREL.PreviewAreaControlLib.ViewModel
{
    public abstract class BaseViewModel: INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps the null check and the call on the same delegate, even if a
            // handler unsubscribes in between.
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
