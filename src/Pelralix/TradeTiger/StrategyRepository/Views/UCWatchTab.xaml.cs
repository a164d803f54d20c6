/*
 * Sets up four multi-select check combos on a watch tab, one each for status, trade type, user and
 * segment. Each is filled from a fixed string array whose first entry is "All", with "All"
 * pre-checked; status also starts with "Pending" checked. Each combo has its own CustomDisplayText
 * handler, and all four apply the same rule. When the number of checked items equals the list
 * length, the edit text collapses to "All"; otherwise the checked items show joined by ", ". The
 * collapse depends only on how many items are checked.
 */
namespace Pelralix.TradeTiger.StrategyRepository.Views
{
    using System;
    using System.Windows.Controls;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// Interaction logic for UCWatchTab.xaml
    /// </summary>
    public partial class UCWatchTab : UserControl
    {
        #region Property Declaration

        /// <summary>
        /// The constructor selects by index into these arrays, so reordering them changes which
        /// items start checked.
        /// </summary>
        private string[] sStatusValue = { "All", "Pending", "Active", "Exit", "Reentry", "Rejected", "Cancelled", "Completed" };

        private string[] sTradeTypeValue = { "All", "Online" };

        private string[] sUserValue = { "All", "Only Me" };

        private string[] sSegmentValue = { "All", "EQ", "FUT", "OPT" };
        #endregion

        #region Constructor
        public UCWatchTab()
        {
            this.InitializeComponent();

            this.chkCmbStatus.ItemsSource = this.sStatusValue;
            // Status starts with two of its eight items checked, so its handler takes the ", "
            // branch and shows both.
            this.chkCmbStatus.SelectedItems.Add(this.sStatusValue[0]);
            this.chkCmbStatus.SelectedItems.Add(this.sStatusValue[1]);
            this.chkCmbStatus.CustomDisplayText += new CustomDisplayTextEventHandler(this.chkCmbStatus_CustomDisplayText);

            this.chkCmbTradeType.ItemsSource = this.sTradeTypeValue;
            this.chkCmbTradeType.SelectedItems.Add(this.sTradeTypeValue[0]);
            this.chkCmbTradeType.CustomDisplayText += new CustomDisplayTextEventHandler(this.chkCmbTradeType_CustomDisplayText);

            // This combo is filled from sUserValue, and its handler measures the selection against
            // sUserValue's length.
            this.chkCmbStrategy.ItemsSource = this.sUserValue;
            this.chkCmbStrategy.SelectedItems.Add(this.sUserValue[0]);
            this.chkCmbStrategy.CustomDisplayText += new CustomDisplayTextEventHandler(this.chkCmbStrategy_CustomDisplayText);

            this.chkCmbSegment.ItemsSource = this.sSegmentValue;
            this.chkCmbSegment.SelectedItems.Add(this.sSegmentValue[0]);
            this.chkCmbSegment.CustomDisplayText += new CustomDisplayTextEventHandler(this.chkCmbSegment_CustomDisplayText);
        }
        #endregion

        #region Methods
        /// <summary>
        /// A count above Length − 1 means every item is checked, here both of two. In that case the
        /// value at position 0 of SelectedItems, or a value not found there (IndexOf returns −1),
        /// is drawn as "All" and every later value as empty text. The separator is cleared so the
        /// combined text reads just "All", and Handled keeps that text. Otherwise the default text
        /// stands.
        /// </summary>
        private void chkCmbStrategy_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            try
            {
                // The as-cast gives null if the sender is not a ComboBoxEdit; the next member
                // access then throws, the catch logs it, and the event is left unhandled.
                var cmbStrategy = sender as ComboBoxEdit;

                int numberItems = this.sUserValue.Length;

                if (cmbStrategy.SelectedItems.Count > numberItems - 1)
                {
                    if (cmbStrategy.SelectedItems.IndexOf(e.Value) > 0)
                    {
                        e.DisplayText = string.Empty;
                    }
                    else
                    {
                        e.DisplayText = "All";
                    }

                    cmbStrategy.SeparatorString = "";
                    e.Handled = true;
                }
                else
                {
                    // The separator has to be restored here because an earlier all-checked pass
                    // emptied it; without this, a partial selection would run together with no
                    // separator.
                    cmbStrategy.SeparatorString = ", ";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, ex.ToString());
            }
        }

        private void chkCmbSegment_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            try
            {
                var cmbSegment = sender as ComboBoxEdit;

                int numberItems = this.sSegmentValue.Length;

                // Example: with all four segments checked, 4 > 3 shows "All"; with only "EQ" and
                // "FUT" checked, the count 2 fails the test and the combo shows "EQ, FUT".
                if (cmbSegment.SelectedItems.Count > numberItems - 1)
                {
                    if (cmbSegment.SelectedItems.IndexOf(e.Value) > 0)
                    {
                        e.DisplayText = string.Empty;
                    }
                    else
                    {
                        e.DisplayText = "All";
                    }

                    cmbSegment.SeparatorString = "";
                    e.Handled = true;
                }
                else
                {
                    cmbSegment.SeparatorString = ", ";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, ex.ToString());
            }
        }

        private void chkCmbTradeType_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            try
            {
                var cmbTradeType = sender as ComboBoxEdit;

                int numberItems = this.sTradeTypeValue.Length;

                // Trade type has two items, so checking both collapses the text to "All".
                if (cmbTradeType.SelectedItems.Count > numberItems - 1)
                {
                    if (cmbTradeType.SelectedItems.IndexOf(e.Value) > 0)
                    {
                        e.DisplayText = string.Empty;
                    }
                    else
                    {
                        e.DisplayText = "All";
                    }

                    cmbTradeType.SeparatorString = "";
                    e.Handled = true;
                }
                else
                {
                    cmbTradeType.SeparatorString = ", ";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, ex.ToString());
            }
        }

        private void chkCmbStatus_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            try
            {
                var chkcmbStatus = sender as ComboBoxEdit;

                int numberItems = this.sStatusValue.Length;

                // Status collapses only when all eight items are checked; any seven or fewer are
                // listed by name.
                if (chkcmbStatus.SelectedItems.Count > numberItems - 1)
                {
                    if (chkcmbStatus.SelectedItems.IndexOf(e.Value) > 0)
                    {
                        e.DisplayText = string.Empty;
                    }
                    else
                    {
                        e.DisplayText = "All";
                    }

                    chkcmbStatus.SeparatorString = "";
                    e.Handled = true;
                }
                else
                {
                    chkcmbStatus.SeparatorString = ", ";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, ex.ToString());
            }
        }

        #endregion
    }
}
