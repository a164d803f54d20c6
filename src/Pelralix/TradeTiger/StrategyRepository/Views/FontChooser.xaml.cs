using System;
using System.Globalization;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StrategyRepository.Views
{
	/// <summary>
	/// Font dialog of the strategy settings: the chosen font is the window's own FontFamily,
	/// FontSize, FontStyle, FontWeight and FontStretch, read by the caller after OK.
	/// </summary>
	public partial class FontChooser : Window
	{
		public FontChooser()
		{
			InitializeComponent();
		}

		/// <summary>
		/// FontSize as text; text that is no positive number leaves FontSize as it is.
		/// </summary>
		public string FontSizeText
		{
			get { return FontSize.ToString(CultureInfo.CurrentCulture); }
			set
			{
				double size;
				if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out size) && size > 0)
					FontSize = size;
			}
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				DialogResult = true;
			}
			catch (Exception ex)
			{
				Syslog.Write(GeneralEvents.Reference, "btnOK_Click", ex);
			}
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				DialogResult = false;
			}
			catch (Exception ex)
			{
				Syslog.Write(GeneralEvents.Reference, "btnCancel_Click", ex);
			}
		}
	}
}
