/*
 * Binds a checkable control to the zoom mode given as the converter parameter; the control is
 * checked when the bound mode equals that parameter.
 */
namespace WELTAREL.PreviewAreaControlLib.Data
{
    using System;
    using System.Windows.Data;

    [ValueConversion(typeof(EZoomType?), typeof(bool?))]
    public class ZoomIsCheckedZoomModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            EZoomType? first = value as EZoomType?;
            EZoomType? second = parameter as EZoomType?;

            // Both value and parameter must be boxed EZoomType values; anything else, including
            // null, reads as unchecked.
            if (second != null && first != null && first == second)
            {
                return true;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool? val = value as bool?;

            EZoomType? zoom = parameter as EZoomType?;

            // Checking the control selects the parameter's mode. Unchecking returns UnsetValue, so
            // the binding writes nothing back and the mode set through another control stays.
            if ((val ?? false) && zoom != null)
            {
                return zoom;
            }
            return System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
