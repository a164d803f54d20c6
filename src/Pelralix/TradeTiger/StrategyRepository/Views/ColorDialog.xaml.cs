/*
 * Modal window for picking a color: OK, or a double-click on the picker, copies the picker's color
 * into SelectedColor and closes with DialogResult true, while Cancel closes with false. Each
 * handler logs any exception instead of rethrowing it.
 */
using System;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StrategyRepository.Views
{
	/// <summary>
	/// Interaction logic for ColorDialog.xaml
	/// </summary>
	public partial class ColorDialog : Window
	{
		public ColorDialog()
		{
			InitializeComponent();
		}

		public System.Windows.Media.Color SelectedColor { get; set; }

		private void btnOK_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				SelectedColor = clrPicker.SelectedColor;
			    // WPF allows setting DialogResult only on a window opened with ShowDialog;
			    // otherwise it throws, and the catch logs it.
			    DialogResult = true;
			    Close();
			}
			catch (Exception ex)
			{
				Syslog.Write(GeneralEvents.Reference, "btnOK_Click", ex);
			}

		}

		private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
			    DialogResult = false;
			    Close();
			}
			catch (Exception ex)
			{
				Syslog.Write(GeneralEvents.Reference, "btnCancel_Click", ex);
			}
		}

	    private void clrPicker_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
	    {
			try
			{
				// Passes null sender and args, which btnOK_Click does not use.
				btnOK_Click(null, null);
			}
			catch (Exception ex)
			{
				Syslog.Write(GeneralEvents.Reference, "clrPicker_MouseDoubleClick", ex);
			}
		}
	}
}
