/*
 * A modal dialog for choosing an alert: a console beep or a sound file from the music folder
 * listed in a combo box. The constructor picks the starting radio button from the passed beep
 * type, taking a sound title from the part after '_', then fills the list. Changing the radio, the
 * combo selection or pressing the beep button previews the choice. OK builds selectedRadiobtn from
 * the choice, while Cancel or closing without OK resets it; all three set DialogResult true, so
 * the caller must read selectedRadiobtn to tell them apart.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.UserSettings
{
	public partial class WndBeepType : Window
	{
		/// <summary>
		/// Title of the chosen sound file; taken from the constructor argument and updated whenever
		/// a sound plays.
		/// </summary>
		public string soundtitle;

		/// <summary>
		/// Output read by the caller after the dialog closes.
		/// </summary>
		public string selectedRadiobtn;

		/// <summary>
		/// Set by the settings screen when it opens the window (false there).
		/// </summary>
		public bool blIsInUCH;

		/// <summary>
		/// Set by OK so Window_Closing keeps the OK result instead of resetting it.
		/// </summary>
		private bool isOkClicked;

		public WndBeepType(string selectedbeepType)
		{
			InitializeComponent();
			try
			{
				if (selectedbeepType == "")
				{
					rbBeep.IsChecked = true;
				}
				else if (selectedbeepType.StartsWith(""))
				{
					// For example "x_chime.wav" gives ["x","chime.wav"] and soundtitle becomes
					// "chime.wav"; for "a_b_c" only "b" is kept.
					string[] array = selectedbeepType.Split('_');
					if (array.Length > 1 && array[1] != null)
					{
						soundtitle = array[1];
						cmbSoundList.SelectedItem = soundtitle;
						rbSound.IsChecked = true;
					}
				}
				FillSoundList();
			}
			catch (Exception ex)
			{
				Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaisReportException(this, ex.ToString());
			}
		}

		private void btnBeep_Click(object sender, RoutedEventArgs e)
		{
			PlayBeepOrSound();
		}

		private void cmbSoundList_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Only previews the newly picked file while sound mode is on.
			if (rbSound.IsChecked == true)
			{
				PlaySelectedSound();
			}
		}

		private void rbSound_Checked(object sender, RoutedEventArgs e)
		{
			try
			{
				cmbSoundList.IsEnabled = true;
				// The handlers clear the other radio button by hand, so each one unchecks the
				// other.
				rbBeep.IsChecked = false;
				PlaySelectedSound();
			}
			catch (Exception ex)
			{
				Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaisReportException(this, ex.ToString());
			}
		}

		private void rbBeep_Checked(object sender, RoutedEventArgs e)
		{
			rbSound.IsChecked = false;
			cmbSoundList.IsEnabled = false;
			// 500 Hz for 500 ms, the same tone PlayBeepOrSound uses.
			Console.Beep(500, 500);
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			isOkClicked = true;
			SetSelectedBeepType();
		}

		/// <summary>
		/// Runs on every close, including the one caused by setting DialogResult in OK or Cancel.
		/// </summary>
		private void Window_Closing(object sender, CancelEventArgs e)
		{
			try
			{
				if (!isOkClicked)
				{
					selectedRadiobtn = "";
				}
				DialogResult = true;
			}
			catch (Exception ex)
			{
				Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaisReportException(this, ex.ToString());
			}
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				selectedRadiobtn = "";
				DialogResult = true;
			}
			catch (Exception ex)
			{
				Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaisReportException(this, ex.ToString());
			}
		}

		private void btnBeep_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Same preview as the click handler.
			PlayBeepOrSound();
		}

		private void PlayBeepOrSound()
		{
			try
			{
				if (rbBeep.IsChecked == true)
				{
					Console.Beep(500, 500);
				}
				else if (rbSound.IsChecked == true)
				{
					PlaySelectedSound();
				}
			}
			catch (Exception ex)
			{
				Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaisReportException(this, ex.ToString());
			}
		}

		/// <summary>
		/// Builds the path from the music folder and the selected name, records the title, and
		/// starts playback only if the file exists.
		/// </summary>
		private void PlaySelectedSound()
		{
			string text = Path.Combine(Path.Combine(GlobalFunctions.return_MusicLoc(), ""), cmbSoundList.SelectedItem.ToString());
			soundtitle = cmbSoundList.SelectedItem.ToString();
			try
			{
				if (File.Exists(text))
				{
					new SoundPlayer(text).Play();
				}
			}
			catch (Exception ex)
			{
				Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaisReportException(this, ex.ToString());
			}
		}

		/// <summary>
		/// Adds the names of files in the music folder that pass the extension check; a missing
		/// folder raises an exception that is reported and stops the listing.
		/// </summary>
		private void FillSoundList()
		{
			try
			{
				if (string.IsNullOrEmpty(soundtitle))
				{
					cmbSoundList.SelectedIndex = 0;
				}
				foreach (string item in Directory.GetFiles(Path.Combine(GlobalFunctions.return_MusicLoc(), "")))
				{
					if (Path.GetExtension(item) == "")
					{
						string fileName = Path.GetFileName(item);
						cmbSoundList.Items.Add(fileName);
					}
				}
			}
			catch (Exception ex)
			{
				Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaisReportException(this, ex.ToString());
			}
		}

		/// <summary>
		/// Beep mode and sound mode each write selectedRadiobtn, sound mode appending soundtitle;
		/// with neither checked the previous value stays. Setting DialogResult closes the dialog.
		/// </summary>
		private void SetSelectedBeepType()
		{
			try
			{
				if (rbBeep.IsChecked == true)
				{
					selectedRadiobtn = "";
				}
				else if (rbSound.IsChecked == true)
				{
					selectedRadiobtn = "" + soundtitle;
				}
				DialogResult = true;
			}
			catch (Exception ex)
			{
				Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaisReportException(this, ex.ToString());
			}
		}
	}
}
