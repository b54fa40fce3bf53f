/*
 * Computes a vertical offset for a zoom tooltip from the current zoom level and an available
 * height. The tooltip is placed along the range between the first and last entries of
 * ZoomModel.ZoomList, as mapped by ZoomLogConverter.
 */
namespace WELTAREL.PreviewAreaControlLib.View
{
	using WELTAREL.PreviewAreaControlLib.Data;
	using WELTAREL.PreviewAreaControlLib.Model;
	using System;
	using System.Text;
	using System.Windows;
	using System.Windows.Data;

	/// <summary>
	/// ToolTipの配置場所を変換するConverter
	/// </summary>
	public class ToolTipLocationConverter : IMultiValueConverter
	{
		/// <summary>
		/// マジックナンバー
		/// </summary>
		private const double NumericGeneral = 0.9;

		private static ZoomLogConverter zoomLogConverter = new ZoomLogConverter();

		/// <summary>
		/// ToolTipの配置場所を変換するConverter
		/// </summary>
		public virtual object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// 値の検査
			if (2 != values.Length || !values[0].GetType().IsPrimitive || !values[1].GetType().IsPrimitive)
			{
				return 0;
			}
			// Unboxing requires values[0] to be exactly a boxed uint and values[1] exactly a boxed
			// double.
			uint zoomLevel = (uint)values[0];
			double height = (double)values[1] - 18d; // FontHeight

			// 変換
			double length = (double)zoomLogConverter.Convert(ZoomModel.ZoomList[0], null, null, null);
			double length2 = (double)zoomLogConverter.Convert(ZoomModel.ZoomList[ZoomModel.ZoomList.Length - 1], null, null, null);
			double length3 = (double)zoomLogConverter.Convert(zoomLevel, null, null, null);

			// Example: a height of 200, converter values 0 and 4 for the ends and 1 for the
			// current level give 200 - 200 * 0.25 = 150, which is returned as 130.
			double result = height - height * (length3 / (length2 - length));

			// Equal end values make the divisor zero, so the result is infinite or NaN, and 0 is
			// returned instead.
			if (double.IsNaN(result) ||
				double.IsNegativeInfinity(result) ||
				double.IsPositiveInfinity(result))
			{
				return 0;
			}
			return result - 20d; // 場所調整
		}

		/// <summary>
		/// 逆変換はサポートしない
		/// </summary>
		/// <exception cref="System.NotSupportedException">常に発生。</exception>
		public virtual object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
