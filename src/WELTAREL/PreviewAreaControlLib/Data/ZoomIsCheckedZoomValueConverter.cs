/*
 * Binds a zoom menu item's checked state to the current zoom. Convert checks the item when the
 * bound zoom equals the uint passed as the converter parameter. ConvertBack turns a check back
 * into that parameter's zoom.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WELTAREL.PreviewAreaControlLib.Data
{
    [ValueConversion(typeof(Nullable<uint>), typeof(Nullable<bool>))]
    public class ZoomIsCheckedZoomValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as cast yields null for anything that is not a boxed uint, such as a string
            // parameter written in XAML, so the item stays unchecked.
            Nullable<uint> zoom = value as Nullable<uint>;
            Nullable<uint> menuItemZoom = parameter as Nullable<uint>;

            if (menuItemZoom.HasValue && zoom.HasValue &&
                zoom.GetValueOrDefault() == menuItemZoom.GetValueOrDefault() &&
                zoom.HasValue == menuItemZoom.HasValue)
                return true;

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Nullable<bool> isChecked = value as Nullable<bool>;
            Nullable<uint> menuItemZoom = parameter as Nullable<uint>;

            if ((isChecked.HasValue && isChecked.GetValueOrDefault()) && (menuItemZoom.HasValue))
                return menuItemZoom;

            // UnsetValue tells the binding not to update its source, so unchecking an item leaves
            // the zoom as it was.
            return DependencyProperty.UnsetValue;
        }
    }
}
