/*
 * Opens a borderless confirmation dialog that shows a title and message, names the confirm button,
 * and picks a width from the measured size of the message. Confirm and cancel close the window
 * with a true or false DialogResult, and MoveWindow lets the user drag the window.
 */
namespace Pelralix.TradeTiger
{
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;

    public partial class CustomRadioMsgBox : Window
    {
        public CustomRadioMsgBox()
        {
            this.InitializeComponent();
        }

        public CustomRadioMsgBox(string title, string message, string btn2Content)
            : this()
        {
            this.txtMessageBody.Text = message;
            this.tbHeader.Text = title;
            this.btnConfirm.Content = btn2Content;
            bool value = this.btnConfirm.Focus();
            // The message is measured as one line in Arial 12 to decide the width: wider than 800
            // caps the width at 800 and lets the height grow; narrower than 215 gives a width of
            // 250; anything in between sizes the window to the text. A message 100 wide therefore
            // gets a 250-wide window.
            Size textSize = MeasureTextSize(message, new FontFamily("Arial"), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal, 12.0);
            base.SizeToContent = System.Windows.SizeToContent.Height;
            if (textSize.Width > 800.0)
            {
                base.Width = 800.0;
            }
            else if (textSize.Width < 215.0)
            {
                base.Width = 250.0;
            }
            else
            {
                base.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
            }
        }

        public static Size MeasureTextSize(string text, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch, double fontSize)
        {
            FormattedText ft = new FormattedText(text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, new Typeface(fontFamily, fontStyle, fontWeight, fontStretch), fontSize, Brushes.Black);
            return new Size(ft.Width, ft.Height);
        }

        private void MoveWindow(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left mouse button is held down.
            base.DragMove();
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult requires the window to have been opened with ShowDialog.
            base.DialogResult = false;
            base.Close();
        }

        private void confirm_Click(object sender, RoutedEventArgs e)
        {
            base.DialogResult = true;
            base.Close();
        }
    }
}
