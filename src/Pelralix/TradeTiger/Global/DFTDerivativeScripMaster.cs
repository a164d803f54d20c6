/*
 * Flattens derivative scrip master records into one DerScripMaster per scrip code, and maps
 * instrument codes, option codes and text instrument names to labels. ParseDerivativeScripMaster
 * walks each record, each expiry and each code group. It picks one of three field layouts by
 * exchange name and derives each entry's strike from a running sum over the code list. It reads
 * only its arguments, not the instance's fields. Lookups return an empty string for values without
 * a case, and every method logs exceptions and returns what it has built.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    public class DFTDerivativeScripMaster : ScripMaster
    {
        public string ScripSymbol;
        public Int16 ScripType;
        public string GroupName;
        public string ScripName;
        /// <summary>
        /// Must not be null, and neither may any expiry's Others, for records passed to the parser;
        /// a null throws and ends the parse.
        /// </summary>
        public DFTDerExpiryStruct[] ExpiryDetails;

        /// <summary>
        /// Entries from all records collect in one list in input order, with no merging, and every
        /// entry stores exchName. Any exception stops the walk: a null list, an odd-length code
        /// list, a bad number or a lot size beyond Int32. The exception is logged and the entries
        /// built before it are returned.
        /// </summary>
        public List<DerScripMaster> ParseDerivativeScripMaster(string exchName, List<DFTDerivativeScripMaster> lstNew)
        {
            var retScripList = new List<DerScripMaster>();
            try
            {
                #region ParseDerivativeScripMaster
                foreach (var ScripData in lstNew)
                {
                    // The comparison is exact and case-sensitive; any name other than "ALL" and
                    // Constants.strNSE_FO takes the last branch.
                    if (exchName == "ALL")
                    {
                        #region In case of Exchange as "ALL
                        foreach (var ExpiryData in ScripData.ExpiryDetails)
                        {
                            // Base time plus ExpiryDate milliseconds, formatted with the current
                            // culture's month abbreviation; the same text is stored as ExpiryDate
                            // and inside ScripFullName.
                            var exp = Constants.DFTdtPingTime.AddMilliseconds(ExpiryData.ExpiryDate).ToString("ddMMMyyyy");
                            var existingScript = retScripList.FindIndex(delegate (DerScripMaster temp)
                            {
                                return (temp.Name == ScripData.ScripSymbol && temp.ExpiryDate == exp);
                            });
                            foreach (var OtherData in ExpiryData.Others)
                            {
                                // Pieces alternate code and strike value: index 1 is the first
                                // code's strike, and each later odd slot is the step added to
                                // reach the next code's strike.
                                var lstScipCodesWithStrikes = OtherData.ScipCodesWithStrikes.Split(',');
                                var existingStrike = Convert.ToSingle(lstScipCodesWithStrikes[1]);
                                // For "A,100,B,50,C,25": i 0 gives A at 100, i 2 adds 50 to give B
                                // at 150, and i 4 adds 25 to give C at 175. An odd piece count
                                // throws once i + 1 runs past the end.
                                for (int i = 0; i < lstScipCodesWithStrikes.Length; i = i + 2)
                                {
                                    var ds = new DerScripMaster();
                                    ds.Exchange = exchName;
                                    ds.Name = ScripData.ScripSymbol;
                                    ds.ExpiryDate = exp;
                                    // This branch sets the full name before the strike and never
                                    // appends option type or strike, so every code under one
                                    // expiry shares one full name.
                                    ds.ScripFullName = ds.Name + "_" + ds.ExpiryDate;
                                    ds.MarketIncrementQty = Convert.ToInt32(ExpiryData.MinLotQty);
                                    ds.ScripCode = lstScipCodesWithStrikes[i];
                                    // Both instrument fields get the same label; this branch
                                    // assigns no option type, flag or index data.
                                    ds.InstrumentType = GetInstrumentType(OtherData.InstrumentType);
                                    ds.InstrumentName = GetInstrumentType(OtherData.InstrumentType);
                                    if (i > 0)
                                    existingStrike = existingStrike + Convert.ToSingle(lstScipCodesWithStrikes[i + 1]);
                                    ds.Strike = existingStrike;
                                    retScripList.Add(ds);
                                }
                            }
                        }
                        #endregion
                    }
                    else if (exchName == Constants.strNSE_FO)
                    {
                        // This branch alone copies IndexString and sets IsIndex from the entry's
                        // IsIndexScrip, which is read after IndexString is assigned.
                        foreach (var ExpiryData in ScripData.ExpiryDetails)
                        {
                            var exp = Constants.DFTdtPingTime.AddMilliseconds(ExpiryData.ExpiryDate).ToString("ddMMMyyyy");
                            var existingScript = retScripList.FindIndex(delegate (DerScripMaster temp)
                            {
                                return (temp.Name == ScripData.ScripSymbol && temp.ExpiryDate == exp);
                            });
                            foreach (var OtherData in ExpiryData.Others)
                            {
                                string[] lstScipCodesWithStrikes = OtherData.ScipCodesWithStrikes.Split(',');
                                var existingStrike = Convert.ToSingle(lstScipCodesWithStrikes[1]);
                                for (int i = 0; i < lstScipCodesWithStrikes.Length; i = i + 2)
                                {
                                    var ds = new DerScripMaster();
                                    ds.Exchange = exchName;
                                    ds.Name = ScripData.ScripSymbol;
                                    ds.InstrumentType = GetInstrumentType(OtherData.InstrumentType);
                                    ds.MarketIncrementQty = Convert.ToInt32(ExpiryData.MinLotQty);
                                    ds.OptionType = GetOptionType(OtherData.OptionType);
                                    ds.ExpiryDate = exp;
                                    ds.DelDeactActFlag = ExpiryData.DelDeactActFlag;
                                    ds.ScripCode = lstScipCodesWithStrikes[i];
                                    ds.IndexString = OtherData.IndexString;
                                    ds.IsIndex = ds.IsIndexScrip;
                                    if (i > 0)
                                    existingStrike = existingStrike + Convert.ToSingle(lstScipCodesWithStrikes[i + 1]);
                                    ds.Strike = existingStrike;
                                    // A zero strike gives symbol and expiry only; otherwise option
                                    // type and strike are appended, e.g. "SYM_<expiry>_CE_150" for
                                    // option code 1 at strike 150, with the strike formatted in
                                    // the current culture.
                                    if (ds.Strike != 0f)
                                        ds.ScripFullName = ds.Name + "_" + ds.ExpiryDate + "_" + ds.OptionType + "_" + ds.Strike;
                                    else
                                        ds.ScripFullName = ds.Name + "_" + ds.ExpiryDate;
                                    retScripList.Add(ds);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same layout as the NSE F&O branch, except that no index data is copied.
                        foreach (var ExpiryData in ScripData.ExpiryDetails)
                        {
                            var exp = Constants.DFTdtPingTime.AddMilliseconds(ExpiryData.ExpiryDate).ToString("ddMMMyyyy");
                            var existingScript = retScripList.FindIndex(delegate (DerScripMaster temp)
                            {
                                return (temp.Name == ScripData.ScripSymbol && temp.ExpiryDate == exp);
                            });
                            foreach (var OtherData in ExpiryData.Others)
                            {
                                string[] lstScipCodesWithStrikes = OtherData.ScipCodesWithStrikes.Split(',');
                                var existingStrike = Convert.ToSingle(lstScipCodesWithStrikes[1]);
                                for (int i = 0; i < lstScipCodesWithStrikes.Length; i = i + 2)
                                {
                                    var ds = new DerScripMaster();
                                    ds.Exchange = exchName;
                                    ds.Name = ScripData.ScripSymbol;
                                    ds.ExpiryDate = exp;
                                    ds.OptionType = GetOptionType(OtherData.OptionType);
                                    ds.MarketIncrementQty = Convert.ToInt32(ExpiryData.MinLotQty);
                                    ds.InstrumentType = GetInstrumentType(OtherData.InstrumentType);
                                    ds.DelDeactActFlag = ExpiryData.DelDeactActFlag;
                                    ds.ScripCode = lstScipCodesWithStrikes[i];
                                    if (i > 0)
                                        existingStrike = existingStrike + Convert.ToSingle(lstScipCodesWithStrikes[i + 1]);
                                    ds.Strike = existingStrike;
                                    // The strike must be set before this check, as in the NSE F&O
                                    // branch. A strike of 0 marks a future.
                                    if (ds.Strike != 0f)
                                        ds.ScripFullName = ds.Name + "_" + ds.ExpiryDate + "_" + ds.OptionType + "_" + ds.Strike;
                                    else
                                        ds.ScripFullName = ds.Name + "_" + ds.ExpiryDate;
                                    retScripList.Add(ds);
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                Logs.Log.WritetoFile(GeneralEvents.Reference, null, "DFTDerivativeScripMaster::ParseDerivativeScripMaster::Exception is --" + ex.Message + "\t" + ex.StackTrace);
            }
            return retScripList;
        }

        /// <summary>
        /// Codes 0 to 4 each have a label; 5 and above, and negative codes, give an empty string.
        /// </summary>
        public string GetInstrumentType(Int16 val)
        {
            string ret = string.Empty;
            try
            {
                switch (val)
                {
                    case 0:
                        ret = "EQFUT";
                        break;

                    case 1:
                        ret = "EQOPT";
                        break;

                    case 2:
                        ret = "INDFUT";
                        break;

                    case 3:
                        ret = "INDOPT";
                        break;

                    case 4:
                        ret = "USDFUT";
                        break;
                }
            }
            catch (Exception ex)
            {
                Logs.Log.WritetoFile(GeneralEvents.Reference, null, "DFTDerivativeScripMaster::GetInstrumentType::Exception is --" + ex.Message + "\t" + ex.StackTrace);
            }
            return ret;
        }

        /// <summary>
        /// Maps the commodity-style names "EQOP" and "IDXOP" to "EQOPT" and "INDOPT" and returns
        /// the other three names unchanged. Returns empty for anything else, including null and the
        /// commodity-only names "OPTFUT", "BSXOP" and "BSXOPT".
        /// </summary>
        public string GetInstrumentType(string val)
        {
            string ret = string.Empty;
            try
            {
                switch (val)
                {
                    case "EQFUT":
                        ret = "EQFUT";
                        break;

                    case "EQOP":
                        ret = "EQOPT";
                        break;

                    case "INDFUT":
                        ret = "INDFUT";
                        break;

                    case "IDXOP":
                        ret = "INDOPT";
                        break;

                    case "USDFUT":
                        ret = "USDFUT";
                        break;
                }
            }
            catch (Exception ex)
            {
                Logs.Log.WritetoFile(GeneralEvents.Reference, null, "DFTDerivativeScripMaster::GetInstrumentType::Exception is --" + ex.Message + "\t" + ex.StackTrace);
            }
            return ret;
        }

        /// <summary>
        /// Codes 1 and 6 share the call label, and 0 returns the same text as instrument code 0;
        /// any code above 6 or below 0 gives an empty string.
        /// </summary>
        public string GetOptionType(Int16 val)
        {
            string ret = string.Empty;
            try
            {
                switch (val)
                {
                    case 0:
                        ret = "EQFUT";
                        break;

                    case 1:
                    case 6:
                        ret = "CE";
                        break;

                    case 2:
                        ret = "PE";
                        break;

                    case 3:
                        ret = "CX";
                        break;

                    case 4:
                        ret = "PX";
                        break;

                    case 5:
                        ret = "FUT";
                        break;
                }
            }
            catch (Exception ex)
            {
                Logs.Log.WritetoFile(GeneralEvents.Reference, null, "DFTDerivativeScripMaster::GetOptionType::Exception is --" + ex.Message + "\t" + ex.StackTrace);
            }
            return ret;
        }
    }
}
