using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
  /// <summary>
  /// Interaction logic for PortFolioGreeksWatch.xaml
  /// </summary>
  public partial class PortFolioGreeksWatchControl : UserControl
  {
    /// <summary>
    /// Reads the currency scrip master and loads the option/future, lot size and expiry lookups.
    /// </summary>
    /// <param name="dictionary">Dictionary of CurrencyScripMaster</param>
    public static void LoadRNScrip(Dictionary<string, CurrencyScripMaster> dictionary)
    {
      try
      {
        rnScripMaster = dictionary;

        // This works the same as the derivative pairing, but it also carries the future's expiry
        // date to collect distinct expiries.
        var OptScrips = from scrip in rnScripMaster.Values
                        join futscrip in rnScripMaster.Values on scrip.MScripName equals futscrip.MScripName
                        where scrip.OrganIndexSerial == futscrip.OrganIndexSerial && futscrip.MExpiryDate <= scrip.MExpiryDate && scrip.MOptType == "XX" && futscrip.MOptType == "FF"
                        orderby scrip.MTradingSymbol
                        select new { OptToken = scrip.MScripCode, FutToken = futscrip.MScripCode, MExpiryDate = futscrip.MExpiryDate };

        if (OptScrips != null)
        {
          foreach (var scrips in OptScrips)
          {
            if (!kCurrOptvFut.ContainsKey(Convert.ToInt32(scrips.OptToken)))
            {
              kCurrOptvFut.Add(Convert.ToInt32(scrips.OptToken, CultureInfo.InvariantCulture), Convert.ToInt32(scrips.FutToken, CultureInfo.InvariantCulture));
            }
          }
          // Distinct compares all three fields. The Contains check is what stops the same expiry
          // from being added more than once.
          foreach (var scrips in OptScrips.Distinct())
          {
            if (!dn.Contains(scrips.MExpiryDate))
            {
              dn.Add(scrips.MExpiryDate);
            }
          }
        }

        var InstrumentDetails = from scrip in rnScripMaster.Values
                                orderby scrip.MTradingSymbol
                                select new { MScripCode = scrip.MScripCode, MLotQuantity = scrip.MLotQuantity };

        if (InstrumentDetails != null)
        {
          foreach (var insDetail in InstrumentDetails)
          {
            if (ktokenvLotSize.ContainsKey(Convert.ToInt32(insDetail.MScripCode)))
            {
              ktokenvLotSize[Convert.ToInt32(insDetail.MScripCode)] = Convert.ToInt32(insDetail.MLotQuantity);
            }
            else
            {
              ktokenvLotSize.Add(Convert.ToInt32(insDetail.MScripCode), Convert.ToInt32(insDetail.MLotQuantity));
            }
          }
        }

        var Futures = from scrips in rnScripMaster.Values
                      where scrips.MOptType == "FF"
                      orderby scrips.MTradingSymbol
                      select new { MScripCode = scrips.MScripCode, MExpiryDate = scrips.MExpiryDate };

        if (Futures != null)
        {
          foreach (var future in Futures)
          {
            if (!KFutTokenVExpiry.ContainsKey(Convert.ToInt32(future.MScripCode)))
            {
              KFutTokenVExpiry.Add(Convert.ToInt32(future.MScripCode), future.MExpiryDate);
            }
          }
        }

        // Unlike the derivative load, only futures supply the expiry-to-days entries here.
        var expiryDate = (from scrip in rnScripMaster.Values
                          where scrip.MOptType == "FF"
                          select new { ExpiryDate = scrip.MExpiryDate, NearExpiry = scrip.MNearExpiry }).Distinct();

        if (expiryDate != null)
        {
          foreach (var sdate in expiryDate)
          {
            if (!KExpiryVDaysRemaining.ContainsKey(sdate.ExpiryDate))
            {
              KExpiryVDaysRemaining.Add(sdate.ExpiryDate, Convert.ToInt32(sdate.NearExpiry));
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure is logged and swallowed, so the currency lookups can be left partly filled.
        Logger.Logger.LogWrite(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, "LoadRNScrip" + ex.Message + " " + ex.StackTrace, ex);
      }
    }

    private void UpdateDICPNLVExpiry()
    {
      try
      {
        // The key is market + symbol + "-" + expiry with no separator before the symbol. For
        // example, "M1", "ABC" and "E1" give "M1ABC-E1". Profit and loss is summed within each
        // key.
        var profitPerExpiry = (from tr in dm.Values
                               group tr by ( tr.MMarket + tr.MActSymbol + "-" + tr.MExpiry) into gr
                               select new { gr.Key, ProfitLoss = gr.Sum(c => c.MProfitLoss) }).ToList();
        // ToList above must run before this Clear. A deferred query would otherwise read an empty
        // collection.
        dm.Clear();

        if(profitPerExpiry!=null)
        {
          foreach(var profit in profitPerExpiry)
          {
            // Each call replaces the stored total for a key instead of adding to it, so totals
            // only change when that key appears in the new batch.
            if (!dk.ContainsKey(profit.Key))
            {
              dk.Add(profit.Key, profit.ProfitLoss);
            }else
            {
              dk[profit.Key]= profit.ProfitLoss;
            }
          }
        }

        // The total is shown only when a key matches the selected text exactly. Otherwise the
        // value is blanked and hidden.
        if (dk.ContainsKey(eu.Text.ToString()))
        {
          string format = string.Empty;
          if(Equals("APPTRADING", et.Text.ToString()))
          {
            format = "n";
          }
          else
          {
            format = "n";
          }
        
          fu.Visibility = System.Windows.Visibility.Visible;

          // When not opened from the report, the single total for the selected key is shown in
          // invariant culture.
          if (!openfromreport)
            fy.Text = dk[eu.Text.ToString()].ToString(format, CultureInfo.InvariantCulture);
          else
            if (!gridPortfolio.IsDataSource)
            fy.Text = dk.Where(x => x.Key.StartsWith(Global._clearerTradingCode)).Sum(y=>y.Value).ToString(format);
          else
            fy.Text = dk[eu.Text.ToString()].ToString(format);
        }
        else
        {
          fy.Text = string.Empty;
          fu.Visibility = System.Windows.Visibility.Collapsed;
        }
      }
      catch (Exception ex)
      {
        Logger.Logger.LogWrite(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, "UpdateDICPNLVExpiry", ex);
      }
    }
    
    }
}
