/*
 * Fills an observable collection of NetPosition rows for a smart-search query so WPF views can
 * bind to it. GetItems clears the collection and picks a path from the first module in the input.
 * For the net-position module, it forwards the exchange, scrip and product-type parameters to the
 * shared report search. For any other module except market depth, it only raises a change
 * notification. Otherwise it searches by the first scrip's leading word and by each unrecognized
 * word. OnSearchInNetPosition calls the SSUtility delegate, adds rows that are not already
 * present, and sets the "more" visibility flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Linq;
using System.Data;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;

namespace Pelralix
{
    class NetPositionOPSR : BaseActionOPSR, INotifyPropertyChanged
    {
        private static List<MarketWatchItem> lstMarketWatchItem = ConstantXSR.TempTestList;
        /// <summary>
        /// Backing list exposed as Result. It is cleared at the start of every GetItems call and
        /// filled only by OnSearchInNetPosition, so it holds nothing but NetPosition objects.
        /// </summary>
        private ObservableCollection<ViewModelBase> m_BuyResultCollections;
        public ObservableCollection<ViewModelBase> Result
        {
            get { return this.m_BuyResultCollections; }
        }

        public string Header
        {
            get { return SSHeaders.NetPosition; }
        }
        private Visibility _visible;

        public event PropertyChangedEventHandler PropertyChanged;
        public NetPositionOPSR()
        {
            this.m_BuyResultCollections = new ObservableCollection<ViewModelBase>();
        }

        /// <summary>
        /// The null check avoids a NullReferenceException when no view has subscribed.
        /// </summary>
        public void InvokePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public List<Grid> GetGridResults(string result)
        {
            return null;
        }

        public void ClearGrids()
        {
        }

        /// <summary>
        /// isFirst is not read here. It is only passed on as one of the report-search arguments.
        /// </summary>
        public void GetItems(SmartSearchInput input, bool isFirst)
        {
            try
            {
                // Clearing first means each query shows only its own rows. The duplicate check in
                // OnSearchInNetPosition therefore compares only against rows from this same call.
                this.m_BuyResultCollections.Clear();
                this.IsMoreTextVisible = Visibility.Collapsed;
                // The count is checked before indexing. An empty Module list fails both this test
                // and the next one, so it falls to the final branch, which searches by scrips and
                // words.
                if (input.Module.Count > 0 && (input.Module[0] == SSConstants.SS_Modules.NETPOSITION))
                {
                    // A missing parameter becomes an empty string, so the report search always
                    // receives all three values in the same positions.
                    var exchange = input.Params.ContainsKey(SSConstants.SS_Params.Exchange) ? input.Params[SSConstants.SS_Params.Exchange] : string.Empty;
                    var scripName = input.Params.ContainsKey(SSConstants.SS_Params.ScripName) ? input.Params[SSConstants.SS_Params.ScripName] : string.Empty;
                    var productType = input.Params.ContainsKey(SSConstants.SS_Params.ProductType) ? input.Params[SSConstants.SS_Params.ProductType] : string.Empty;
                    // Argument order is report name, a flag (true here, false on the keyword
                    // paths), isFirst, scrip, exchange and product type. Convert.ToString turns an
                    // enum product type into its name.
                    OnSearchInNetPosition(ReportsName.NetPosition, true, isFirst, Convert.ToString(scripName), Convert.ToString(exchange), Convert.ToString(productType));
                }
                else if (input.Module.Count > 0 && (input.Module[0] != SSConstants.SS_Modules.MARKETDEPTH))
                {
                    // Other modules get no search. The collection stays empty from the Clear
                    // above, and the notification lets bound views refresh to that.
                    InvokePropertyChanged("Result");
                    return;
                }
                else
                {
                    if (input.Scrips.Count > 0)
                    {
                        // Only the text before the first space is searched. For example, a scrip
                        // name "ABC EQ" is searched as "ABC".
                        string[] sr = input.Scrips[0].ScripName.Split(' ');
                        OnSearchInNetPosition(ReportsName.NetPosition, false, isFirst, sr[0]);
                    }

                    if (input.UnrecognizedWords.Count > 0)
                    {
                        // Each word runs its own search, and rows from all searches build up in
                        // the one collection with duplicates dropped.
                        foreach (string word in input.UnrecognizedWords)
                        {
                            OnSearchInNetPosition(ReportsName.NetPosition, false, isFirst, word);
                        }
                    }
                }
                InvokePropertyChanged("Result");
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the collection may be left partly filled.
                GeneralEvents.Reference.WriteErrorLog("BuyResultRepository.GetItems : ", ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// args go unchanged to the SSUtility.OnSearchInReports delegate, which returns a table and
        /// a flag as a tuple.
        /// </summary>
        private void OnSearchInNetPosition(params object[] args)
        {
            try
            {
                DataTable GetResultTable = null;
                bool makeVisible = false;
                IsMoreTextVisible = Visibility.Collapsed;
                // With no delegate assigned, the table stays null and nothing is added.
                if (SSUtility.OnSearchInReports != null)
                {
                    var tupleRes = SSUtility.OnSearchInReports(args);
                    GetResultTable = tupleRes.Item1;
                    makeVisible = tupleRes.Item2;
                }

                if (GetResultTable != null && GetResultTable.Rows.Count > 0)
                {
                    // Each call first resets the flag to Collapsed. When GetItems runs several
                    // searches, only the last one decides the visibility.
                    if (makeVisible)
                        IsMoreTextVisible = Visibility.Visible;

                    foreach (DataRow item in GetResultTable.Rows)
                    {
                        // A row is skipped when scrip name, bracketed quantity and product type
                        // all match an existing row. For example, the same scrip found by two
                        // different words is added once.
                        if (!m_BuyResultCollections.Any(p => ((NetPosition)p).ScripName == Convert.ToString(item["ScripName"]) && ((NetPosition)p).BracktedQty == Convert.ToString(item["BracktedQty"])
                            && ((NetPosition)p).ProductType == Convert.ToString(item["ProductType"])))
                        {
                            m_BuyResultCollections.Add(
                            new NetPosition()
                            {
                                ScripName = Convert.ToString(item["ScripName"]),
                                BracktedQty = Convert.ToString(item["BracktedQty"]),
                                Quantity = Convert.ToInt32(item["Quantity"]),
                                Exchange = Convert.ToString(item["Exchange"]),
                                Price = Convert.ToDouble(item["Price"]),
                                MTM = Convert.ToDouble(item["MTM"]),
                                BPL = Convert.ToDouble(item["BPL"]),
                                Segment = Convert.ToString(item["Segment"]),
                                ProductType = Convert.ToString(item["ProductType"])
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog("HoldingInformation.OnSearchInNetPosition : ", ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Computed on each read from the current item count.
        /// </summary>
        public Visibility IsVisible
        {
            get { return (m_BuyResultCollections.Count == 0) ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>
        /// The setter raises the notification under "Result", not under this property's own name.
        /// </summary>
        public Visibility IsMoreTextVisible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                InvokePropertyChanged("Result");
            }
        }
    }
}
