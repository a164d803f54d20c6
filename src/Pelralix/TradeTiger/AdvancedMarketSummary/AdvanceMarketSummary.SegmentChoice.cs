/*
 * Handles the segment choices of a market summary screen: each segment handler shows either the
 * index selector or the expiry selector, logs and sends a request, then edits the shared
 * lstConditions list. Cash views re-add the lstPrimaryConditions entries and drop the
 * lstSecondaryConditions entries, and the futures and options views do the reverse. MCX and NCDEX
 * pick a run condition by GetSelectedPerIndex instead of editing the list. After any list change,
 * cmbRunCondition is re-pointed to its item's new position or falls back to the first entry, so
 * the list must be edited before that step. The segment handlers report any exception through
 * GeneralEvents.Reference.NotifyError with its message only.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
  public partial class AdvanceMarketSummary : UserControl
  {
    /// <summary>
    /// Nothing in the segment handlers below reverses this visibility change.
    /// </summary>
    public void ErrorMessageDisplay()
    {
      this.cz.Visibility = Visibility.Visible;
    }


    /// <summary>
    /// Acts only when the sender is a ComboBoxItem; any other sender is ignored without error.
    /// </summary>
    private void rbPer_Checked(object sender, RoutedEventArgs e)
    {
      ComboBoxItem comboBoxItem = sender as ComboBoxItem;
      if (comboBoxItem != null)
      {
        // The content must be a numeric string, and the view index is one above it: content "3"
        // gives 4, passed on as "4". Non-numeric content throws FormatException, and with no try
        // block here the exception leaves the handler.
        int index = Convert.ToInt32(Convert.ToString(comboBoxItem.Content)) + 1;
        this.ChangeIndexView(index.ToString());
      }
    }

    private void rbNseCash_Checked(object sender, RoutedEventArgs e)
    {
      try
      {
        // Option controls are collapsed first; of these handlers only rbNseOpt_Checked makes them
        // visible, and the MCX and NCDEX handlers leave them as they were.
        this.SetOptionControlsVisibility(Visibility.Collapsed);
        // When cmbRunCondition is still null, the handler stops after collapsing the option
        // controls, so no request is sent and no list is touched.
        if (this.cmbRunCondition == null)
          return;
        // The cash view shows the index selector and its label and hides the expiry selector.
        this.cmbIndexWise.Visibility = Visibility.Visible;
        this.cmbExpiry.Visibility = Visibility.Collapsed;
        this.lblIndexWise.Visibility = Visibility.Visible;
        this.lblExpiry.Visibility = Visibility.Collapsed;
        GeneralEvents.Reference.LogMessage(this.BuildRequest());
        this.CQMessageSend("NSE Cash");
        this.SendCQRequest("NSE Cash", this.GetCQDetails());
        this.SendPECQMSG("rbNseCash_Checked");
        // Only this handler checks the condition lists for null; the BSE, futures and options
        // handlers iterate them directly, so a null list there throws NullReferenceException into
        // their catch.
        if (this.lstPrimaryConditions != null)
        {
          // Re-adds each cash condition only if no item with the same RowValue is present, so
          // repeated switching never duplicates entries. Codes 1 and 2 go to fixed positions 4 and
          // 5. The list must already hold at least four and five items for those inserts,
          // otherwise Insert throws and the catch below reports it.
          foreach (ConditionItem _cm in this.lstPrimaryConditions)
          {
            ConditionItem _item = _cm;
            // Presence is tested by RowValue, not by reference, so a different instance with the
            // same code counts as present.
            if (this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(c => c.RowValue == _item.RowValue)).FirstOrDefault<ConditionItem>() == null)
            {
              if (_item.RowValue == 1)
                this.lstConditions.Insert(4, _item);
              else if (_item.RowValue == 2)
                this.lstConditions.Insert(5, _item);
              else
                this.lstConditions.Add(_item);
            }
          }
        }
        // A price shocker entry is kept for NSE cash, while the BSE, futures and options handlers
        // remove it.
        ConditionItem conditionItem1 = this.lstConditions.FirstOrDefault<ConditionItem>(new Func<ConditionItem, bool>(IsPriceShockerItem));
        if (conditionItem1 == null)
        {
          // A new entry is created only when the user's module dictionary holds the PriceShockers
          // key; without it the cash list gets no price shocker item.
          if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.PriceShockers))
          {
            ConditionItem conditionItem2 = new ConditionItem();
            conditionItem2.RowValue = 15;
            conditionItem2.TimeInterval = TimeIntervalType.None;
            conditionItem2.Name = "Price Shockers / Buy-Sell Pressure";
            // SetConditionDefaults runs before Add, so the item is configured before it appears in
            // the list.
            this.SetConditionDefaults(conditionItem2);
            this.lstConditions.Add(conditionItem2);
          }
        }
        else if (conditionItem1 != null && !this.lstConditions.Contains(conditionItem1))
          this.lstConditions.Add(conditionItem1);
        // Derivative-only conditions are matched by RowValue, not by reference, because the list
        // may hold a different instance with the same code.
        if (this.lstSecondaryConditions != null)
        {
          foreach (ConditionItem _dvt in this.lstSecondaryConditions)
          {
            ConditionItem _item = _dvt;
            ConditionItem conditionItem2 = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(c => c.RowValue == _item.RowValue)).FirstOrDefault<ConditionItem>();
            // Only the first entry with each code is removed; a second entry sharing that RowValue
            // stays.
            if (conditionItem2 != null)
              this.lstConditions.Remove(conditionItem2);
          }
        }
        // The selected item's position is looked up again after the inserts and removals: an item
        // at 6 moves to 7 after one insert at 4. A selection no longer in the list falls back to
        // the first entry.
        if (this.lstConditions.Contains<object>(this.cmbRunCondition.SelectedItem))
        {
          int index = this.lstConditions.IndexOf((ConditionItem) this.cmbRunCondition.SelectedItem);
          this.cmbRunCondition.SelectedIndex = index;
        }
        else
          this.cmbRunCondition.SelectedIndex = 0;
        ConditionItem selectedItem = (ConditionItem) this.cmbRunCondition.SelectedItem;
        // A null selection, such as an empty list, skips the selector reset and the request below.
        if (selectedItem != null)
        {
          // For these four condition names the grid is cleared, and the index selector is rebound
          // to NseStocks, set to its first entry and locked; any other condition unlocks it and
          // selects the default index.
          if (selectedItem.Name == "20" || selectedItem.Name == "59" || (selectedItem.Name == "98" || selectedItem.Name == "113"))
          {
            this.lvBasicMktSummaryData.ItemsSource = null;
            this.lvBasicMktSummaryData.SelectedItem = null;
            this.lvBasicMktSummaryData.CurrentItem = null;
            // The source is set to null before being set again, so the combo reloads even when
            // NseStocks is the same collection it already holds.
            this.cmbIndexWise.ItemsSource = null;
            this.cmbIndexWise.ItemsSource = this.NseStocks;
            this.cmbIndexWise.SelectedIndex = 0;
            this.cmbIndexWise.IsEnabled = false;
          }
          else
          {
            this.cmbIndexWise.IsEnabled = true;
            if (this.cmbIndexWise != null)
            {
              this.cmbIndexWise.ItemsSource = this.NseStocks;
              // When no entry matches IsDefaultIndex, FirstOrDefault gives null and the combo is
              // left with no selection.
              CashIndexMaster cashIndexMaster = this.NseStocks.FirstOrDefault<CashIndexMaster>(new Func<CashIndexMaster, bool>(IsDefaultIndex));
              this.cmbIndexWise.SelectedItem = cashIndexMaster;
            }
          }
          if (this.ay != null)
            this.ay(this.BuildRequest());
          // The grid selection is cleared after the request step, so no row from the previous
          // segment stays selected.
          this.lvBasicMktSummaryData.SelectedItem = null;
          this.lvBasicMktSummaryData.CurrentItem = null;
        }
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.NotifyError((object) this, ex.Message);
      }
    }

    private void rbBseCash_Checked(object sender, RoutedEventArgs e)
    {
      try
      {
        // BSE cash shows the same selectors as NSE cash, but the index selector is bound to
        // BseStocks.
        this.SetOptionControlsVisibility(Visibility.Collapsed);
        this.cmbIndexWise.Visibility = Visibility.Visible;
        this.cmbExpiry.Visibility = Visibility.Collapsed;
        this.lblIndexWise.Visibility = Visibility.Visible;
        this.lblExpiry.Visibility = Visibility.Collapsed;
        this.SendPECQMSG("rbBseCash_Checked");
        GeneralEvents.Reference.LogMessage(this.BuildRequest());
        this.CQMessageSend("BSE Cash");
        // BuildRequest is called again here rather than reusing the logged value, so each call
        // builds its own request.
        this.SendCQRequest(this.BuildRequest(), this.GetCQDetails());
        foreach (ConditionItem _cm in this.lstPrimaryConditions)
        {
          ConditionItem _item = _cm;
          if (this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(c => c.RowValue == _item.RowValue)).FirstOrDefault<ConditionItem>() == null)
          {
            // Same placement as NSE cash: codes 1 and 2 go to positions 4 and 5, which need at
            // least four and five items, and any other code is appended.
            switch (_item.RowValue)
            {
              case 1:
                this.lstConditions.Insert(4, _item);
                continue;
              case 2:
                this.lstConditions.Insert(5, _item);
                continue;
              default:
                this.lstConditions.Add(_item);
                continue;
            }
          }
        }
        // The price shocker entry is always removed for BSE, whatever the user's modules.
        ConditionItem conditionItem1 = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(IsPriceShockerItem)).FirstOrDefault<ConditionItem>();
        if (conditionItem1 != null)
          this.lstConditions.Remove(conditionItem1);
        // Re-synced after the inserts and the price shocker removal, with the first entry as
        // fallback.
        if (this.lstConditions.Contains<object>(this.cmbRunCondition.SelectedItem))
        {
          int index = this.lstConditions.IndexOf((ConditionItem) this.cmbRunCondition.SelectedItem);
          this.cmbRunCondition.SelectedIndex = index;
        }
        else
          this.cmbRunCondition.SelectedIndex = 0;
        ConditionItem selectedItem = (ConditionItem) this.cmbRunCondition.SelectedItem;
        if (this.ay != null)
          this.ay(this.BuildRequest());
        // selectedItem is not checked for null here, so an empty list throws at this Name check
        // and ends in the catch below.
        if (selectedItem.Name == "20" || selectedItem.Name == "59" || (selectedItem.Name == "98" || selectedItem.Name == "113"))
        {
          this.lvBasicMktSummaryData.ItemsSource = null;
          this.lvBasicMktSummaryData.SelectedItem = null;
          this.lvBasicMktSummaryData.CurrentItem = null;
          this.cmbIndexWise.ItemsSource = null;
          this.cmbIndexWise.ItemsSource = this.BseStocks;
          this.cmbIndexWise.SelectedIndex = 0;
          this.cmbIndexWise.IsEnabled = false;
        }
        else
        {
          this.cmbIndexWise.IsEnabled = true;
          this.cmbIndexWise.IsEnabled = true;
          // The unlocked path binds BseStocks and selects the entry matching IsDefaultIndex, or
          // none if no entry matches.
          this.cmbIndexWise.ItemsSource = this.BseStocks;
          CashIndexMaster cashIndexMaster = this.BseStocks.FirstOrDefault<CashIndexMaster>(new Func<CashIndexMaster, bool>(IsDefaultIndex));
          this.cmbIndexWise.SelectedItem = cashIndexMaster;
        }
        // Derivative entries are matched by RowValue and removed after the selection step, so
        // positions can shift once more after SelectedIndex was set.
        foreach (ConditionItem _dvt in this.lstSecondaryConditions)
        {
          ConditionItem _item = _dvt;
          ConditionItem conditionItem2 = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(c => c.RowValue == _item.RowValue)).FirstOrDefault<ConditionItem>();
          if (conditionItem2 != null)
            this.lstConditions.Remove(conditionItem2);
        }
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.NotifyError((object) this, ex.Message);
      }
    }

    /// <summary>
    /// Switches the screen to NSE futures: shows the expiry selector, removes the cash conditions
    /// and the price shocker condition, and adds the derivative conditions once each by RowValue.
    /// </summary>
    private void rbNseFut_Checked(object sender, RoutedEventArgs e)
    {
      try
      {
        // Futures hide the index selector and show the expiry selector and its label.
        this.SetOptionControlsVisibility(Visibility.Collapsed);
        this.cmbIndexWise.Visibility = Visibility.Collapsed;
        this.cmbExpiry.Visibility = Visibility.Visible;
        this.lblIndexWise.Visibility = Visibility.Collapsed;
        this.lblExpiry.Visibility = Visibility.Visible;
        this.SendPECQMSG("rbNseFut_Checked");
        GeneralEvents.Reference.LogMessage(this.BuildRequest());
        this.CQMessageSend("NSE F&O");
        this.SendCQRequest(this.BuildRequest(), this.GetCQDetails());
        // Each primary code is removed by RowValue, at most one entry per code.
        foreach (ConditionItem _cm in this.lstPrimaryConditions)
        {
          ConditionItem _item = _cm;
          ConditionItem conditionItem1 = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(c => c.RowValue == _item.RowValue)).FirstOrDefault<ConditionItem>();
          if (conditionItem1 != null)
            this.lstConditions.Remove(conditionItem1);
        }
        // Each derivative code is appended only when no entry with that RowValue exists, so
        // repeated switching never duplicates entries.
        foreach (ConditionItem _dvt in this.lstSecondaryConditions)
        {
          ConditionItem _item = _dvt;
          if (this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(c => c.RowValue == _item.RowValue)).FirstOrDefault<ConditionItem>() == null)
            this.lstConditions.Add(_item);
        }
        ConditionItem conditionItem2 = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(IsPriceShockerItem)).FirstOrDefault<ConditionItem>();
        if (conditionItem2 != null)
          this.lstConditions.Remove(conditionItem2);
        // Re-synced after all three list edits; a selection removed by them falls back to the
        // first entry.
        if (this.lstConditions.Contains<object>(this.cmbRunCondition.SelectedItem))
        {
          int index = this.lstConditions.IndexOf((ConditionItem) this.cmbRunCondition.SelectedItem);
          this.cmbRunCondition.SelectedIndex = index;
        }
        else
          this.cmbRunCondition.SelectedIndex = 0;
        ConditionItem selectedItem = (ConditionItem) this.cmbRunCondition.SelectedItem;
        // selectedItem is not checked for null, so an empty condition list throws here and the
        // catch reports it.
        if (selectedItem.Name == "20" || selectedItem.Name == "59" || (selectedItem.Name == "98" || selectedItem.Name == "113"))
        {
          this.lvBasicMktSummaryData.ItemsSource = null;
          this.lvBasicMktSummaryData.SelectedItem = null;
          this.lvBasicMktSummaryData.CurrentItem = null;
          this.cmbIndexWise.ItemsSource = null;
          this.cmbIndexWise.ItemsSource = this.NseStocks;
          this.cmbIndexWise.SelectedIndex = 0;
          this.cmbIndexWise.IsEnabled = false;
          // For the four named conditions expiry stays selectable while the index selector is
          // locked to the first NSE entry.
          this.cmbExpiry.IsEnabled = true;
        }
        else
        {
          // For RowValue 28 and 29, expiry is forced to the second entry and locked. Any other
          // condition unlocks expiry, resets it to the first entry and sets the status text to
          // "All".
          if (selectedItem.RowValue >= 28 && selectedItem.RowValue <= 29)
          {
            this.cmbExpiry.SelectedIndex = 1;
            this.cmbExpiry.IsEnabled = false;
          }
          else
          {
            this.SetStatusText("All");
            this.cmbIndexWise.ItemsSource = null;
            this.cmbIndexWise.ItemsSource = this.NseStocks;
            this.cmbIndexWise.IsEnabled = false;
            this.cmbIndexWise.SelectedIndex = 0;
            this.cmbExpiry.IsEnabled = true;
            this.cmbExpiry.SelectedIndex = 0;
          }
        }
        // The index selector ends disabled on every path in the futures view.
        this.cmbIndexWise.IsEnabled = false;
        // Enum.Parse throws ArgumentException when the selected expiry text is not an ExpiryDt
        // member name; the request step below is then skipped and the catch reports the message.
        ExpiryDt expiryDt = (ExpiryDt) Enum.Parse(typeof (ExpiryDt), Convert.ToString(this.cmbExpiry.SelectedItem));
        if (this.ay != null)
          this.ay(this.BuildRequest());
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.NotifyError((object) this, ex.Message);
      }
    }

    private void rbNseOpt_Checked(object sender, RoutedEventArgs e)
    {
      try
      {
        // Options is the only segment here that makes the option controls visible.
        this.SetOptionControlsVisibility(Visibility.Visible);
        // The same text is sent by the options, MCX and NCDEX handlers.
        this.SendPECQMSG("Support only NSE underlying");
        this.cmbIndexWise.Visibility = Visibility.Collapsed;
        this.cmbExpiry.Visibility = Visibility.Visible;
        this.lblIndexWise.Visibility = Visibility.Collapsed;
        this.lblExpiry.Visibility = Visibility.Visible;
        GeneralEvents.Reference.LogMessage(this.BuildRequest());
        this.CQMessageSend("NSE F&O");
        this.SendCQRequest(this.BuildRequest(), this.GetCQDetails());
        // As in futures, cash entries are removed by RowValue before the derivative entries are
        // merged.
        foreach (ConditionItem _cm in this.lstPrimaryConditions)
        {
          ConditionItem _item = _cm;
          ConditionItem conditionItem1 = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(c => c.RowValue == _item.RowValue)).FirstOrDefault<ConditionItem>();
          if (conditionItem1 != null)
            this.lstConditions.Remove(conditionItem1);
        }
        // Derivative entries are merged with code 14 excluded: a missing entry is added unless its
        // RowValue is 14, and an existing entry is removed only when its RowValue is 14. So code
        // 14 is dropped in options but kept in futures.
        foreach (ConditionItem _dvt in this.lstSecondaryConditions)
        {
          ConditionItem _item = _dvt;
          ConditionItem conditionItem2 = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(c => c.RowValue == _item.RowValue)).FirstOrDefault<ConditionItem>();
          if (conditionItem2 == null)
          {
            if (_item.RowValue != 14)
              this.lstConditions.Add(_item);
          }
          else
          {
            if (_item.RowValue == 14)
              this.lstConditions.Remove(conditionItem2);
          }
        }
        // The price shocker entry is removed for options as for futures.
        ConditionItem conditionItem3 = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(IsPriceShockerItem)).FirstOrDefault<ConditionItem>();
        if (conditionItem3 != null)
          this.lstConditions.Remove(conditionItem3);
        // This first re-sync comes before the selectors are reset; a second one follows the final
        // removals.
        if (this.lstConditions.Contains<object>(this.cmbRunCondition.SelectedItem))
        {
          int index = this.lstConditions.IndexOf((ConditionItem) this.cmbRunCondition.SelectedItem);
          this.cmbRunCondition.SelectedIndex = index;
        }
        else
          this.cmbRunCondition.SelectedIndex = 0;
        // No null check here: an empty condition list throws at the Name test and ends in the
        // catch.
        ConditionItem selectedItem1 = (ConditionItem) this.cmbRunCondition.SelectedItem;
        if (selectedItem1.Name == "20" || selectedItem1.Name == "59" || (selectedItem1.Name == "98" || selectedItem1.Name == "113"))
        {
          this.lvBasicMktSummaryData.ItemsSource = null;
          this.lvBasicMktSummaryData.SelectedItem = null;
          this.lvBasicMktSummaryData.CurrentItem = null;
          this.cmbIndexWise.ItemsSource = null;
          this.cmbIndexWise.ItemsSource = this.NseStocks;
          this.cmbIndexWise.SelectedIndex = 0;
          this.cmbIndexWise.IsEnabled = false;
          this.cmbExpiry.IsEnabled = true;
        }
        else
        {
          // Codes 28 and 29 lock expiry at the second entry as in futures, which needs at least
          // two expiry entries.
          if (selectedItem1.RowValue >= 28 && selectedItem1.RowValue <= 29)
          {
            this.cmbExpiry.SelectedIndex = 1;
            this.cmbExpiry.IsEnabled = false;
          }
          else
          {
            this.SetStatusText("All");
            this.cmbIndexWise.ItemsSource = null;
            this.cmbIndexWise.ItemsSource = this.NseStocks;
            this.cmbIndexWise.IsEnabled = false;
            this.cmbIndexWise.SelectedIndex = 0;
            this.cmbIndexWise.IsEnabled = false;
            this.cmbExpiry.IsEnabled = true;
            this.cmbExpiry.SelectedIndex = 0;
          }
        }
        // The index selector ends disabled on every options path, whichever branch ran above.
        this.cmbIndexWise.IsEnabled = false;
        if (this.ay != null)
          this.ay(this.BuildRequest());
        // Removes by instance, so an entry with a matching RowValue that is a different object
        // stays in the list. The selection is re-synced afterwards because the removals may have
        // shifted positions.
        foreach (ConditionItem _oOpt in this.ae)
        {
          ConditionItem _item = _oOpt;
          if (this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(c => c.RowValue == _item.RowValue)).FirstOrDefault<ConditionItem>() != null)
            this.lstConditions.Remove(_item);
        }
        if (this.lstConditions.Contains<object>(this.cmbRunCondition.SelectedItem))
        {
          int index = this.lstConditions.IndexOf((ConditionItem) this.cmbRunCondition.SelectedItem);
          this.cmbRunCondition.SelectedIndex = index;
        }
        else
          this.cmbRunCondition.SelectedIndex = 0;
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.NotifyError((object) this, ex.Message);
      }
    }

    /// <summary>
    /// MCX does not add or remove condition entries; it only picks one of the current entries
    /// according to GetSelectedPerIndex.
    /// </summary>
    private void rbMcx_Checked(object sender, RoutedEventArgs e)
    {
      try
      {
        this.SendPECQMSG("Support only NSE underlying");
        GeneralEvents.Reference.LogMessage(this.BuildRequest());
        this.CQMessageSend("MCX");
        this.SendCQRequest(this.BuildRequest(), this.GetCQDetails());
        // Only the values -1 to -4 pick a condition; any other value leaves the current selection
        // as it is.
        switch (this.GetSelectedPerIndex())
        {
          case -1:
            // When no entry matches the predicate, FirstOrDefault gives null, the selection is
            // cleared, and the re-sync below falls back to the first entry.
            this.cmbRunCondition.SelectedItem = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(IsMcxCondition1)).FirstOrDefault<ConditionItem>();
            break;
          case -2:
            this.cmbRunCondition.SelectedItem = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(IsMcxCondition2)).FirstOrDefault<ConditionItem>();
            break;
          case -3:
            this.cmbRunCondition.SelectedItem = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(IsMcxCondition3)).FirstOrDefault<ConditionItem>();
            break;
          case -4:
            this.cmbRunCondition.SelectedItem = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(IsMcxCondition4)).FirstOrDefault<ConditionItem>();
            break;
        }
        // The selection is re-synced by position with the first entry as fallback; Contains is
        // false for a null selection unless the list holds a null item.
        if (this.lstConditions.Contains<object>(this.cmbRunCondition.SelectedItem))
        {
          int index = this.lstConditions.IndexOf((ConditionItem) this.cmbRunCondition.SelectedItem);
          this.cmbRunCondition.SelectedIndex = index;
        }
        else
          this.cmbRunCondition.SelectedIndex = 0;
        // The grid is always cleared for MCX, and the index selector is rebound to NseStocks, set
        // to its first entry and locked.
        this.lvBasicMktSummaryData.ItemsSource = null;
        this.lvBasicMktSummaryData.SelectedItem = null;
        this.lvBasicMktSummaryData.CurrentItem = null;
        this.cmbIndexWise.ItemsSource = null;
        this.cmbIndexWise.ItemsSource = this.NseStocks;
        this.cmbIndexWise.SelectedIndex = 0;
        this.cmbIndexWise.IsEnabled = false;
        // The index selector is shown and expiry hidden after the selection step, and the option
        // controls are not touched here.
        this.cmbIndexWise.Visibility = Visibility.Visible;
        this.cmbExpiry.Visibility = Visibility.Collapsed;
        this.lblIndexWise.Visibility = Visibility.Visible;
        this.lblExpiry.Visibility = Visibility.Collapsed;
        if (this.ay != null)
          this.ay(this.BuildRequest());
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.NotifyError((object) this, ex.Message);
      }
    }

    /// <summary>
    /// NCDEX follows the MCX steps, choosing among the -1 to -4 cases with its own predicates and
    /// leaving the condition list unchanged.
    /// </summary>
    private void rbNCdex_Checked(object sender, RoutedEventArgs e)
    {
      try
      {
        this.SendPECQMSG("Support only NSE underlying");
        GeneralEvents.Reference.LogMessage(this.BuildRequest());
        this.CQMessageSend("NCDEX");
        this.SendCQRequest(this.BuildRequest(), this.GetCQDetails());
        // Values outside -1 to -4 keep the current run condition, and a predicate with no match
        // clears it before the fallback below.
        switch (this.GetSelectedPerIndex())
        {
          case -1:
            this.cmbRunCondition.SelectedItem = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(IsNcdexCondition1)).FirstOrDefault<ConditionItem>();
            break;
          case -2:
            this.cmbRunCondition.SelectedItem = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(IsNcdexCondition2)).FirstOrDefault<ConditionItem>();
            break;
          case -3:
            this.cmbRunCondition.SelectedItem = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(IsNcdexCondition3)).FirstOrDefault<ConditionItem>();
            break;
          case -4:
            this.cmbRunCondition.SelectedItem = this.lstConditions.Where<ConditionItem>(new Func<ConditionItem, bool>(IsNcdexCondition4)).FirstOrDefault<ConditionItem>();
            break;
        }
        // As for MCX, a missing or null selection falls back to the first entry.
        if (this.lstConditions.Contains<object>(this.cmbRunCondition.SelectedItem))
        {
          int index = this.lstConditions.IndexOf((ConditionItem) this.cmbRunCondition.SelectedItem);
          this.cmbRunCondition.SelectedIndex = index;
        }
        else
          this.cmbRunCondition.SelectedIndex = 0;
        this.lvBasicMktSummaryData.ItemsSource = null;
        this.lvBasicMktSummaryData.SelectedItem = null;
        this.lvBasicMktSummaryData.CurrentItem = null;
        // The index selector is bound to NseStocks and locked, and it is disabled before its first
        // entry is selected.
        this.cmbIndexWise.ItemsSource = null;
        this.cmbIndexWise.ItemsSource = this.NseStocks;
        this.cmbIndexWise.IsEnabled = false;
        this.cmbIndexWise.SelectedIndex = 0;
        this.cmbIndexWise.Visibility = Visibility.Visible;
        this.cmbExpiry.Visibility = Visibility.Collapsed;
        this.lblIndexWise.Visibility = Visibility.Visible;
        this.lblExpiry.Visibility = Visibility.Collapsed;
        if (this.ay != null)
          this.ay(this.BuildRequest());
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.NotifyError((object) this, ex.Message);
      }
    }
  }
}
