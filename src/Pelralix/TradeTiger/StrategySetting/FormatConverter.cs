/*
 * Formats a price for display from four bound values: values[0] yields the segment, values[3] the
 * price, and values[1] and values[2] are each tested against "High". Only one-way conversion is
 * supported.
 */
namespace Pelralix.TradeTiger.StrategySetting
{
	using System;
	using System.Globalization;
	using System.Windows.Data;
	
	public class FormatConverter : IMultiValueConverter
	{
		private int segment;
		private double price;
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			this.segment = global::A.AMT.A(global::A.BGS.A(values[0]));
			this.price = global::A.ZLT.A(global::A.BGS.A(values[3]));
			// Segment 2, or a "High" match in either values[1] or values[2], selects four decimal
			// places; any other case gets two.
			if (this.segment != 2 && !global::A.KGS.A(global::A.BGS.A(values[1]), "High") && !global::A.KGS.A(global::A.BGS.A(values[2]), "High"))
			{
				return global::A.BHT.A(ref this.price, "{0:0.00}");
			}
			return global::A.BHT.A(ref this.price, "{0:0.0000}");
		}
		
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
