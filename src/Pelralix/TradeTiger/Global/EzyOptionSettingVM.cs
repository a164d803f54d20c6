/*
 * Holds the option chain settings and the symbol, expiry and strike lists shown with them, through
 * one lazily created shared instance. Expiry and strike lists come from the derivative scrip
 * master in MarketData and are cached in fields that each lookup clears and refills.
 * InitializeEzyOptionSetting is called by DeSerializeEzySetting or on first Instance access. It
 * loads a setting and resets its expiry to a listed one. GetSetting gives a separate copy for
 * another symbol so the shared lists stay unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    public class EzyOptionSettingVM
    {
        private static EzyOptionSettingVM _instance = null;
        private List<string> expiryDates;
        private List<string> symbols = new List<string>();
        private List<string> strikePrices = new List<string>();
        /// <summary>
        /// Scrip data by key, taken from MarketData.NFScripmaster on the first lookup that finds it
        /// null or empty and reused afterwards.
        /// </summary>
        private Dictionary<string, DerScripMaster> derScripMaster;
        public static EzyOptionSettingVM Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EzyOptionSettingVM();
                    // _instance is already set here, so this nested Instance access returns it
                    // instead of recursing, and a default setting is created.
                    if (EzyOptionSettingVM.Instance.EzyOptionSetting == null)
                        EzyOptionSettingVM.Instance.InitializeEzyOptionSetting();
                }
                return _instance;
            }
        }
        
        private EzyOptionSetting ezyOptionSetting;
        public EzyOptionSetting EzyOptionSetting { get => ezyOptionSetting; private set => ezyOptionSetting = value; }

        /// <summary>
        /// Seeds the symbol list with the three default index symbols.
        /// </summary>
        public EzyOptionSettingVM()
        {
            symbols.Add(Constants.DefNiftySymbol);
            symbols.Add(Constants.DefabjNiftySymbol);
            symbols.Add(Constants.DefBankNiftySymbol);
        }

        public string GetSymbol => EzyOptionSetting.Symbol;
        public string GetExpiry => EzyOptionSetting.Expiry;
        public bool IsAutoRefresh => EzyOptionSetting.IsAutoRefresh;
        public string GetStrikePrice => EzyOptionSetting.StrikePrice;
        public bool IsShowCallPutAbove => EzyOptionSetting.IsShowCallPutAbove;
        public int GetAboveRange => EzyOptionSetting.AboveRange;
        public bool IsShowCallAbove => EzyOptionSetting.IsShowCallAbove;
        public bool IsShowPutAbove => EzyOptionSetting.IsShowPutAbove;
        public bool IsShowCallPutBelow => EzyOptionSetting.IsShowCallPutBelow;
        public int GetBelowRange => EzyOptionSetting.BelowRange;
        public bool IsShowCallBelow => EzyOptionSetting.IsShowCallBelow;
        public bool IsShowPutBelow => EzyOptionSetting.IsShowPutBelow;
        public bool IsShowSameStrikeCallPut => EzyOptionSetting.IsShowSameStrikeCallPut;
        public bool IsShowSpot => EzyOptionSetting.IsShowSpot;
        public bool IsShowFuture => EzyOptionSetting.IsShowFuture;
        public bool IsShowStrikePriceDiff => EzyOptionSetting.IsShowStrikePriceDiff;
        /// <summary>Whether the chain's rows are coloured (the option list is then not sorted the normal way).</summary>
        public bool RowColorEffectOn { get; set; }
        /// <summary>
        /// A stored difference of zero means use the default: 50 for CNXNIFTY and 100 for any other
        /// symbol; a non-zero stored value wins.
        /// </summary>
        public int GetStrikePriceDiff
        {
            get
            {
                int spd = 0;
                if (EzyOptionSetting.StrikePriceDiff == 0)
                {
                    spd = (GetSymbol == Constants.CNXNIFTY ? GetStrikePriceDifference()[0] : GetStrikePriceDifference()[1]);
                }
                else
                {
                    spd = EzyOptionSetting.StrikePriceDiff;
                }
                return spd;
            }
        }
        /// <summary>
        /// Null gives a fresh default setting. Otherwise the setting's expiry is checked against
        /// the list loaded for its symbol. If it is not listed, it is replaced with the earliest
        /// listed expiry, or with an empty string when none is listed.
        /// </summary>
        public void InitializeEzyOptionSetting(EzyOptionSetting osetting = null)
        {
            try
            {
                if (osetting == null)
                    EzyOptionSetting = new EzyOptionSetting();
                else
                {
                    EzyOptionSetting = osetting;
                    var expiryDates = GetExpiryDates(GetSymbol);
                    // The check reads the field, which GetExpiryDates refilled, not the local
                    // copy.
                    if (this.expiryDates == null || !(this.expiryDates.Contains(EzyOptionSetting.Expiry)))
                    {
                        if (this.expiryDates == null || this.expiryDates.Count == 0)
                            EzyOptionSetting.Expiry = string.Empty;
                        else
                            EzyOptionSetting.Expiry = this.expiryDates[0];
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "InitializeEzyOptionSetting  " + ex);
            }
        }
        public void ClearEzyOptionSetting()
        {
            EzyOptionSetting = new EzyOptionSetting();
        }
        public string[] GetSymbols()
        {
            return symbols.ToArray();
        }
        public int[] GetStrikePriceDifference()
        {
            return new int[] { 50, 100 };
        }
        /// <summary>
        /// Null until a symbol has been looked up.
        /// </summary>
        public string[] GetExpiryDates()
        {
            return (expiryDates == null) ? null : expiryDates.ToArray();
        }
        public string[] GetStrikePrices()
        {
            return strikePrices.ToArray();
        }
        /// <summary>
        /// Returns null for an empty symbol and leaves the cached lists alone in that case.
        /// Otherwise both lists are cleared, the symbol's expiries are collected once each and
        /// ordered by date, and the strikes are refreshed too. On any exception it logs and returns
        /// the cleared, empty list; this happens when Convert.ToDateTime cannot read an expiry or
        /// when no scrip data is present.
        /// </summary>
        public string[] GetExpiryDates(string symbol)
        {
            try
            {
                if (string.IsNullOrEmpty(symbol))
                    return null;

                if (expiryDates == null)
                    expiryDates = new List<string>();
                else
                {
                    expiryDates.Clear();
                    strikePrices.Clear();
                }
                if (this.derScripMaster == null || this.derScripMaster.Count == 0)
                {
                    this.derScripMaster = MarketData.NFScripmaster;
                }

                expiryDates = this.derScripMaster.Values.Where(e => e.Name == symbol).Select(e => e.Expiry).Distinct().OrderBy(e => Convert.ToDateTime(e)).ToList();

                // With no setting loaded, strikes from all of the symbol's expiries are listed in
                // numeric order.
                if (EzyOptionSetting == null)
                {
                    strikePrices = this.derScripMaster.Values.Where(e => e.Name == symbol && e.StrikePrice != 0).Select(e => e.StrikePrice.ToString()).Distinct().OrderBy(e => Convert.ToInt32(e)).ToList();
                }
                else
                {
                    // The returned array is not used; the call matters because it refills the
                    // strikePrices field for the setting's current expiry.
                    string[] LDP = GetStrikePrices(symbol, EzyOptionSetting.Expiry);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "GetExpiryDates-- " + ex);
            }
            return expiryDates.ToArray();
        }

        /// <summary>
        /// Lists the distinct non-zero strikes for the symbol and expiry in numeric order, matching
        /// the expiry case-insensitively. Empty input returns null and leaves the field untouched.
        /// Sorting parses each strike with Convert.ToInt32, so strike text with a fractional part
        /// throws. So does a call made before any scrip data is cached. In both cases the cleared,
        /// empty list is returned.
        /// </summary>
        public string[] GetStrikePrices(string symbol, string expiry)
        {
            try
            {
                if (string.IsNullOrEmpty(expiry) || string.IsNullOrEmpty(symbol))
                {
                    return null;
                }

                if (strikePrices == null)
                    strikePrices = new List<string>();
                else
                    strikePrices.Clear();
                strikePrices = this.derScripMaster.Values.Where(e => e.Name == symbol && e.StrikePrice != 0 && e.Expiry.Equals(expiry, StringComparison.OrdinalIgnoreCase)).Select(e => e.StrikePrice.ToString()).Distinct().OrderBy(e => Convert.ToInt32(e)).ToList();
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "GetStrikePrices-- " + ex);
            }
            return strikePrices.ToArray();
        }
        /// <summary>
        /// Returns this object for the current symbol. For any other symbol it returns a shallow
        /// copy with its own settings pointed at the first expiry and strike. The copy gets its own
        /// expiry and strike lists, so this instance's lists are left as they were.
        /// </summary>
        public EzyOptionSettingVM GetSetting(string symbol)
        {
            try
            {
                if (GetSymbol == symbol)
                    return this;
                // MemberwiseClone shares reference fields, so without the next two lines the copy
                // would clear and refill this instance's lists.
                var oem = this.Clone() as EzyOptionSettingVM;
                oem.expiryDates = null;
                oem.strikePrices = new List<string>();
                var setting = oem.EzyOptionSetting.Clone() as EzyOptionSetting;
                setting.Symbol = symbol;
                // The copy still holds the old setting here, so strikes loaded inside this call
                // use the old expiry; the next call reloads them for the new symbol and the chosen
                // expiry.
                var expiryNew = oem.GetExpiryDates(symbol);
                setting.Expiry = (expiryNew == null || expiryNew.Length == 0) ? string.Empty : expiryNew[0];
                var strikeNew = oem.GetStrikePrices(setting.Symbol, setting.Expiry);
                setting.StrikePrice = (strikeNew == null || strikeNew.Length == 0) ? null : strikeNew[0];
                // The two bank index symbols take the second default difference, 100; other
                // symbols keep the cloned value.
                setting.StrikePriceDiff = (setting.Symbol == Constants.DefabjNiftySymbol || setting.Symbol == Constants.DefBankNiftySymbol) ?
                        EzyOptionSettingVM.Instance.GetStrikePriceDifference()[1] :
                        setting.StrikePriceDiff;
                oem.EzyOptionSetting = setting;
                return oem;
            }
            catch (Exception ex)
            {
                // Any failure is logged and null is returned, so callers must handle a null view
                // model.
                Logger.Logger.LogError(GeneralEvents.Reference, this, "GetSetting : %" + ex);

                return null;
            }

        }
        /// <summary>
        /// Shallow copy: the lists, the scrip data and the setting object are shared with the
        /// source.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as EzyOptionSettingVM;
        }
        /// <summary>
        /// The file name is appended straight to folderPath, so the folder text must already end
        /// with a directory separator; if deserializing throws, the error is logged and the current
        /// setting stays.
        /// </summary>
        public void DeSerializeEzySetting(string folderPath)
        {
            try
            {
                string filePath = Path.Combine(folderPath + Constants.EzyOptionSettingFileName);
                InitializeEzyOptionSetting(Serializer.Deserialize<EzyOptionSetting>(filePath));
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "DeSerializeEzySetting : " + ex);
            }
        }
    }
}
