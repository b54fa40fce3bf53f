using System;
using System.Windows.Data;

namespace WELTAREL.PrintPreviewApp.Warnings.View
{
    /// <summary>
    /// 警告坏的页面详细信息的说明
    /// </summary>
    [ValueConversion(typeof(EPageWarning), typeof(string))]
    public class PageWarningConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// 变换资源展示警告坏的消息的WarningType
        /// </summary>
        /// <param name="value">WarningType</param>
        /// <param name="targetType">doesn't use</param>
        /// <param name="parameter">doesn't use</param>
        /// <param name="culture">doesn't use</param>
        /// <returns> The warning message 了WarningType</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This is a direct unboxing cast, so a null value or a value that is not an
            // EPageWarning throws.
            EPageWarning warning = (EPageWarning)value;
            switch (warning)
            {
                case EPageWarning.BlankPage:
                    return Resource.EasyPrint_WarningMessage_BlankPage;
                case EPageWarning.Overflow:
                    return Resource.EasyPrint_WarningMessage_Overflow;
                case EPageWarning.SmallText:
                    return Resource.EasyPrint_WarningMessage_SmallText;
                // Any other enum value falls back to the generic unknown message.
                default:
                    return Resource.Unknown_WarningMessage;
            }
        }

        /// <summary>
        /// <b>未</b>it doesn't use.
        /// </summary>
        /// <param name="value">doesn't use</param>
        /// <param name="targetType">doesn't use</param>
        /// <param name="parameter">doesn't use</param>
        /// <param name="culture">doesn't use</param>
        /// <returns>doesn't use</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter is one-way only.
            throw new NotSupportedException();
        }

        #endregion
    }
}
