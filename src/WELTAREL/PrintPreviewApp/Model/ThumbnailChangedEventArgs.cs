/*
 * Event data that carries a bitmap thumbnail, set once in the constructor and read-only to
 * subscribers afterwards.
 */
using System;
using System.Windows.Media.Imaging;

namespace WELTAREL.PrintPreviewApp.Model
{
    public class ThumbnailChangedEventArgs : EventArgs
    {
        public BitmapSource Thumbnail { get; private set; }

        public ThumbnailChangedEventArgs(BitmapSource thumbnail)
        {
            Thumbnail = thumbnail;
        }
    }
}
