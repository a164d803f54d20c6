/*
 * Builds static lookup tables for the portfolio greeks watch from the derivative and cash scrip
 * masters. LoadScrip stores both masters in static fields, then runs a chain of LINQ queries, each
 * feeding one dictionary: option code to future code, cash symbol to code, code to lot size,
 * future code to expiry, expiry to days remaining, and non-future code to expiry. This method only
 * adds entries, except for lot sizes, which are overwritten. An exception at any step is logged
 * and ends the method, so the tables stay filled only up to that step.
 */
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
    /// Reads the derivative and cash scrip masters and loads the option/future, lot size and expiry lookups.
    /// </summary>
    /// <param name="dictionary">Dictionary of DerScripMaster</param>
    /// <param name="cashdictionary">Dictionary of CashScripMaster</param>
    public static void LoadScrip(Dictionary<string, DerScripMaster> dictionary, Dictionary<string, CashScripMaster> cashdictionary)
    {
      try
      {
        // The queries below read these static fields, so both masters must be assigned before any
        // query runs.
        nfScripMaster = dictionary;
        nfCashScripMaster = cashdictionary;

        // Each option is paired with every future ("FUT") that has the same scrip name and
        // serial and expires on or before the option.
        var OptScrips = from scrip in nfScripMaster.Values
                        join futscrip in nfScripMaster.Values on scrip.Name equals futscrip.Name
                        where scrip.OrganIndexSerial == futscrip.OrganIndexSerial && Convert.ToDateTime(futscrip.ExpiryDate, CultureInfo.InvariantCulture) <= Convert.ToDateTime(scrip.ExpiryDate, CultureInfo.InvariantCulture) && scrip.OptionType != "FUT" && futscrip.OptionType == "FUT"
                        orderby scrip.MTradingSymbol
                        select new { OptToken = scrip.ScripCode, FutToken = futscrip.ScripCode };

        if (OptScrips!=null)
        {
          // The query is deferred, so the expiry date parsing and name join run here, and a bad
          // date throws at this point and skips every later table.
          foreach (var scrips in OptScrips)
          {
            // An option matched by several futures keeps only the first pair enumerated; later
            // futures for the same option are ignored.
            if (!kOptvFut.ContainsKey(Convert.ToInt32(scrips.OptToken, CultureInfo.InvariantCulture)))
            {
              // Scrip codes are converted with Convert.ToInt32, so a non-numeric code throws, is
              // caught below, and leaves the remaining tables unfilled.
              kOptvFut.Add(Convert.ToInt32(scrips.OptToken, CultureInfo.InvariantCulture), Convert.ToInt32(scrips.FutToken, CultureInfo.InvariantCulture));
            }
          }
        }

        var KCashInsDetails = from cashscrip in nfCashScripMaster.Values
                              orderby cashscrip.Symbol
                              select new { CashScripName = cashscrip.Symbol, CashScripCode = cashscrip.ScripCode };

        // The first code of a symbol that several series share is kept.
        foreach (var insDetail in KCashInsDetails)
        {
          if (!KCashSNameVSCode.ContainsKey(insDetail.CashScripName.ToString()))
            KCashSNameVSCode.Add(insDetail.CashScripName.ToString(), Convert.ToInt32(insDetail.CashScripCode));
        }

        var InstrumentDetails = from scrip in nfScripMaster.Values
                                orderby scrip.MTradingSymbol
                                select new { MScripCode = scrip.ScripCode, MLotQuantity = scrip.MarketIncrementQty };

        if (InstrumentDetails != null)
        {
          foreach (var insDetail in InstrumentDetails)
          {
            // Unlike the other tables, a repeated code overwrites the earlier value, so the last
            // record in trading-symbol order sets the lot size.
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

        var Futures = from scrips in nfScripMaster.Values
                      where scrips.OptionType == "FUT"
                      orderby scrips.MTradingSymbol
                      select new { MScripCode = scrips.ScripCode, MExpiryDate = scrips.ExpiryDate };

        if (Futures != null)
        {
          foreach (var future in Futures)
          {
            // A future code seen again keeps its first expiry.
            if (!KFutTokenVExpiry.ContainsKey(Convert.ToInt32(future.MScripCode)))
            {
              KFutTokenVExpiry.Add(Convert.ToInt32(future.MScripCode), future.MExpiryDate);
            }
          }
        }

        // Distinct compares both fields of the anonymous type, so one expiry listed with two
        // different day counts yields two rows, and the check below keeps whichever comes first.
        var expiryDate = (from scrip in nfScripMaster.Values
                          select new { ExpiryDate = scrip.ExpiryDate, NearExpiry = scrip.DaysRemaining }).Distinct();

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

        // Everything that is not a future falls into this table, not only options.
        var Optndates = from scrips in nfScripMaster.Values
                        where scrips.OptionType != "FUT"
                        orderby scrips.MTradingSymbol
                        select new { MScripCode = scrips.ScripCode, MExpiryDate = scrips.ExpiryDate };

        if (Optndates != null)
        {
          foreach (var date in Optndates)
          {
            // A repeated non-future code keeps its first expiry, matching the future table's rule.
            if (!KOptTokenVExpiry.ContainsKey(Convert.ToInt32(date.MScripCode)))
            {
              KOptTokenVExpiry.Add(Convert.ToInt32(date.MScripCode), date.MExpiryDate);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // The log entry carries the declaring type's name, the method name, the message and the
        // stack trace, and the exception is not rethrown to the caller.
        Logger.Logger.LogWrite(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, "LoadScrip" + ex.Message + " " + ex.StackTrace, ex);
      }
    }


    
  }
}
