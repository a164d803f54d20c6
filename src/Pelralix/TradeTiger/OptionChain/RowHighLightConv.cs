/*
 * Multi-value converter that picks the brush for a strike cell. It returns yellow when
 * highlighting is on and the first bound value matches StrikePrice. Otherwise it returns a brush
 * built from the channels of VGCB.A().TextColor. A null first value or any exception also yields
 * that text-colour brush.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using A;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.OptionChain
{
	public class RowHighLightConv : IMultiValueConverter
	{
		public RowHighLightConv()
		{
		}

		public bool IsRowHighLight
		{
			get
			{
				return this.m_IsRowHighLight;
			}
			set
			{
				this.m_IsRowHighLight = value;
			}
		}

		public string StrikePrice
		{
			get
			{
				return this.m_StrikePrice;
			}
			set
			{
				this.m_StrikePrice = value;
			}
		}

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			float num = default(float);
			try
			{
				bool flag = values[0] == null;
				if (flag)
				{
					return new SolidColorBrush(new Color
					{
						R = VGCB.A().TextColor.R,
						G = VGCB.A().TextColor.G,
						B = VGCB.A().TextColor.B,
						A = VGCB.A().TextColor.A
					});
				}
				bool flag2 = float.TryParse(System.Convert.ToString(values[0]), out num);
				// The match compares strings after a float round-trip in the current culture. A
				// first value of "100.50" becomes "100.5", so it does not match a StrikePrice of
				// "100.50".
				bool flag3 = this.IsRowHighLight && !string.IsNullOrEmpty(this.StrikePrice) && num.ToString() == this.StrikePrice;
				Brush brush;
				if (flag3)
				{
					brush = new SolidColorBrush(Colors.Yellow);
				}
				else
				{
					brush = new SolidColorBrush(new Color
					{
						R = VGCB.A().TextColor.R,
						G = VGCB.A().TextColor.G,
						B = VGCB.A().TextColor.B,
						A = VGCB.A().TextColor.A
					});
				}
				return brush;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(this, XZBB.A(4062) + ex.Message + XZBB.A(609) + ex.StackTrace);
			}
			return new SolidColorBrush(new Color
			{
				R = VGCB.A().TextColor.R,
				G = VGCB.A().TextColor.G,
				B = VGCB.A().TextColor.B,
				A = VGCB.A().TextColor.A
			});
		}

		/// <summary>
		/// Conversion is one-way; a binding that writes back through this converter gets
		/// NotSupportedException.
		/// </summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		private bool m_IsRowHighLight;

		private string m_StrikePrice;
	}
}
