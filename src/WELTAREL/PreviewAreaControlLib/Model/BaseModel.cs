using System.ComponentModel;

namespace WELTAREL.PreviewAreaControlLib.Model
{
    /// <summary>
    /// Base Model that implements INotifyPropertyChanged
    /// </summary>
    public abstract class BaseModel: INotifyPropertyChanged
    {
        /// <summary>
        /// Subscribers are invoked on the thread that raises the change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raise PropertyChanged event
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            // The event field is read twice, so a handler removed on another thread between the
            // check and the call could leave it null.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
