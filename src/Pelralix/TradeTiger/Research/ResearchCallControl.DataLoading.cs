using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Research.Classes.Core;
using Pelralix.TradeTiger.DataModel;
using A;
using Pelralix.TradeTiger.Tools;
using System.Windows.Documents;
using System.Windows.Media;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Windows.Input;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchCallControl : UserControl
    {
        /// <summary>
        /// Same as ConvertMarketPrice but uses the other currency label resource.
        /// </summary>
        private static string ConvertPrice(string strPrice)
        {
            double price;
            if (double.TryParse(strPrice.Trim(), out price))
                return string.Format(Resources.Label_RsDollerSymbol, Convert.ToDouble(price.ToString()));
            else
                return strPrice.Trim();
        }

        /// <summary>
        /// Must run after the control is created and before use. It fills the terms, call types and
        /// settings, then removes all input tooltips. Any failure is logged and leaves the rest of
        /// the form partly loaded.
        /// </summary>
        public void LoadData()
        {
            try
            {
                this.txtSegment.Text = ApplicationSegment.Name;
                this.LoadRecTerms();
                this.LoadSegmentData();
                this.LoadResearchSettings();

                // The login id is shown only when both first and last names are empty. If only one
                // name is present, the label shows that name with a space beside it.
                if (string.IsNullOrEmpty(UserInfo.FirstName) && string.IsNullOrEmpty(UserInfo.LastName))
                    this.lblUserName.Text = UserInfo.LoginID.Trim();
                else
                    this.lblUserName.Text = UserInfo.FirstName + " " + UserInfo.LastName;

                if (researchType == "API")
                    this.lblTitle.Text = "API Basic";
                else this.lblTitle.Text ="Basic";

                // The channel is fixed to the first entry and locked for this panel.
                this.cboChannel.SelectedIndex = 0;
                this.cboChannel.IsEnabled = false;

                this.txtBuyExit.ToolTip = null;
                this.txtBuyTarget2.ToolTip = null;
                this.txtBuyStopLoss.ToolTip = null;
                this.txtBuyTarget1.ToolTip = null;
                this.txtBuyEntry.ToolTip = null;
                this.txtBuyNote.ToolTip = null;
                this.txtBuyScrip.ToolTip = null;
                this.txtEntry.ToolTip = null;
                this.txtExit.ToolTip = null;
                this.txtHeadline.ToolTip = null;
                this.txtQuantity.ToolTip = null;
                this.txtSellExit.ToolTip = null;
                this.txtSellTarget2.ToolTip = null;
                this.txtSellStopLoss.ToolTip = null;
                this.txtSellTarget1.ToolTip = null;
                this.txtSellEntry.ToolTip = null;
                this.txtSellNote.ToolTip = null;
                this.txtSellScrip.ToolTip = null;
                this.txtTarget2.ToolTip = null;
                this.txtStopLoss.ToolTip = null;
                this.txtTarget1.ToolTip = null;
                this.txtDetails.ToolTip = null;
                this.txtSummary.ToolTip = null;
                this.txtCurrencyBuyExit.ToolTip = null;
                this.txtCurrencyBuyEntry.ToolTip = null;
                this.txtCurrencyBuyScrip.ToolTip = null;
                this.txtCurrencySellExit.ToolTip = null;
                this.txtCurrencySellMarketPrice.ToolTip = null;
                this.txtCurrencySellEntry.ToolTip = null;
                this.txtCurrencySellTarget.ToolTip = null;
                this.txtCurrencyBuyStopLoss.ToolTip = null;
                this.txtCurrencySellStopLoss.ToolTip = null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ADD_EXCEPTION(MethodInfo.GetCurrentMethod(), ex);
            }
        }

        private void LoadSegmentData()
        {
            try
            {
                // The call types depend on the current application segment. Index 0 becomes the
                // default, and SetScrip relies on a selection existing.
                this.cboCallType.ItemsSource = DataProvider.GetRecTermsList(ApplicationSegment.Name);                
                this.cboCallType.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ADD_EXCEPTION(MethodInfo.GetCurrentMethod(), ex);
            }
        }

        private sealed partial class SPE
        {
            /// <summary>
            /// The segment code picks the text format for the quantity box: the first set goes
            /// through B, the second through C, and any other code leaves the box unchanged.
            /// </summary>
            internal void B()
            {
                string code = this.afb.jd;
                float value;
                if (code != null)
                {
                    if (code == YRE.A(12169) || code == YRE.A(12174) || (code == YRE.A(12184) || code == YRE.A(12179)) || (code == YRE.A(12194) || code == YRE.A(12189) || (code == YRE.A(14604) || code == YRE.A(14611))) || (code == YRE.A(15085) || code == YRE.A(14640) || (code == YRE.A(15096) || code == YRE.A(14647)) || (code == YRE.A(14618) || code == YRE.A(14629))))
                    {
                        TextBox target = this.afb.GB;
                        value = VXG.A(this.afa);
                        MNG.A(target, ResearchCallControl.B(SXG.A(ref value)));
                    }
                    else if (code == YRE.A(12199) || code == YRE.A(12204) || (code == YRE.A(15111) || code == YRE.A(15124) || code == YRE.A(15139)))
                    {
                        TextBox target = this.afb.GB;
                        value = VXG.A(this.afa);
                        MNG.A(target, ResearchCallControl.C(SXG.A(ref value)));
                    }
                }
                // When ke is set, only the quantity box is reformatted below; the per-leg price
                // boxes are left alone.
                if (!this.afb.ke)
                {
                    if (ISE.A(CXE.A(NXG.A(this.afb.kh))) == YRE.A(1079))
                    {
                        if (ODF.A(this.afb.jq) == YRE.A(4850))
                        {
                            // Both checks run, so a tick whose code matches both jf and jg fills
                            // both legs' boxes.
                            if (SFG.A(this.afa) == this.afb.jf)
                            {
                                TextBox target = this.afb.lh;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.B(SXG.A(ref value)));
                            }
                            if (SFG.A(this.afa) == this.afb.jg)
                            {
                                TextBox target = this.afb.lm;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.B(SXG.A(ref value)));
                            }
                        }
                        else if (ODF.A(this.afb.jq) == YRE.A(4857))
                        {
                            if (SFG.A(this.afa) == this.afb.jf)
                            {
                                TextBox target = this.afb.lq;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.B(SXG.A(ref value)));
                            }
                            if (SFG.A(this.afa) == this.afb.jg)
                            {
                                TextBox target = this.afb.lv;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.B(SXG.A(ref value)));
                            }
                        }
                    }
                    else if (ISE.A(CXE.A(NXG.A(this.afb.kh))) == YRE.A(1137))
                    {
                        if (this.afb.jr == YRE.A(4850))
                        {
                            if (SFG.A(this.afa) == this.afb.jf)
                            {
                                TextBox target = this.afb.W;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.C(SXG.A(ref value)));
                                // X is kept as a copy of W, so it must be set after W has been
                                // filled.
                                MNG.A(this.afb.X, GNG.A(this.afb.W));
                            }
                            if (SFG.A(this.afa) == this.afb.jg)
                            {
                                TextBox target = this.afb.AB;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.C(SXG.A(ref value)));
                            }
                        }
                        else if (this.afb.jr == YRE.A(4857))
                        {
                            if (SFG.A(this.afa) == this.afb.jf)
                            {
                                TextBox target = this.afb.BB;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.C(SXG.A(ref value)));
                                // CB mirrors BB in the same way and must follow the write to BB.
                                MNG.A(this.afb.CB, GNG.A(this.afb.BB));
                            }
                            if (SFG.A(this.afa) == this.afb.jg)
                            {
                                TextBox target = this.afb.EB;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.C(SXG.A(ref value)));
                            }
                        }
                    }
                    // The first tick after jm is cleared only sets jm again and fills nothing, so
                    // HB is first refreshed on the second tick.
                    if (this.afb.jm)
                    {
                        // When kl reads 0 or 2, HB takes its value from UXG; any other value takes
                        // it from TXG.
                        if (KPG.A(this.afb.kl) == 0 || KPG.A(this.afb.kl) == 2)
                        {
                            if (this.afb.jd == YRE.A(12199) || this.afb.jd == YRE.A(12204))
                            {
                                TextBox target = this.afb.HB;
                                value = UXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.C(SXG.A(ref value)));
                            }
                            else
                            {
                                TextBox target = this.afb.HB;
                                value = UXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.B(SXG.A(ref value)));
                            }
                            VNG.A(this.afb.IB);
                        }
                        else
                        {
                            if (this.afb.jd == YRE.A(12199) || this.afb.jd == YRE.A(12204))
                            {
                                TextBox target = this.afb.HB;
                                value = TXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.C(SXG.A(ref value)));
                            }
                            else
                            {
                                TextBox target = this.afb.HB;
                                value = TXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.B(SXG.A(ref value)));
                            }
                            VNG.A(this.afb.IB);
                        }
                    }
                    else
                    {
                        this.afb.jm = true;
                    }
                }
                // This runs on every pass, including when ke is set or the code matched nothing
                // above.
                FOG.A(this.afb.HB);
            }
        }

        /// <summary>
        /// Captures the control and the call for a deferred update; ml gets one of two texts by
        /// researchType before the call is passed to B.
        /// </summary>
        private sealed class TPE
        {
            public ResearchCallControl afc;
            public AdvancedResearchCall afd;
            internal void A()
            {
                // Failures are logged rather than thrown, so one bad call leaves the control
                // usable.
                try
                {
                    if (this.afc.researchType == YRE.A(30204))
                    {
                        FMG.A(this.afc.ml, YRE.A(30217));
                    }
                    else
                    {
                        FMG.A(this.afc.ml, YRE.A(1641));
                    }
                    this.afc.B(this.afd);
                }
                catch (Exception e)
                {
                    AYE.A(GeneralEvents.Reference, CYE.A(), e);
                }
            }
        }
        /// <summary>
        /// Captures the control and a string for a deferred call to FCH; exceptions are logged, not
        /// thrown.
        /// </summary>
        private sealed class UPE
        {
            public ResearchCallControl afe;
            public string aff;
            internal void A()
            {
                try
                {
                    FCH.A(this.afe, this.aff);
                }
                catch (Exception e)
                {
                    AYE.A(GeneralEvents.Reference, CYE.A(), e);
                }
            }
        }

        /// <summary>
        /// A status event is raised only when both message and before are non-empty. A null or
        /// empty before drops the update without notice.
        /// </summary>
        private void InvokeUpdateStatus(string message, string before)
        {
            try
            {
                if (message.Length > 0)
                {
                    if (before != null)
                    {
                        if (before.Length <= 0) return;
                        OrderEventArgs mArguments = new OrderEventArgs(message, before, "Research Call");
                        if (UpdateStatusEventHandler != null) UpdateStatusEventHandler(this, mArguments);
                    }
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.AddToMesageLogHandler(GeneralEvents.Reference, Global.Utility.GetCurrentMethodName(), ex);
            }
        }

        void SendMessageEventHandler(List<string> receiverTypes)
        {
            if (KeyWordChatHandler != null) KeyWordChatHandler(this, receiverTypes);
        }

        void OnMessageInformation(List<string> receiverTypes)
        {
            if (KeyWordChatHandler != null) KeyWordChatHandler(this, receiverTypes);
        }

        /// <summary>
        /// Copies the form values into the call record. The receivers are stored as their enum
        /// integers joined with "|". For example, two selected types with values 1 and 2 give
        /// "1|2".
        /// </summary>
        void LoadGroupNames()
        {
            try
            {
                _mResearchCall.StockCode = StockCode.Text.Trim();
                _mResearchCall.CallMessage = txtCallMsg.Text.Trim();
                _mResearchCall.Recommendation = cbRecommendation.SelectedItem.ToString();
                _mResearchCall.SenderId = GetUserId();
                _mResearchCall.Source = "Research";
                if (lbSendToUsers.SelectedItems.Contains("All"))
                {
                    string strReceivers = string.Empty;
                    foreach (Pelralix.TradeTiger.Global.Constants.ReceiverTypes eReceiverType in Enum.GetValues(typeof(Pelralix.TradeTiger.Global.Constants.ReceiverTypes)))
                    {
                        // The System receiver type is never included, even when All is selected.
                        if (eReceiverType == Constants.ReceiverTypes.System) continue;

                        strReceivers += string.Format("{0}{1}", (int)eReceiverType, "|");
                    }
                    // This removes the trailing separator that the loop leaves after the last
                    // value.
                    if (!string.IsNullOrEmpty(strReceivers)) strReceivers = strReceivers.Substring(0, strReceivers.Length - 1);
                    _mResearchCall.Receivers = strReceivers;
                }
                else
                {
                    string strReceivers = string.Empty;
                    foreach (string reciever in lbSendToUsers.SelectedItems)
                    {
                        // The parse ignores case. A list item that names no enum member throws,
                        // and the catch then leaves Receivers as it was before this call.
                        strReceivers += string.Format("{0}{1}", (int)(Pelralix.TradeTiger.Global.Constants.ReceiverTypes)Enum.Parse(typeof(Pelralix.TradeTiger.Global.Constants.ReceiverTypes), reciever, true), "|");
                    }
                    if (!string.IsNullOrEmpty(strReceivers)) strReceivers = strReceivers.Substring(0, strReceivers.Length - 1);
                    _mResearchCall.Receivers = strReceivers;
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.AddToMesageLogHandler(GeneralEvents.Reference, Global.Utility.GetCurrentMethodName(), ex);
            }
        }

        private void textbox_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.TextBox mTextBox = sender as System.Windows.Controls.TextBox;
            // Places the caret at the end of the text when the box receives focus, so typing adds
            // to the existing value.
            if (mTextBox != null) { CommonActions.MoveCursorToEnd(mTextBox); }
        }

        private bool IsSameScrip(ResearchCallBaseData researchCall)
        {
            // Calls are matched on scrip code only, not on name or exchange segment.
            return researchCall.ScripCode == _selectedScripCode;
        }
    }
}
