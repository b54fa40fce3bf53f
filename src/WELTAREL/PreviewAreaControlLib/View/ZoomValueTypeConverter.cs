/*
 * One-way WPF value converter that turns a ZoomValueType into its display text through
 * LocalizationData.Query. A null value, a value of another type, or an enum value not listed in
 * the switch gives an empty string. ConvertBack throws NotSupportedException, so a binding that
 * uses this converter must not write back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using WELTAREL.PreviewAreaControlLib.ViewModel;

using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.PreviewAreaControlLib.View
{
    /// <summary>
    /// Declares the source and target types for tools and designers; it does not restrict what
    /// Convert receives.
    /// </summary>
    [ValueConversion(typeof(ZoomValueType), typeof(string))]
    public class ZoomValueTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The exact type is required, so a boxed int with the same number as an enum value
            // still gives an empty string.
            if (value == null || value.GetType() != typeof(ZoomValueType))
            {
                return "";
            }

            ZoomValueType zoomvaluetype = (ZoomValueType)value;

            // Remains empty for any ZoomValueType member that has no case below.
            string usershowstr = "";
            switch (zoomvaluetype)
            {
                case ZoomValueType.Minimum:
                    usershowstr = LocalizationData.Query(LocalizationData.Strings.ZoomMinimum);
                    break;
                case ZoomValueType.Maximum:
                    usershowstr = LocalizationData.Query(LocalizationData.Strings.ZoomMaximum);
                    break;
                case ZoomValueType.ActualSize:
                    usershowstr = LocalizationData.Query(LocalizationData.Strings.ZoomValueTypeActualSize);
                    break;
                case ZoomValueType.FitPage:
                    usershowstr = LocalizationData.Query(LocalizationData.Strings.ZoomValueTypeFitPage);
                    break;
                case ZoomValueType.FitWidth:
                    usershowstr = LocalizationData.Query(LocalizationData.Strings.ZoomValueTypeFitWidth);
                    break;
                case ZoomValueType.FitHeight:
                    usershowstr = LocalizationData.Query(LocalizationData.Strings.ZoomValueTypeFitHeight);
                    break;
            }

            return usershowstr;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A TwoWay or OneWayToSource binding reaches this and throws when it writes back.
            throw new NotSupportedException();
        }
    }
}
