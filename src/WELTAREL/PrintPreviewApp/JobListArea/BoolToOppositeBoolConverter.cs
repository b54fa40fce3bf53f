/*
 * Inverts a bound boolean, so true becomes false. If the target type is not bool, it returns an
 * InvalidOperationException object as the value instead of converting. ConvertBack always throws
 * NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.PrintPreviewApp.JobListArea
{
    public class BoolToOppositeBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(bool))
                return new InvalidOperationException(TicketNo.S20647);
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
