/*
 * Binding converter that turns a collection of zoom entries into tick positions. Each entry's uint
 * value is passed through one shared ZoomLogConverter, and the resulting doubles are returned in
 * the same order; the ZoomValueType keys are ignored. Any other input type yields null, and
 * ConvertBack always throws NotSupportedException.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WELTAREL.PreviewAreaControlLib.Data;
using System.Windows.Data;
using WELTAREL.PreviewAreaControlLib.ViewModel;

#endregion

namespace WELTAREL.PreviewAreaControlLib.View
{
    [ValueConversion(typeof (Collection<KeyValuePair<ZoomValueType, uint>>),
        typeof (Collection<double>))]
    public class MajorTicksConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var zoomValues = value as Collection<KeyValuePair<ZoomValueType, uint>>;

            if (zoomValues == null)
            {
                return null;
            }

            var ticks = new Collection<double>();
            foreach (var entry in zoomValues)
            {
                ticks.Add((double) zoomLog.Convert(entry.Value, null, null, null));
            }

            return ticks;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Fields

        /// <summary>
        /// A single static instance serves every MajorTicksConverter, and each Convert call only
        /// reads from it.
        /// </summary>
        private static ZoomLogConverter zoomLog = new ZoomLogConverter();

        #endregion
    }
}
