using System.IO;
using System.Net;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Folder, download, parsing and key-entry helpers the downloader, tick query and indicators call.
    /// </summary>
    public static partial class Utility
    {
        public static bool IsDirectoryExists(string path) { return Directory.Exists(path); }
        public static DirectoryInfo GetDirectoryInfo(string path) { return new DirectoryInfo(path); }
        public static DirectoryInfo CreateDirectory(string path) { return Directory.CreateDirectory(path); }
        public static WebClient GetWebClient() { return new WebClient(); }
        public static string GetUserPath() { return Constants.SpecificUserPath; }
        /// <summary>True for the equity exchanges, NSE and BSE.</summary>
        public static bool IsEquityExchange(Exchange exchange) { return exchange == Exchange.NSE || exchange == Exchange.BSE; }

        /// <summary>The value of the text, or 0 where it is no unsigned number.</summary>
        public static uint UintTryParse(string text) { uint value; return uint.TryParse(text, out value) ? value : 0; }
        public static float FloatTryParse(string text) { float value; return float.TryParse(text, out value) ? value : 0f; }
        /// <summary>The text where it reads as a decimal number, else an empty string.</summary>
        public static string DecimalOutResult(string text) { decimal value; return decimal.TryParse(text, out value) ? text : string.Empty; }

        /// <summary>Lets only digits and the editing keys through to an integer box.</summary>
        public static void IntegerCheck(string text, int caretIndex, KeyEventArgs e)
        {
            e.Handled = !(IsDigitKey(e.Key) || IsEditKey(e.Key));
        }

        /// <summary>Lets digits, the editing keys and one decimal point through to a number box.</summary>
        public static void NumericCheck(TextBox textBox, KeyEventArgs e)
        {
            bool isPoint = e.Key == Key.OemPeriod || e.Key == Key.Decimal;
            e.Handled = !(IsDigitKey(e.Key) || IsEditKey(e.Key) || (isPoint && !textBox.Text.Contains(".")));
        }

        /// <summary>
        /// Lets only digits and the editing keys through to an integer box, and a digit only while the
        /// number it makes (the text without its selection, with the digit added) stays at most maxValue.
        /// </summary>
        public static void NumericValidation(string text, string selectedText, KeyEventArgs e, int maxValue)
        {
            if (!IsDigitKey(e.Key))
            {
                e.Handled = !IsEditKey(e.Key);
                return;
            }
            int digit = e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9 ? e.Key - Key.NumPad0 : e.Key - Key.D0;
            string remaining = string.IsNullOrEmpty(selectedText) ? text : text.Remove(text.IndexOf(selectedText), selectedText.Length);
            long value;
            e.Handled = !long.TryParse(remaining + digit, out value) || value > maxValue;
        }

        private static bool IsDigitKey(Key key)
        {
            return (key >= Key.D0 && key <= Key.D9 && Keyboard.Modifiers != ModifierKeys.Shift) || (key >= Key.NumPad0 && key <= Key.NumPad9);
        }

        /// <summary>Whether the user has the Ignite scanner's user performance report module, defined and active as the log-in set it.</summary>
        public static bool IsIgniteUPRUser()
        {
            return UserInfo.HasModuleAccess(Constants.eAccessModule.de_Ignite_Scanner_UPR);
        }

        /// <summary>Puts a text into a text box, read-only or not (the scan save clears a refused scan name with it).</summary>
        public static void SetTextInReadOnlyTextBox(TextBox textBox, string text)
        {
            textBox.Text = text;
        }

        private static bool IsEditKey(Key key)
        {
            return key == Key.Back || key == Key.Delete || key == Key.Tab || key == Key.Left || key == Key.Right || key == Key.Home || key == Key.End;
        }
    }
}
