/*
 * Turns the words of a smart-search query into one PriceDetails entry for a buy order, kept in
 * Params under SS_Params.PriceDetails. The public SearchParams clears Params and passes the view
 * model, the input's scrips and the words to the private overload, which fills exchange, scrip
 * code, side, quantity, price and validity. IsCommandParamExists reads that entry back, so its
 * answer reflects only the latest SearchParams call. Keyword lookups use the constructor's
 * dictionaries, whose default comparer matches exact, case-sensitive text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// ParamHunt BUY
    /// </summary>
    public class SSBuy : IDisposable, ParamHunt
    {
        #region MEMBERS
        /// <summary>
        /// Only the literal "BUY" sets the side; "buy" or "Buy" does not match.
        /// </summary>
        private Dictionary<string, BuySellType> _BuyType;
        private Dictionary<string, SS_ProductType> _ProductType;
        private Dictionary<string, OrderValidity> _OrderValidity;
        private List<SearchWord> _SearchWords = new List<SearchWord>();
        private int _OrderQuantity;
        private SmartSearchViewModel _tmpSearchVM;
        /// <summary>
        /// Holds the result of the last SearchParams call; cleared at its start and by Dispose.
        /// </summary>
        private Dictionary<SS_Params, object> _Params;
        #endregion

        #region PUBLIC
        /// <summary>
        /// SS Buy
        /// </summary>
        public SSBuy()
        {
            _Params = new Dictionary<SS_Params, object>();
            _BuyType = new Dictionary<string, BuySellType>();
            _BuyType.Add("BUY", BuySellType.Buy);
            _ProductType = new Dictionary<string, SS_ProductType>();
            _ProductType.Add("SEC OPTION", SS_ProductType.BIGTRADE);
            _ProductType.Add("SEC_OPTION", SS_ProductType.BIGTRADE);
            _ProductType.Add("PRIORITY", SS_ProductType.INVESTMENT);
            _OrderValidity = new Dictionary<string, OrderValidity>();
            _OrderValidity.Add("DAY", OrderValidity.Day);
            _OrderValidity.Add("IOC", OrderValidity.IOC);
            _OrderValidity.Add("FOK", OrderValidity.FOK);
            _OrderValidity.Add("AON", OrderValidity.AON);
            _OrderValidity.Add("GTD", OrderValidity.GTD);
        }
        /// <summary>
        /// OrderQuantity
        /// </summary>
        public int OrderQuantity
        {
            get { return _OrderQuantity; }
            set { _OrderQuantity = value; }
        }
        /// <summary>
        /// SearchParams
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="SearchWords"></param>
        /// <param name="SsInput"></param>
        /// <returns></returns>
        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            _tmpSearchVM = sender as SmartSearchViewModel;
            _SearchWords = SearchWords;

            // Clearing first drops an earlier query's entry and lets the private overload Add the
            // PriceDetails key without a duplicate-key exception.
            _Params.Clear();
            // If sender is not a SmartSearchViewModel, the overload's first use of searchVM
            // throws, the exception is logged there, Params stays empty and this is still
            // returned.
            SearchParams(sender as SmartSearchViewModel, SsInput.Scrips, SearchWords);
            return this;
        }

        /// <summary>
        /// Params
        /// </summary>
        public Dictionary<SS_Params, object> Params
        {
            get { return _Params; }
            set { _Params = value; }
        }

        /// <summary>
        /// Builds one PriceDetails; any exception, such as Enum.Parse on a word naming no Exchange
        /// member, is logged and leaves Params without the entry.
        /// </summary>
        private void SearchParams(SmartSearchViewModel searchVM, List<ScripDetail> scrips, List<SearchWord> searchWords)
        {
            try
            {
                var r = new PriceDetails();
                if (searchVM.lstSearchWords.Count > 0)
                {
                    // The exchange is read from the view model's lstSearchWords, not from the
                    // searchWords argument, and the first EXCHANGE word wins.
                    var btype = searchVM.lstSearchWords.FirstOrDefault(p => p.KeyWordType == KeyWordType.EXCHANGE);
                    if (btype != null)
                        r.Exchange = Enum.Parse(typeof(Exchange), btype.Word.ToString()).ToString();
                    // Falls back to the scrip's own exchange only when exactly one scrip matched;
                    // with several scrips and no exchange word, Exchange stays unset.
                    if (btype == null)
                        if (scrips.Count == 1)
                        {
                            if (scrips.First().Exchange != null)
                                r.Exchange = scrips.First().Exchange;
                        }
                }
                if (scrips.Count > 0)
                {
                    // The first scrip supplies the code even when several matched.
                    r.ScripCode = scrips.First().ScripCode;
                }
                if (searchWords.Count > 0)
                {
                    // Words are read in order and a later match overwrites an earlier one, so
                    // "DAY" followed by "IOC" leaves IOC validity.
                    for (int ii = 0; ii < searchWords.Count; ii++)
                    {
                        if (this._BuyType.ContainsKey(searchWords[ii].Word.ToString()) == true)
                            r.BuySell = r.ClientBuySell = this._BuyType[searchWords[ii].Word.ToString()];
                        if (searchWords[ii].Word.Contains('@') == true)
                        {
                            var strGetArry = (searchWords[ii].Word).Split('@');
                            if (strGetArry.Length > 1)
                            {
                                int QuaValue = 0;
                                if (int.TryParse(strGetArry[0], out QuaValue))
                                {
                                    r.Quantity = QuaValue;
                                    decimal PriceValue = 0;
                                    if (decimal.TryParse(strGetArry[1], out PriceValue))
                                    {
                                        r.MarketPrice = PriceValue;
                                    }
                                }

                            }
                        }
                        if (this._OrderValidity.ContainsKey(searchWords[ii].Word.ToString()) == true)
                            r.Validity = this._OrderValidity[searchWords[ii].Word.ToString()];
                    }
                    // The entry is added only when at least one word was passed; an empty word
                    // list leaves Params empty even with scrips found.
                    r.IsPendingOrder = false;
                    _Params.Add(SS_Params.PriceDetails, r);
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("SearchParams " + ex.Message + "\t" + ex.StackTrace, LogType.Exception);
            }

        }

        /// <summary>
        ///IsCommandParamExists
        /// </summary>
        /// <param name="commandDetails"></param>
        /// <returns></returns>
        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            // Succeeds only for the exact command "ADD_SCRIP" with a PriceDetails entry whose
            // scrip code is positive and price above zero, so "BUY" with "10@0" yields false.
            if (commandDetails.Command.Equals("ADD_SCRIP"))
            {
                if (Params.ContainsKey(SS_Params.PriceDetails))
                {
                    var priceDetails = Params[SS_Params.PriceDetails] as PriceDetails;
                    if (priceDetails != null)
                    {
                        if (priceDetails.ScripCode.ToLong() > 0)
                        {
                            if (priceDetails.MarketPrice > decimal.Zero)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// IsExixtsInModule
        /// </summary>
        /// <param name="searchWord"></param>
        /// <returns></returns>
        public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }
        #endregion

        #region DISPOSE
        public void Dispose()
        {
            _Params.Clear();
        }
        #endregion
    }
}
