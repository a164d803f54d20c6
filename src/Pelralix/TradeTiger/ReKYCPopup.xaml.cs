/*
 * Shows a regulatory popup with three panels (regulatory update, important note, attention), and
 * ShowView switches between them. The constructor fills every text from MessageInfo, hides each
 * PAN, Nominee, KYC and CKYC row, and then shows the rows whose tuple flag is set. Clicking a
 * tagged button either passes the tag to the host through OnOpenLink or moves to another panel.
 * Every handler catches exceptions and writes them to the error log.
 */
namespace Pelralix.TradeTiger
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// Names the three panels; ShowView makes one of them visible at a time.
    /// </summary>
    internal enum ReKYCView
    {
        Regulatory,
        ImportantNote,
        Attention
    }

    public partial class ReKYCPopup : Window
    {
        /// <summary>
        /// Set by the host to open the link for a tag. While it is null, btnReKYC_Click ignores
        /// every button, including the Attention and Back navigation buttons.
        /// </summary>
        public Action<string> OnOpenLink;

        /// <summary>
        /// The flags map Item1 to PAN, Item2 to Nominee, Item3 to KYC and Item4 to CKYC. Each flag
        /// reveals its row in both the regulatory panel and the note panel. An exception stops the
        /// setup where it happened and leaves the window partly filled.
        /// </summary>
        public ReKYCPopup(Tuple<bool, bool, bool, bool> isShowReKYC)
        {
            try
            {
                this.InitializeComponent();
                this.tbHeader.Text = "Regulatory Update";
                this.txtRegulatoryMsg.Text = MessageInfo.RegulatoryMsg;
                this.txtReguNote.Text = MessageInfo.ReguNoteMsg;
                this.txtImportNoteHeader.Text = MessageInfo.ImportNoteHeader;
                this.txtImportNoteMsg.Text = MessageInfo.ImportNoteMsg;
                this.txtAttention.Text = MessageInfo.AttentionReKYC;
                this.brdPANInfo.ToolTip = MessageInfo.PANToolTip;
                this.brdNomineeInfo.ToolTip = MessageInfo.NomineeToolTip;
                this.brdKYCInfo.ToolTip = MessageInfo.KYCToolTip;
                this.brdCKYCInfo.ToolTip = MessageInfo.CKYCToolTip;
                this.brdNotePANInfo.ToolTip = MessageInfo.PANToolTip;
                this.brdNoteNomineeInfo.ToolTip = MessageInfo.NomineeToolTip;
                this.brdNoteKYCInfo.ToolTip = MessageInfo.KYCToolTip;
                this.brdNoteCKYCInfo.ToolTip = MessageInfo.CKYCToolTip;
                this.SizeToContent = SizeToContent.WidthAndHeight;
                this.ShowView(ReKYCView.Regulatory);

                // Everything is collapsed first, so only flagged rows become visible.
                this.spPAN.Visibility = Visibility.Collapsed;
                this.spNotePAN.Visibility = Visibility.Collapsed;
                this.spNominee.Visibility = Visibility.Collapsed;
                this.spNoteNominee.Visibility = Visibility.Collapsed;
                this.spKYC.Visibility = Visibility.Collapsed;
                this.spNoteKYC.Visibility = Visibility.Collapsed;
                this.txtKYCDate.Visibility = Visibility.Collapsed;
                this.spCKYC.Visibility = Visibility.Collapsed;
                this.spNoteCKYC.Visibility = Visibility.Collapsed;

                if (isShowReKYC.Item1)
                {
                    this.spPAN.Visibility = Visibility.Visible;
                    this.spNotePAN.Visibility = Visibility.Visible;
                }
                if (isShowReKYC.Item2)
                {
                    this.spNominee.Visibility = Visibility.Visible;
                    this.spNoteNominee.Visibility = Visibility.Visible;
                }
                if (isShowReKYC.Item3)
                {
                    this.spKYC.Visibility = Visibility.Visible;
                    this.spNoteKYC.Visibility = Visibility.Visible;
                    // The due date is shown only when the KYC indicator string equals the name of
                    // the Pending value.
                    if (UserInfo.KYC_INDICATOR == Constants.KYCIndicator.Pending.ToString())
                    {
                        // Convert.ToDateTime throws on a string it cannot parse. The outer catch
                        // then logs it and skips the rest of the setup, including the CKYC row for
                        // Item4.
                        DateTime? kycDate = !string.IsNullOrEmpty(UserInfo.KYC_RECT_DUE_DATE)
                            ? (DateTime?)Convert.ToDateTime(UserInfo.KYC_RECT_DUE_DATE)
                            : null;
                        // A year of 1 means DateTime.MinValue, so that value is treated as having
                        // no due date.
                        if (kycDate.HasValue && kycDate.Value.Year > 1)
                        {
                            this.txtKYCDate.Text = "KYC due date: " + kycDate.Value.ToString("dd-MMM-yyyy");
                            this.txtKYCDate.Visibility = Visibility.Visible;
                        }
                    }
                }
                if (isShowReKYC.Item4)
                {
                    this.spCKYC.Visibility = Visibility.Visible;
                    this.spNoteCKYC.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog(null, ex.ToString());
            }
        }

        private void BtnCloseMsgBox_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Marking Escape as handled in the tunnelling preview stops the key from reaching the
        /// controls inside the window.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
            }
        }

        private void MoveWindow(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Switches to the important-note panel. SizeToContent is set again so the window fits the
        /// new panel, because a manual resize turns that setting off.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ShowView(ReKYCView.ImportantNote);
                this.SizeToContent = SizeToContent.WidthAndHeight;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog(null, ex.ToString());
            }
        }

        private void btnUnderstand_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            // Clears the shared parent reference of TradeTigerMessageBox after this popup closes.
            CustomMessageBox.TradeTigerMessageBox.SetCurrentParent = null;
        }

        private void btnReKYC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button button = sender as Button;
                if (button != null && this.OnOpenLink != null)
                {
                    // A button with a null Tag throws here, and the catch below logs it. Tags not
                    // listed in the switch do nothing.
                    string tag = button.Tag.ToString();
                    switch (tag)
                    {
                        case "PAN":
                        case "Nominee":
                        case "KYC":
                        case "CKYC":
                            // BeginInvoke queues the callback so it runs after this click handler
                            // returns. The lambda reads the button's Tag again when it runs.
                            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => this.OnOpenLink(button.Tag.ToString())));
                            break;
                        case "Attention":
                            this.ShowView(ReKYCView.Attention);
                            break;
                        case "Back":
                            this.ShowView(ReKYCView.Regulatory);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog(null, ex.ToString());
            }
        }

        private void ShowView(ReKYCView view)
        {
            try
            {
                // All three panels are collapsed first. A view value outside the switch therefore
                // leaves every panel hidden.
                this.dpRegulatory.Visibility = Visibility.Collapsed;
                this.dpImportantNote.Visibility = Visibility.Collapsed;
                this.dpAttention.Visibility = Visibility.Collapsed;
                switch (view)
                {
                    case ReKYCView.Regulatory:
                        this.dpRegulatory.Visibility = Visibility.Visible;
                        break;
                    case ReKYCView.ImportantNote:
                        this.dpImportantNote.Visibility = Visibility.Visible;
                        break;
                    case ReKYCView.Attention:
                        this.dpAttention.Visibility = Visibility.Visible;
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog(null, ex.ToString());
            }
        }
    }
}
