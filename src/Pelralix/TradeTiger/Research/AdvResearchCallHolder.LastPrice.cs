using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Pelralix.TradeTiger.DataModel;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;
using System.Windows.Threading;
using System.Threading;
using System.Windows;
using System.ComponentModel;
namespace Pelralix.TradeTiger.Research
{
    public partial class AdvResearchCallHolder
    {
        private BindingList<AdvancedResearchCall> lstResearchCalls;
        string _researchProductType = string.Empty;
        ObservableCollection<MarketWatchItem> scripRequestList = new ObservableCollection<MarketWatchItem>();
        Thread thrdLastPriceProcess;
        CQueue<Tick> queLastPrice = new CQueue<Tick>("queLastPrice");

        public AdvResearchCallHolder(string productType)
        {
            thrdLastPriceProcess = new Thread(ProcessLastPriceData);
            thrdLastPriceProcess.IsBackground = true;
            thrdLastPriceProcess.Name = "Thread Research Price";
            thrdLastPriceProcess.Start();

            lstResearchCalls = new BindingList<AdvancedResearchCall>();
            _researchProductType = productType;
        }

        public BindingList<AdvancedResearchCall> LstResearchCalls
        {
            get { return lstResearchCalls; }
        }

        public string ResearchProductType
        {
            get { return _researchProductType; }
        }

        /// <summary>
        /// Worker loop for the price thread. A null tick ends the loop and the thread, so enqueue
        /// null only to stop it. Any other exception is reported and the loop keeps running.
        /// </summary>
        private void ProcessLastPriceData()
        {
            while (true)
            {
                try
                {
                    Tick CurrTick = queLastPrice.Dequeue();
                    if (CurrTick == null)
                        break;
                    try
                    {
                        List<ResearchCallBaseData> lstrf;
                        lock (lstResearchCalls)
                        {
                            // Takes a snapshot of the matching legs under the lock. A leg matches
                            // when both its instrument key and its exchange string equal the
                            // tick's. One tick can update legs in several calls.
                            lstrf = lstResearchCalls.
                                SelectMany((item) => item.ResearchDataList, (item, column) => new { Item = item, Column = column }).
                                Where(x => (x.Column.ScripCode == CurrTick.ScripCode && Utility.GetExchangeCode(x.Column.Exchange) == CurrTick.Exchange)).
                                Select(x => x.Column).ToList();
                        }

                        // Ticks for instruments that no call holds are dropped here, before any UI
                        // work is queued.
                        if (lstrf == null || lstrf.Count == 0)
                            continue;

                        // The legs are bound to the UI, so their price fields are written on the
                        // dispatcher thread. The lock is taken again there because other methods
                        // read the list from other threads.
                        System.Windows.Threading.DispatcherOperation a = Utility.WPFParent.Dispatcher.BeginInvoke(
                                                    System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)
                                                    delegate
                                                    {
                                                        foreach (ResearchCallBaseData item in lstrf)
                                                        {
                                                            try
                                                            {
                                                                lock (lstResearchCalls)
                                                                {
                                                                    try
                                                                    {
                                                                        // The tick's LTQ value feeds LTP. MCX and MCXE
                                                                        // prices keep two decimals (123.456 gives "123.46").
                                                                        // Other exchanges round to a whole number (123.6
                                                                        // gives "124").
                                                                        if (CurrTick.Exchange == Constants.ExCode.MCX || CurrTick.Exchange == Constants.ExCode.MCXE)
                                                                        {
                                                                            item.CMP = RoundOffUptoTwo(CurrTick.LTP.ToString());
                                                                        }
                                                                        else
                                                                        {
                                                                            item.CMP = RemoveDecimalPoints(CurrTick.LTP.ToString());
                                                                        }

                                                                        // LTPDirection takes the tick's LTT value only when
                                                                        // it differs from LTQ. The one exception is a leg
                                                                        // that has no direction yet ("" or "0"). In that
                                                                        // case it is seeded even when the two values are
                                                                        // equal.
                                                                        if (CurrTick.LTP != CurrTick.PrevPrice)
                                                                        {
                                                                            if (CurrTick.Exchange == Constants.ExCode.MCX || CurrTick.Exchange == Constants.ExCode.MCXE)
                                                                            {
                                                                                item.PreviousCMP = RoundOffUptoTwo(CurrTick.PrevPrice.ToString());
                                                                            }
                                                                            else
                                                                            {
                                                                                item.PreviousCMP = RemoveDecimalPoints(CurrTick.PrevPrice.ToString());
                                                                            }
                                                                        }
                                                                        else if (string.IsNullOrEmpty(item.PreviousCMP) || item.PreviousCMP == "0")
                                                                        {
                                                                            if (CurrTick.Exchange == Constants.ExCode.MCX || CurrTick.Exchange == Constants.ExCode.MCXE)
                                                                            {
                                                                                item.PreviousCMP = RoundOffUptoTwo(CurrTick.PrevPrice.ToString());
                                                                            }
                                                                            else
                                                                            {
                                                                                item.PreviousCMP = RemoveDecimalPoints(CurrTick.PrevPrice.ToString());
                                                                            }
                                                                        }
                                                                    }
                                                                    catch (Exception Ex)
                                                                    {
                                                                        GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Last Price update" + Ex.Message + "Source:" + Ex.Source);
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception Ex)
                                                            {
                                                                GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Last Price update: " + Ex.Message + "Source:" + Ex.Source);
                                                            }
                                                        }
                                                    });
                    }
                    catch (Exception Ex)
                    {
                        GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Last Price update Fetch " + Ex.Message + "\nSource: " + Ex.Source);
                    }
                }
                catch (ThreadAbortException)
                {
                    GeneralEvents.Reference.RiseExceptionOccuredEvent(null, "Thread abort");
                }
                catch (Exception Ex)
                {
                    GeneralEvents.Reference.RiseExceptionOccuredEvent(this, "Last Price update Fetch " + Ex.Message + "Source:" + Ex.TargetSite?.ToString() +
                                    "\nSource: " + Ex.Source + " Inner Exception: " + Ex.InnerException?.ToString());
                }
            }
        }

        /// <summary>
        /// Rounds a numeric string to a whole number. Convert.ToInt32 rounds halves to even, so
        /// 122.5 gives "122" and 123.5 gives "124". Text that does not parse comes back trimmed and
        /// unchanged. Values outside the Int32 range throw.
        /// </summary>
        private static string RemoveDecimalPoints(string s)
        {

            double dd;

            if (Double.TryParse(s.Trim(), out dd))
            {
                return "" + Convert.ToInt32(dd);
            }
            else
            {
                return s.Trim();
            }
        }


        /// <summary>
        /// Rounds a numeric string to two decimals and drops trailing zeros, so 10.50 gives "10.5".
        /// Text that does not parse comes back trimmed and unchanged.
        /// </summary>
        private static string RoundOffUptoTwo(string s)
        {

            double dd;

            if (Double.TryParse(s.Trim(), out dd))
            {
                return "" + Math.Round(dd, 2);
            }
            else
            {
                return s.Trim();
            }
        }
    }
}
