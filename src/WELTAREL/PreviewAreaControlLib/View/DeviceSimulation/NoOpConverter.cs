/*
 * A value converter that returns the bound value unchanged and rejects converting back with
 * NotSupportedException. A static DataContextChanged handler writes the sender's type and its new
 * data context to the console using a resource format.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace WELTAREL.PreviewAreaControlLib.View.DeviceSimulation
{
	public class NoOpConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		public static void DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			Console.WriteLine(
				string.Format(PreviewAreaControlLib.Resources.BindingTarget,
				sender.GetType(), e.NewValue));
		}
	}
}
