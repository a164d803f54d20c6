using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class NewHitMap : UserControl
    {
        HeatMap hModelnew = new HeatMap();
        object objSyncContext = new object();
        public HeatMapList lstMap { get; set; }

        public void UpdatePrice(MarketWatchVO objMarketWatchVO)
        {
            try
            {
                // Ticks can arrive before the list exists; missing pieces are skipped silently
                // rather than treated as errors.
                if (objSyncContext == null || lstMap == null || objMarketWatchVO == null || objMarketWatchVO.CurrentTick == null)
                {
                    return;
                }
                object lockObj = objSyncContext;
                lock (lockObj)
                {
                    // Matches on both segment code (with the stored code trimmed) and token,
                    // because the same token can appear in different segments.
                    for (int i = 0; i < lstMap.Count; i++)
                    {
                        HeatMap heatMAP = lstMap[i];
                        if (heatMAP == null || heatMAP.Exc_Code == null)
                        {
                            continue;
                        }
                        if (heatMAP.Exc_Code.Trim() == objMarketWatchVO.CurrentTick.ExchCode)
                        {
                            if (heatMAP.Token == objMarketWatchVO.CurrentTick.ScripCode)
                            {
                                try
                                {
                                    if (objMarketWatchVO.CurrentTick.LTPrice > 0)
                                    {
                                        hModelnew.Exc_Code = heatMAP.Exc_Code;
                                        hModelnew.ExchangeCode = Global.Utility.GetExchangeStringByEnum(hModelnew.Exc_Code);
                                        hModelnew.Script = heatMAP.Script;
                                        hModelnew.Token = heatMAP.Token;
                                        hModelnew.ExTime = heatMAP.ExTime;
                                        hModelnew.TradedPrice = objMarketWatchVO.CurrentTick.LTPrice;
                                        hModelnew.LastTradedPrice = objMarketWatchVO.CurrentTick.LastTradedPrice;
                                        hModelnew.LowerCircuit = objMarketWatchVO.CurrentTick.LowerCkt;
                                        hModelnew.BestSellPrice = objMarketWatchVO.CurrentTick.OfferPrice1;
                                        hModelnew.UpperCircuit = objMarketWatchVO.CurrentTick.UpperCkt;
                                        hModelnew.BestBuyPrice = objMarketWatchVO.CurrentTick.BidPrice1;
                                        hModelnew.ChangeAverageTradePercentage = objMarketWatchVO.CurrentTick.ChangeAverageTradePercentage;
                                        hModelnew.SetWeight(heatMAP.Weight);

                                        if (hModelnew.ExchangeCode == "Derivative")
                                        {
                                            hModelnew.TotalTradedQuantity = objMarketWatchVO.CurrentTick.TotalTradedQty;
                                        }

                                        float prvW = heatMAP.percentChange;
                                        if (SelecetdSortIndex == 0)
                                        {
                                            hModelnew.ColorSetter = ColorSet(objMarketWatchVO.CurrentTick.PerChange);
                                        }
                                        else if (SelecetdSortIndex == 1)
                                        {
                                            hModelnew.ColorSetter = ColorSet(objMarketWatchVO.CurrentTick.ChangeAverageTradePercentage);
                                        }
                                        else if (SelecetdSortIndex == 2)
                                        {
                                            if (PrevSelecetdSortIndex == 1)
                                            {
                                                hModelnew.ColorSetter = ColorSet(objMarketWatchVO.CurrentTick.ChangeAverageTradePercentage);
                                            }
                                            else if (PrevSelecetdSortIndex == 0)
                                            {
                                                hModelnew.ColorSetter = ColorSet(objMarketWatchVO.CurrentTick.PerChange);
                                            }
                                        }
                                        hModelnew.percentChange = objMarketWatchVO.CurrentTick.PerChange;

                                        hModelnew.ActivityTime = string.Empty;
                                        hModelnew.LastTradeTime = string.Empty;

                                        // Locked-at-lower-circuit case: best sell price and last
                                        // traded price both equal the lower circuit.
                                        if (objMarketWatchVO.CurrentTick.LowerCkt == objMarketWatchVO.CurrentTick.OfferPrice1)
                                        {
                                            if (objMarketWatchVO.CurrentTick.LowerCkt == objMarketWatchVO.CurrentTick.LastTradedPrice)
                                            {
                                                hModelnew.ActivityTime = string.Empty;
                                                hModelnew.LastTradeTime = string.Empty;
                                                this.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate
                                                {
                                                    string prevTime = heatMAP.UpdateTime == null ? string.Empty : heatMAP.UpdateTime.ToString();
                                                    if (hModelnew.UpdateTime != null && prevTime != hModelnew.UpdateTime.ToString())
                                                    {
                                                        hModelnew.upDown = objMarketWatchVO.CurrentTick.PerChange > prvW;
                                                        hModelnew.ExTime = Global.Utility.GetFormattedExchangeTimeToSeconds(ref Constants.ExchangeTime, 10);
                                                    }
                                                    // hModelnew holds the new tile values and is handed
                                                    // to the list here; the old tile object then becomes
                                                    // the scratch object for the next update. Because of
                                                    // this swap, hModelnew and the list entry must not
                                                    // be the same reference.
                                                    lstMap.ReplaceItem(heatMAP, hModelnew, i);
                                                    // Runs inside the dispatcher callback, so the swap
                                                    // happens on the UI thread. The worker thread
                                                    // continues the loop meanwhile with the scratch
                                                    // object.
                                                    hModelnew = heatMAP;
                                                }));
                                                // Lower circuit reached with a matching seller and
                                                // last trade: the tile is replaced with empty status
                                                // texts and none of the flag checks below are run.
                                                continue;
                                            }
                                        }
                                        // The flag settings are read from the first entry of
                                        // ImagesColors only, whichever colour mode is active. They
                                        // append comma-terminated codes, and each code is added at
                                        // most once.
                                        if (Constants.ImagesColors[0].IsLowerCircuit)
                                        {
                                            if (objMarketWatchVO.CurrentTick.LastTradedPrice == objMarketWatchVO.CurrentTick.LowerCkt)
                                            {
                                                if (!hModelnew.ActivityTime.Contains("L"))
                                                {
                                                    hModelnew.ActivityTime = hModelnew.ActivityTime + "L,";
                                                }
                                            }
                                        }
                                        if (Constants.ImagesColors[0].IsSellerAtLowerCircuit)
                                        {
                                            if (objMarketWatchVO.CurrentTick.LastTradedPrice == objMarketWatchVO.CurrentTick.OfferPrice1)
                                            {
                                                if (!hModelnew.ActivityTime.Contains("SLL"))
                                                {
                                                    hModelnew.ActivityTime = hModelnew.ActivityTime + "SLL,";
                                                }
                                            }
                                        }
                                        if (Constants.ImagesColors[0].IsCloseToLowerCircuit)
                                        {
                                            if (objMarketWatchVO.CurrentTick.BidQty1 > 0f)
                                            {
                                                if (objMarketWatchVO.CurrentTick.LTPrice >= objMarketWatchVO.CurrentTick.LowerCkt)
                                                {
                                                    if (!hModelnew.LastTradeTime.Contains("CLL"))
                                                    {
                                                        hModelnew.LastTradeTime = hModelnew.LastTradeTime + "CLL,";
                                                    }
                                                }
                                            }
                                        }
                                        if (Constants.ImagesColors[0].IsSellerLimit)
                                        {
                                            if (objMarketWatchVO.CurrentTick.OfferQty1 > 0f)
                                            {
                                                if (objMarketWatchVO.CurrentTick.LTPrice <= objMarketWatchVO.CurrentTick.OfferPrice1)
                                                {
                                                    if (!hModelnew.LastTradeTime.Contains("SSL"))
                                                    {
                                                        hModelnew.LastTradeTime = hModelnew.LastTradeTime + "SSL,";
                                                    }
                                                }
                                            }
                                        }
                                        if (Constants.ImagesColors[0].IsCloseToUpperCircuit)
                                        {
                                            if (objMarketWatchVO.CurrentTick.UpperCkt > 0f)
                                            {
                                                if (objMarketWatchVO.CurrentTick.LTPrice >= objMarketWatchVO.CurrentTick.UpperCkt)
                                                {
                                                    if (objMarketWatchVO.CurrentTick.LTPrice >= objMarketWatchVO.CurrentTick.LowerCkt)
                                                    {
                                                        if (objMarketWatchVO.CurrentTick.Exchange != Constants.ExCode.NF)
                                                        {
                                                            if (objMarketWatchVO.CurrentTick.Exchange != Constants.ExCode.BF)
                                                            {
                                                                if (!hModelnew.LastTradeTime.Contains("CUL,"))
                                                                {
                                                                    hModelnew.LastTradeTime = hModelnew.LastTradeTime + "CUL,";
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (Constants.ImagesColors[0].IsBuyerLimit)
                                        {
                                            if (objMarketWatchVO.CurrentTick.LowerCkt > 0f)
                                            {
                                                if (objMarketWatchVO.CurrentTick.LTPrice <= objMarketWatchVO.CurrentTick.LowerCkt)
                                                {
                                                    if (objMarketWatchVO.CurrentTick.LTPrice <= objMarketWatchVO.CurrentTick.OfferPrice1)
                                                    {
                                                        if (!hModelnew.LastTradeTime.Contains("CBL,"))
                                                        {
                                                            if (objMarketWatchVO.CurrentTick.Exchange != Constants.ExCode.NF)
                                                            {
                                                                if (objMarketWatchVO.CurrentTick.Exchange != Constants.ExCode.BF)
                                                                {
                                                                    hModelnew.LastTradeTime = hModelnew.LastTradeTime + "CBL,";
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // A trailing comma is trimmed from ActivityTime only when
                                        // LastTradeTime is empty. When both texts are filled,
                                        // ActivityTime keeps its separator, so the two texts read
                                        // as one joined list.
                                        if (hModelnew.ActivityTime.Length > 0)
                                        {
                                            if (hModelnew.LastTradeTime.Length == 0)
                                            {
                                                hModelnew.ActivityTime = hModelnew.ActivityTime.Substring(0, hModelnew.ActivityTime.Length - 1);
                                            }
                                        }

                                        if (hModelnew.LastTradeTime.Length > 0)
                                        {
                                            hModelnew.LastTradeTime = hModelnew.LastTradeTime.Substring(0, hModelnew.LastTradeTime.Length - 1);
                                        }
                                        EndReplace();

                                        // Background-priority Invoke blocks this thread until the
                                        // UI thread finishes the replace, and all of this runs
                                        // while objSyncContext is held. The UI thread must never
                                        // wait on objSyncContext while such an update is pending.
                                        this.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate
                                        {
                                            string prevTime = heatMAP.UpdateTime == null ? string.Empty : heatMAP.UpdateTime.ToString();
                                            if (hModelnew.UpdateTime != null && prevTime != hModelnew.UpdateTime.ToString())
                                            {
                                                hModelnew.upDown = objMarketWatchVO.CurrentTick.PerChange > prvW;
                                                hModelnew.ExTime = Global.Utility.GetFormattedExchangeTimeToSeconds(ref Constants.ExchangeTime, 10);
                                            }
                                            lstMap.ReplaceItem(heatMAP, hModelnew, i);
                                        }));
                                        // Runs after the Invoke has returned, so the replaced tile
                                        // is already in the list before its old object is reused
                                        // as scratch.
                                        hModelnew = heatMAP;
                                    }
                                    // A token appears at most once per tick, so the scan stops at
                                    // the first match. A price of zero or less leaves the tile
                                    // unchanged.
                                    break;
                                }
                                catch (Exception ex)
                                {
                                    GeneralEvents.Reference.LogError(this, ex.ToString());
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
        }
        /// <summary>
        /// Removes leading and trailing separators from the status texts
        /// </summary>
        private void EndReplace()
        {
            try
            {
                // Only the first matching case in this chain is applied. Each case checks the
                // other text's length so that a lone separator is removed only when the other text
                // is empty or a single character.
                if (hModelnew.LastTradeTime.StartsWith(Constants.Comma) && hModelnew.ActivityTime.Length < 2)
                {
                    hModelnew.LastTradeTime = hModelnew.LastTradeTime.Substring(1);
                }
                else if (hModelnew.ActivityTime.StartsWith(Constants.Comma) && hModelnew.ActivityTime.Length < 2)
                {
                    hModelnew.ActivityTime = hModelnew.ActivityTime.Substring(1);
                }
                else if (hModelnew.LastTradeTime.EndsWith(Constants.Comma) && hModelnew.ActivityTime.Length < 2)
                {
                    hModelnew.LastTradeTime = hModelnew.LastTradeTime.Substring(0, hModelnew.LastTradeTime.Length - 1);
                }
                else if (hModelnew.ActivityTime.EndsWith(Constants.Comma) && hModelnew.LastTradeTime.Length < 2)
                {
                    hModelnew.ActivityTime = hModelnew.ActivityTime.Substring(0, hModelnew.ActivityTime.Length - 1);
                }

                // The split yields an empty last element exactly when the text ends with a comma,
                // so this check strips one trailing comma.
                if (hModelnew.LastTradeTime.EndsWith(Constants.Comma))
                {
                    String[] strArray = hModelnew.LastTradeTime.Split(new char[] { ',' });
                    if (strArray[strArray.Count() - 1] == "")
                    {
                        hModelnew.LastTradeTime = hModelnew.LastTradeTime.Substring(0, hModelnew.LastTradeTime.Length - 1);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
        }
    }
}
