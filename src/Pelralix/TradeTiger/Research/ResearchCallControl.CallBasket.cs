using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchCallControl : UserControl
    {
        /// <summary>
        /// The basket of calls entered on the screen: btnAddCall_Click adds the entry boxes' call to it,
        /// btnEditCall_Click/btnRemoveCall_Click change it, btnSubmitResearch_Click hands its records on and clears it.
        /// </summary>
        private readonly ResearchCallBasket jl = new ResearchCallBasket();

        /// <summary>
        /// What AddBasketDataInDB has been given since the screen opened, kept in memory.
        /// </summary>
        private readonly List<string> basketRecords = new List<string>();

        /// <summary>
        /// The step that an option call's quantity (mk) must be a whole multiple of (IsValidCall): the editor's
        /// own increment, which the screen sets to the contract's lot size for option segments.
        /// </summary>
        private long CalculatePotentialLoss(string modSegment, string segment)
        {
            return Convert.ToInt64(mk.Increment);
        }

        /// <summary>
        /// The mandatory fields of a call: a selected contract (jc, else the scrip box kv is focused), a price
        /// (kn) and a quantity above zero (mk). False with the message and the control to focus at the first gap.
        /// </summary>
        private bool IsValidInformation(ref string errorMessage, out Control ctrlToFocus)
        {
            ctrlToFocus = null;
            if (!jc || string.IsNullOrWhiteSpace(kv.Text))
            {
                errorMessage = BasketStrings.ResearchCall_ValidationScrip;
                ctrlToFocus = kv;
                return false;
            }
            if (string.IsNullOrWhiteSpace(kn.Text))
            {
                errorMessage = BasketStrings.ResearchCall_ValidationPrice;
                ctrlToFocus = kn;
                return false;
            }
            if (mk.Value <= decimal.Zero)
            {
                errorMessage = BasketStrings.ResearchCall_ValidationQuantity;
                ctrlToFocus = mk;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The price corpus of a call: every filled price box (kn, kq, kr, ks) holds a number above zero.
        /// False with the message and the first box that does not.
        /// </summary>
        private bool IsValidCorpus(ref string errorMessage, out Control ctrlToFocus)
        {
            ctrlToFocus = null;
            foreach (TextBox priceBox in new TextBox[] { kn, kq, kr, ks })
            {
                decimal price;
                if (!string.IsNullOrWhiteSpace(priceBox.Text) && (!decimal.TryParse(priceBox.Text.Trim(), out price) || price <= decimal.Zero))
                {
                    errorMessage = BasketStrings.ResearchCall_ValidationPrice;
                    ctrlToFocus = priceBox;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The mandatory fields of a sell call: those of every call (IsValidInformation).
        /// </summary>
        private bool ValidateMandatoryForSell(ref string errorMessage, out Control ctrlToFocus)
        {
            return IsValidInformation(ref errorMessage, out ctrlToFocus);
        }

        /// <summary>
        /// The mandatory fields of a buy call: those of every call (IsValidInformation).
        /// </summary>
        private bool ValidateMandatoryForBuy(ref string errorMessage, out Control ctrlToFocus)
        {
            return IsValidInformation(ref errorMessage, out ctrlToFocus);
        }

        /// <summary>
        /// The call that the entry boxes hold: the selected contract (jd, je, jf), the scrip (kv), its price (GB),
        /// the side (kh), the quantity (mk) and the prices (kn, kq, kr).
        /// </summary>
        private ResearchCallBaseData CallFromFields()
        {
            return new ResearchCallBaseData
            {
                Exchange = jd,
                Instrument = je,
                ScripCode = jf,
                ScripName = kv.Text,
                CMP = GB.Text,
                OrderTradeType = Convert.ToString(kh.SelectedValue),
                Quantity = mk.Value.ToString(),
                BuySellRate1 = kn.Text,
                BuySellRate2 = kq.Text,
                BuySellRange = kr.Text
            };
        }

        /// <summary>
        /// Adds the entry boxes' call to the basket (shown in mr); the first call added is kept in jo.
        /// </summary>
        private void AddResearchCallsAccordionally()
        {
            ResearchCallBaseData call = CallFromFields();
            jl.ListOfResearchCalls.Add(call);
            if (jo == null) { jo = call; }
            if (mr.ItemsSource == null) { mr.ItemsSource = jl.ListOfResearchCalls; }
        }

        /// <summary>
        /// Puts the entry boxes' call in place of the basket's call at row jk (LoadSelectedResearchCall), then
        /// goes back to add mode (jk = -1); with no such row the call is added.
        /// </summary>
        private void EditResearchCallsAccordionally()
        {
            if (jk >= 0 && jk < jl.ListOfResearchCalls.Count)
            {
                jl.ListOfResearchCalls[jk] = CallFromFields();
                if (jk == 0) { jo = jl.ListOfResearchCalls[0]; }
                jk = -1;
            }
            else
            {
                AddResearchCallsAccordionally();
            }
        }

        /// <summary>
        /// Removes the calls selected in mr from the basket.
        /// </summary>
        private void RemoveResearchCallsAccordionally()
        {
            foreach (ResearchCallBaseData call in mr.SelectedItems.OfType<ResearchCallBaseData>().ToList())
            {
                jl.ListOfResearchCalls.Remove(call);
            }
            jo = jl.ListOfResearchCalls.FirstOrDefault();
            jk = -1;
        }

        /// <summary>
        /// Loads the call selected in mr into the entry boxes and keeps its row in jk, so that the next add
        /// replaces it (EditResearchCallsAccordionally).
        /// </summary>
        private void LoadSelectedResearchCall()
        {
            ResearchCallBaseData call = mr.SelectedItem as ResearchCallBaseData;
            if (call == null) { return; }
            jk = jl.ListOfResearchCalls.IndexOf(call);
            jc = true;
            jd = call.Exchange;
            je = call.Instrument;
            jf = call.ScripCode;
            kv.Text = call.ScripName;
            GB.Text = call.CMP;
            kh.SelectedValue = call.OrderTradeType;
            decimal quantity;
            mk.Value = decimal.TryParse(call.Quantity, out quantity) ? quantity : decimal.Zero;
            kn.Text = call.BuySellRate1;
            kq.Text = call.BuySellRate2;
            kr.Text = call.BuySellRange;
        }

        /// <summary>
        /// Clears the entry boxes, as a new instrument type does (cbInstrumentType_SelectionChanged).
        /// </summary>
        private void ClearAllFields()
        {
            kv.Clear();
            GB.Clear();
            HB.Clear();
            IB.Clear();
            JB.Clear();
            KB.Clear();
            LB.Clear();
            mk.Clear();
            mk.Value = decimal.Zero;
            NB.Clear();
            kn.Clear();
            kq.Clear();
            kr.Clear();
            ks.Clear();
        }

        /// <summary>
        /// Shows the entry boxes of a call (the panel mp).
        /// </summary>
        private void AllFieldExVisibility()
        {
            mp.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Empties the basket and goes back to add mode.
        /// </summary>
        private void ResetBasketCalls()
        {
            jl.ListOfResearchCalls.Clear();
            jl.ClearMinQtyAndMaxQtyNSEOPT();
            jl.ClearMinMaxDeviationPrice();
            jo = null;
            jk = -1;
        }

        /// <summary>
        /// The submit control (mt) is enabled while the basket holds calls.
        /// </summary>
        private void BtnSubmitBasketTemp()
        {
            mt.IsEnabled = jl.ListOfResearchCalls.Count > 0;
        }

        /// <summary>
        /// After a submit: the basket and the entry boxes are emptied and the screen is back in add mode.
        /// </summary>
        private void ResetAfterSubmit()
        {
            ResetBasketCalls();
            ClearAllFields();
            BtnSubmitBasketTemp();
        }

        /// <summary>
        /// A basket of one side is handed on only when all its calls are of one symbol; else the user is told
        /// and nothing is handed on.
        /// </summary>
        private void CheckIfDifferentSymbolExistsInBasketForDBValidation(List<string> symbols)
        {
            if (symbols.Distinct().Count() > 1)
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(BasketStrings.ResearchCall_ValidationSymbol, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                return;
            }
            List<string> records = jl.GetAllOMSRecords(_researchCall);
            if (records != null) { AddBasketDataInDB(records); }
        }

        /// <summary>
        /// Keeps the basket's records in memory (basketRecords) and hands them on through the control's OnResearchCall
        /// event, whose handler publishes them (TradeTigerClient.UpdateResearchResponse).
        /// </summary>
        private void AddBasketDataInDB(List<string> basketData)
        {
            basketRecords.AddRange(basketData);
            if (_onResearchCallEvent != null) { _onResearchCallEvent(this, basketData); }
        }

        /// <summary>
        /// The segment key of a call's exchange segment (IsValidCall): the selected contract's exchange (jd)
        /// already holds it in the form the checks switch on ("NSE.OPTIDX", "NSE.OPTSTK.WEEK" ...).
        /// </summary>
        private static class Utilities
        {
            internal static string GetStrangeSegment(string exchange)
            {
                return exchange ?? string.Empty;
            }
        }

        /// <summary>
        /// The texts of the basket checks: each is valued by its own name (as Strings).
        /// </summary>
        private static class BasketStrings
        {
            internal const string ResearchCall_ValidationScrip = "ResearchCall_ValidationScrip";
            internal const string ResearchCall_ValidationPrice = "ResearchCall_ValidationPrice";
            internal const string ResearchCall_ValidationQuantity = "ResearchCall_ValidationQuantity";
            internal const string ResearchCall_ValidationSymbol = "ResearchCall_ValidationSymbol";
        }

        /// <summary>
        /// The in-memory basket of research calls (jl).
        /// </summary>
        private sealed class ResearchCallBasket
        {
            /// <summary>
            /// The calls of the basket, in the order they were added.
            /// </summary>
            internal ObservableCollection<ResearchCallBaseData> ListOfResearchCalls { get; } = new ObservableCollection<ResearchCallBaseData>();

            /// <summary>
            /// The symbols of the basket's sell calls; null when there are none.
            /// </summary>
            internal ObservableCollection<string> GetAllSymbolSellData
            {
                get { return SymbolsOfSide("SELL"); }
            }

            /// <summary>
            /// The symbols of the basket's buy calls; null when there are none.
            /// </summary>
            internal ObservableCollection<string> GetAllSymbolBuyData
            {
                get { return SymbolsOfSide("BUY"); }
            }

            /// <summary>
            /// The segments the basket's calls are in, each once; null when the basket is empty.
            /// </summary>
            internal ObservableCollection<string> GetAllSegmentData
            {
                get
                {
                    List<string> segments = ListOfResearchCalls.Select(c => c.Instrument).Distinct().ToList();
                    return segments.Count == 0 ? null : new ObservableCollection<string>(segments);
                }
            }

            /// <summary>
            /// The basket keeps no quantity limits for NSE options (nothing sets them), so there is nothing to clear.
            /// </summary>
            internal void ClearMinQtyAndMaxQtyNSEOPT()
            {
            }

            /// <summary>
            /// The basket keeps no deviation price limits (nothing sets them), so there is nothing to clear.
            /// </summary>
            internal void ClearMinMaxDeviationPrice()
            {
            }

            /// <summary>
            /// Puts the basket's calls in the screen's research call as its legs (its ResearchDataList, which the grid
            /// dgResearchCall shows) and gives the call's records in the research message layout
            /// (AdvancedResearchCall.GetResearchRecords), which the OnResearchCall event hands on to be published;
            /// null when the basket is empty.
            /// </summary>
            internal List<string> GetAllOMSRecords(AdvancedResearchCall researchCall)
            {
                if (researchCall == null || ListOfResearchCalls.Count == 0) { return null; }
                researchCall.ResearchDataList.Clear();
                foreach (ResearchCallBaseData call in ListOfResearchCalls)
                {
                    researchCall.ResearchDataList.Add(call);
                }
                return researchCall.GetResearchRecords();
            }

            private ObservableCollection<string> SymbolsOfSide(string side)
            {
                List<string> symbols = ListOfResearchCalls.Where(c => string.Equals(c.OrderTradeType, side, StringComparison.OrdinalIgnoreCase)).Select(c => c.ScripCode).ToList();
                return symbols.Count == 0 ? null : new ObservableCollection<string>(symbols);
            }
        }
    }

    public partial class ResearchCallBaseData
    {
        /// <summary>
        /// The name of the basket the call is submitted in (btnSubmitResearch_Click copies it from NB).
        /// </summary>
        public string BasketName { get; set; }
    }
}
