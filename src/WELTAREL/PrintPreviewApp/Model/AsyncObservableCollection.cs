/*
 * An ObservableCollection that posts collection-changed and property-changed notifications through
 * an AsyncOperation captured at construction, instead of raising them on the thread that changed
 * the collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;

namespace WELTAREL.PrintPreviewApp.Model
{
    /// <summary>
    /// Facilates asynchronous collection.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class AsyncObservableCollection<T> : ObservableCollection<T>
    {
        private AsyncOperation asyncOperation;

        public AsyncObservableCollection()
        {
            Init();
        }

        public AsyncObservableCollection(IEnumerable<T> list) : base(list) 
        {
            Init();
        }

        private void Init()
        {
            // Captures the SynchronizationContext current on the constructing thread, so a
            // collection created on the UI thread notifies there.
            asyncOperation = AsyncOperationManager.CreateOperation(null);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Handlers run later, after the changing call has returned.
            asyncOperation.Post(DoCollectionChanged, e);
        }

        private void DoCollectionChanged(object args)
        {
            base.OnCollectionChanged(args as NotifyCollectionChangedEventArgs);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            asyncOperation.Post(DoPropertyChanged, e);
        }

        private void DoPropertyChanged(object args)
        {
            base.OnPropertyChanged(args as PropertyChangedEventArgs);
        }
    }
}
