/*
 * A WPF converter between a zoom percentage and a linear slider position. Each gap between
 * neighbouring entries of ZoomModel.ZoomList takes 10 slider units, so the listed zoom steps sit
 * at 0, 10, 20 and so on, and values between them are interpolated linearly. ConvertBack reverses
 * this, rounds results of 10 or more down to a multiple of 10, and clamps them to the first and
 * last list entries. The list is expected to ascend, since segment widths are computed as unsigned
 * differences.
 */
using System;
using System.Windows.Data;
using WELTAREL.PreviewAreaControlLib.Model;

namespace WELTAREL.PreviewAreaControlLib.Data
{
    [ValueConversion(typeof(uint), typeof(double))]
    public class ZoomLogConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed uint, or the unboxing throws InvalidCastException.
            uint numberValue = (uint)value;
            double result = 0;
            double left = 0, right = 0;
            uint zoom = 0;
            uint nextZoom = 0;

            // A zoom at or below the smallest entry maps to slider position 0.
            if (numberValue <= ZoomModel.ZoomList[0])
            {
                return result;
            }

            for (int i = 0; i + 1 < ZoomModel.ZoomList.Length; ++i)
            {
                zoom = ZoomModel.ZoomList[i];
                nextZoom = ZoomModel.ZoomList[i + 1]; 
                left = i * 10; 
                right = (i + 1) * 10;

                
                // The first segment whose upper zoom is at least the value is used. With a list of
                // {10, 25, 50, 100}, a zoom of 75 falls in segment 2 (50 to 100, slider 20 to 30)
                // and gives 20 + 10*25/50 = 25.
                if (numberValue <= nextZoom)
                {
                    result = ElogoN(numberValue, zoom, nextZoom, left, right);
                    return result;
                }
            }

            // Values above the last entry return the last segment's right edge, 10*(count-1). For
            // a one-entry list the loop does not run and 0 is returned.
            return right;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed double, or the unboxing throws InvalidCastException.
            double elogNValue = (double)value;
            uint result;

            double left = 0, right = 0;
            uint zoom = 0;
            uint nextZoom = 0;

            for (int i = 0; i + 1 < ZoomModel.ZoomList.Length; ++i)
            {
                left = i * 10;
                right = (i + 1) * 10;

                zoom = ZoomModel.ZoomList[i];
                nextZoom = ZoomModel.ZoomList[i + 1]; 

                // The first segment whose right edge is at or above the slider value is used.
                if (elogNValue <= right)
                {
                    result = ElogN2(elogNValue, left, right, zoom, nextZoom);

                    // With the list above, slider 25 maps back to 75, and this rounds it down to
                    // 70, so a round trip does not always return the original zoom.
                    if ( result >= 10)
                    {
                        // 10 bashed number
                        result = result - (result % 10);
                    }

                    // The result is clamped into the range of ZoomList after rounding.
                    result = result < ZoomModel.ZoomList[0] ? ZoomModel.ZoomList[0] : result;
                    result = result > ZoomModel.ZoomList[ZoomModel.ZoomList.Length - 1] ? ZoomModel.ZoomList[ZoomModel.ZoomList.Length - 1] : result;
                    return result;
                }
            }

            // A slider value past the last segment returns the largest zoom, which is nextZoom
            // from the final iteration.
            return nextZoom;
        }

        private double ElogoN(uint numberValue, uint zoom, uint nextZoom, double left, double right)
        {
            double result;
            double zoomStep = right - left;
            uint varZoom = nextZoom - zoom;

            // The caller's earlier segments were skipped, so numberValue is above zoom here and
            // the unsigned subtraction does not wrap.
            result = left + zoomStep * (numberValue - zoom) / varZoom;
            return result;
        }

        private uint ElogN2(double elogNValue, double left, double right, uint zoom, uint nextZoom)
        {
            double varLog = right - left;
            uint varZoom = nextZoom - zoom;
            // Convert.ToUInt32 rounds to the nearest integer, with halves going to the even
            // neighbour.
            return System.Convert.ToUInt32(zoom + varZoom * (elogNValue - left) / varLog);
        }
    }
}
