/*
 * Drives the Ignite toolbar of a chart: it resyncs the call and level menus to the chart's trade
 * type, turns a graph key into a pair of strings or an expiry code, and handles toolbar clicks by
 * handing off to the parent GraphContainer. Several handlers first reassign the shared `anz` field
 * from GetParentContainer. The navigation handlers and UpdateIgniteCallsAndLevels use `anz` as it
 * was last set. `igcUpdateCall` is cleared in UpdateIgniteCallsAndLevels and read in
 * tsUpdateIgns_Click, where it decides whether a pending call or the chart's config string is
 * saved. Most methods log exceptions instead of rethrowing them.
 */
namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.Indicators;
    using Pelralix.TradeTiger.Ignite.Model;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Clears the pending update state, then picks the call trade type matching this chart via
        /// IsCurrentCallTradeType and replays the matching menu actions for the current Ignite
        /// mode.
        /// </summary>
        public void UpdateIgniteCallsAndLevels()
        {
            try
            {
                // With this null, a later tsUpdateIgns_Click takes its config-string branch until
                // a call is stored here again.
                this.igcUpdateCall = null;
                this.igcUpdateHL = null;
                this.IgniteUpdateCount = 0;
                this.tsUpdate.Text = "0";
                // FirstOrDefault gives null when no trade type matches; that case is logged as
                // info and both menus are left untouched.
                IgniteCallTradeType tradeType = IgniteSingleton.Instance.IgniteCallTradeTypes.FirstOrDefault<IgniteCallTradeType>(new Func<IgniteCallTradeType, bool>(this.IsCurrentCallTradeType));
                if (tradeType == null)
                {
                    Logger.Logger.LogInfo(GeneralEvents.Reference, this, "UpdateIgniteCallsAndLevels Exception:" + Constants.ErrorTradeNotFound);
                }
                else
                {
                    if (this.anz.IgniteTradeMode == WinFormChartConstant.Mode.XLTCalls)
                    {
                        // Find searches nested drop-down items too, and the first item whose name
                        // equals the trade type is used.
                        ToolStripMenuItem item = (ToolStripMenuItem) this.aom.DropDownItems.Find(tradeType.TradeType, true).FirstOrDefault<ToolStripItem>();
                        // The graph key is stored on the item's Tag before the item is passed as
                        // sender to UpdateCallMenu.
                        item.Tag = this.anz.GraphKey;
                        this.UpdateCallMenu(item, null);
                    }
                    // The hit-list lookup is reached only after a call trade type was found,
                    // whatever the current mode.
                    IgniteHitListTradeType type2 = IgniteSingleton.Instance.IgniteHitListTradeTypeList.FirstOrDefault<IgniteHitListTradeType>(new Func<IgniteHitListTradeType, bool>(this.IsCurrentHitListTradeType));
                    if (type2 == null)
                    {
                        Logger.Logger.LogInfo(GeneralEvents.Reference, this, "UpdateIgniteCallsAndLevels Exception:" + Constants.ErrorIGLevelNotFound);
                    }
                    else
                    {
                        // The level item is looked up in every mode but used only in IgniteLevels
                        // mode.
                        ToolStripMenuItem item2 = (ToolStripMenuItem) this.iGLevelsToolStripMenuItem.DropDownItems.Find(type2.TradeType, true).FirstOrDefault<ToolStripItem>();
                        if (this.anz.IgniteTradeMode == WinFormChartConstant.Mode.IgniteLevels)
                        {
                            // Invokes the click handler directly, as if the user had picked that
                            // level item.
                            this.tsIgnLevels_click(item2, null);
                        }
                    }
                }
            }
            catch (ArgumentException exception)
            {
                // ArgumentException and all other exceptions are logged the same way.
                Logger.Logger.Log(GeneralEvents.Reference, this, "UpdateIgniteCallsAndLevels Exception:" + exception.ToStringCustom());
            }
            catch (Exception exception2)
            {
                Logger.Logger.Log(GeneralEvents.Reference, this, "UpdateIgniteCallsAndLevels Exception:" + exception2.ToStringCustom());
            }
        }

        /// <summary>
        /// Maps the key's graph data type to a string pair. EquityCash gives (cash-market symbol,
        /// underlying). EquityFutures gives (underlying, "0"). For example, EquityOptions with
        /// instrument master 5 gives ("5" followed by Constants.hyphen, underlying). Other types,
        /// or any exception, give ("", "").
        /// </summary>
        private Tuple<string, string> GetIGCSToIA(GraphKey key)
        {
            try
            {
                switch (key.ToStringCustom().GetGraphDataType().ToEnum<Constants.GraphDataType>())
                {
                    case Constants.GraphDataType.EquityCash:
                    {
                        return new Tuple<string, string>(Constants.SymbolCashMarket, key.GetUnderlyingOrSymbol());
                    }
                    case Constants.GraphDataType.EquityFutures:
                    {
                        return new Tuple<string, string>(key.GetUnderlyingOrSymbol(), "0");
                    }
                    case Constants.GraphDataType.EquityOptions:
                    {
                        // A positive instrument master selects the instrument-prefixed pair;
                        // otherwise options fall back to the same pair as cash.
                        if (key.InstrumentMaster() > 0)
                        {
                            int instrument = key.InstrumentMaster();
                            return new Tuple<string, string>(instrument.ToString() + Constants.hyphen.ToStringCustom(), key.GetUnderlyingOrSymbol());
                        }
                        return new Tuple<string, string>(Constants.SymbolCashMarket, key.GetUnderlyingOrSymbol());
                    }
                    default:
                    {
                        return new Tuple<string, string>("", "");
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Logger.Log(GeneralEvents.Reference, this, "GetIGCSToIA Exception:" + exception.ToStringCustom());
                return new Tuple<string, string>("", "");
            }
        }

        /// <summary>
        /// Encodes the key's instrument type as a byte: 1 futures, 2 weekly options, 3 other
        /// options, 4 warrants or debt, 5 currency options, 6 currency forward index. It returns 0
        /// for a null or unlisted type and for any exception.
        /// </summary>
        private byte GetExpiryType(GraphKey gKey)
        {
            try
            {
                GraphKey key = gKey;
                string str = key.GetInstrumentType();
                if (str != null)
                {
                    if (str == Constants.FutureIndex || str == Constants.FutureStock)
                    {
                        return 1;
                    }
                    if (str == Constants.OptionIndex || str == Constants.OptionStock)
                    {
                        // The cast expects the scrip to be a DerScripMaster; an
                        // InvalidCastException, or a null scrip dereferenced on the next line,
                        // ends in the catch and returns 0.
                        DerScripMaster scrip = (DerScripMaster) ScripMaster.GetScrip(key.GetInstrumentType(), key.GetScripCode());
                        if (scrip.ExpiryType == Constants.WeeklyExpiry)
                        {
                            return 2;
                        }
                        return 3;
                    }
                    if (str == Constants.Warrants || str == Constants.Debt)
                    {
                        return 4;
                    }
                    if (str == Constants.CurrencyOptionIndex || str == Constants.CurrencyOptionStock)
                    {
                        return 5;
                    }
                    if (str == Constants.CurrencyForwardIndex)
                    {
                        return 6;
                    }
                }
                return 0;
            }
            catch (Exception exception)
            {
                Logger.Logger.Log(GeneralEvents.Reference, this, "getExpiryType Exception:" + exception.ToStringCustom());
                return 0;
            }
        }

        /// <summary>
        /// Refreshes `anz` from the parent and asks it to show the Ignite settings; the returned
        /// flag is not used.
        /// </summary>
        private void tsIgnSetting_Click(object sender, EventArgs e)
        {
            try
            {
                anz = (GraphContainer)this.GetParentContainer();
                bool flag1 = anz.ShowIgniteTradeSetting(Constants.ActionName.IgniteSettings);
            }
            catch (Exception exception)
            {
                Logger.Logger.Log(GeneralEvents.Reference, this, "tsIgnSetting_Click Exception:" + exception.ToStringCustom());
            }
        }

        /// <summary>
        /// Same as the settings handler but for layout settings, with no try/catch, so exceptions
        /// reach the caller.
        /// </summary>
        private void tsLayoutSetting_Click(object sender, EventArgs e)
        {
            anz = (GraphContainer)this.GetParentContainer();
            bool flag1 = anz.ShowIgniteTradeSetting(Constants.ActionName.LayOutSetting);
        }

        /// <summary>
        /// Uses `anz` as last assigned; it is not refreshed from the parent here.
        /// </summary>
        private void tsNext_Click(object sender, EventArgs e)
        {
            GraphContainer.NextChart(this.anz);
        }

        private void tsPrev_Click(object sender, EventArgs e)
        {
            GraphContainer.PreviousChart(this.anz);
        }

        private void tsSearch_Click(object sender, EventArgs e)
        {
            GraphContainer.Search(this.anz);
        }

        /// <summary>
        /// Refreshes `anz` from the parent before asking it to reload Ignite data.
        /// </summary>
        private void tsRefreshIgns_Click(object sender, EventArgs e)
        {
            try
            {
                anz = (GraphContainer)this.GetParentContainer();
                anz.RefreshIgnite();
            }
            catch (Exception exception)
            {
                Logger.Logger.Log(GeneralEvents.Reference, this, "tsRefreshIgns_Click Exception:" + exception.ToStringCustom());
            }
        }

        /// <summary>
        /// Chooses what to save and under which access module, then hands it to the parent's
        /// ResponseofTradeSave. A pending call is sent with flag true. Otherwise the config string
        /// is sent with flag false, and under the Target module its second field may be rewritten
        /// first.
        /// </summary>
        private void tsUpdateIgns_Click(object sender, EventArgs e)
        {
            try
            {
                Constants.eAccessModule module = Constants.eAccessModule.IgniteLevels;
                this.anz = (GraphContainer)this.GetParentContainer();
                bool flag;
                string content = string.Empty;
                // Outside MyAnalysis and XLTCalls, a pending call is saved under IgniteLevels.
                if ((this.anz.IgniteTradeMode != WinFormChartConstant.Mode.MyAnalysis) && (this.anz.IgniteTradeMode != WinFormChartConstant.Mode.XLTCalls) && (this.igcUpdateCall != null))
                {
                    content = this.igcUpdateCall.ToString();
                    flag = true;
                    module = Constants.eAccessModule.IgniteLevels;
                }
                else if ((this.anz.IgniteTradeMode == WinFormChartConstant.Mode.XLTCalls) && (this.igcUpdateCall != null))
                {
                    // In XLTCalls mode a pending call is saved under Target instead.
                    content = this.igcUpdateCall.ToString();
                    flag = true;
                    module = Constants.eAccessModule.Target;
                }
                else
                {
                    // With no pending call, or in MyAnalysis mode, the chart's config string is
                    // sent.
                    content = this.anz.ConfigXmlString;
                    decimal num = new decimal();
                    // Target takes precedence when the user has both modules enabled; with
                    // neither, `module` keeps the IgniteLevels value set at the start.
                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Target) && UserInfo.DicModule[Constants.eAccessModule.Target])
                    {
                        module = Constants.eAccessModule.Target;
                        IgniteCall igniteCall = new IgniteCall();
                        // Targets are found by tool colour: magenta gives TP1, green TP2 and red
                        // TP3. The first match of each colour is cast to Target1New.
                        Target1New new3 = (Target1New) this.anz.lstTools.FirstOrDefault<ITool>(tool => tool.ToolColor == Color.Magenta);
                        Target1New new4 = (Target1New) this.anz.lstTools.FirstOrDefault<ITool>(tool => tool.ToolColor == Color.Green);
                        Target1New new5 = (Target1New) this.anz.lstTools.FirstOrDefault<ITool>(tool => tool.ToolColor == Color.Red);
                        string tt = Constants.TrailingTP;
                        // All three targets must exist; otherwise the config string is sent
                        // unchanged.
                        if (((new3 != null) && (new4 != null)) && (new5 != null))
                        {
                            if (new3 != null)
                            {
                                igniteCall.TP1(new3.Price.ToString(tt));
                            }
                            else
                            {
                                igniteCall.TP1("0");
                            }
                            igniteCall.TP2(new4.Price.ToString(tt).ToString());
                            igniteCall.TP3(new5.Price.ToString(tt).ToString());
                            // Entry price and stop loss come from the call the chart shows. Only the
                            // part of its call amount before the first '-' is used as the entry price.
                            float num2 = float.Parse(this.anz.tempIgCall.CallAmount().Split(new char[] { '-' })[0]);
                            // Reward-to-risk ratio (TP1 − entry) / (entry − stop). For example,
                            // entry 100, stop 95 and TP1 120 give 20 / 5 = 4, so `num` becomes 2.
                            float num3 = Convert.ToSingle((igniteCall.TP1() - num2) / (num2 - this.anz.tempIgCall.StopLoss()));
                            // Above 5 maps to 3, above 3 up to 5 maps to 2, and anything else,
                            // including negative ratios, maps to 1.
                            if (num3 > 5f)
                            {
                                num = new decimal(3);
                            }
                            else if ((num3 > 3f) && (num3 <= 5f))
                            {
                                num = new decimal(2);
                            }
                            else
                            {
                                num = Decimal.One;
                            }
                            // Only the second comma-separated field is replaced. A string with no
                            // comma becomes six fields with `num` in the second one.
                            string[] strArray = content.Split(new char[] { ',' });
                            if (strArray.Length > 1)
                            {
                                strArray[1] = num.ToString();
                            }
                            else
                            {
                                strArray = new string[] { "", num.ToString(), "", "", "", "" };
                            }
                            // Trailing empty fields are trimmed. For example, "a,1,b" with `num` 3
                            // becomes "a,3,b", and ",2,,,," becomes ",2".
                            content = string.Join(",", strArray).TrimEnd(new char[] { ',' });
                        }
                    }
                    else if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IgniteLevels) && UserInfo.DicModule[Constants.eAccessModule.IgniteLevels])
                    {
                        module = Constants.eAccessModule.IgniteLevels;
                    }
                    flag = false;
                }
                // The socket key identifies the connection the parent saves through, along with
                // the flag, content and module chosen above.
                this.anz.ResponseofTradeSave(flag, content, this.anz.SocketKey.ToStringCustom(), module);
            }
            catch (Exception exception)
            {
                Logger.Logger.Log(GeneralEvents.Reference, this, "tsUpdateIgns_Click Exception:" + exception.ToStringCustom());
            }
        }
    }
}
