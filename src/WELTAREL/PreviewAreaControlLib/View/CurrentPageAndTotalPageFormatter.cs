/*
 * Formats page text for a multi-binding: three bound values get a localized page-units string and
 * QueryId.SP in front of their joined text, and a single value passes through as text.
 */
using System;
using System.Windows.Data;

using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.PreviewAreaControlLib.View
{
    /// <summary>
    /// 現在のページ番号とトータルページ数を置換する
    /// </summary>
    public class CurrentPageAndTotalPageFormatter : IMultiValueConverter
    {
        /// <summary>
        /// 現在のページ番号とトータルページ数を置換する
        /// </summary>
        public Object Convert(Object[] values, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            string outputStr = "";
            // Any other count of values, including zero, gives an empty string.
            if (values.Length == 3) {
                // The three values are joined with no separator, e.g. 2, "/" and 10 give the
                // prefix followed by "2/10".
                outputStr = LocalizationData.Query(QueryId._Z_PAGE_UNITS) + QueryId.SP + values[0].ToString() + values[1].ToString() + values[2].ToString();
            } else if (values.Length == 1) {
                outputStr = values[0].ToString();
            }
            return outputStr;
        }

        /// <summary>
        /// 逆変換は未対応
        /// </summary>
        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, System.Globalization.CultureInfo culture)
        {
            // A binding that writes back through this converter gets this exception, so it only
            // works one way.
            throw new System.NotSupportedException();
        }
    }
}
