/*
 * Maps three bound values to one of four results: values[2] holds the exit type, and values[0] and
 * values[1] are each tested against "Completed". Earlier checks take precedence.
 */
namespace Pelralix.TradeTiger.StrategySetting
{
	using System;
	using System.Globalization;
	using System.Windows.Data;
	
	public class StatusColorConverter : IMultiValueConverter
	{
		private string exitType;
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			this.exitType = global::A.BGS.A(values[2]);
			// For "Early Exit", only values[1] decides the result, and values[0] is never read.
			if (global::A.KGS.A(this.exitType, "Early Exit"))
			{
				if (global::A.KGS.A(global::A.BGS.A(values[1]), "Completed"))
				{
					return global::A.DMT.A();
				}
				return global::A.FMT.A();
			}
			// Outside "Early Exit", a match in values[0] wins before values[1] is checked.
			if (global::A.KGS.A(global::A.BGS.A(values[0]), "Completed"))
			{
				return global::A.EMT.A();
			}
			if (global::A.KGS.A(global::A.BGS.A(values[1]), "Completed"))
			{
				return global::A.DMT.A();
			}
			// Reached only when neither values[0] nor values[1] matches "Completed".
			return global::A.CMT.A();
		}
		
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
