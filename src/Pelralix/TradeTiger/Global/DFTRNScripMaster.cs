/*
 * Turns raw scrip master records into flat per-contract entries, only for the exchange matched by
 * Constants.RN. Each record holds expiries, each expiry holds groups of contracts, and each group
 * packs contract codes with strike prices into one comma-separated string.
 * ParseDerivativeScripMaster walks these three levels. It uses the lookup methods to turn numeric
 * instrument and option codes into the constant strings stored on each entry, while
 * DFTRNExpiryStruct supplies the expiry time and the raw status flag read as a character.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    public class DFTRNScripMaster
    {
        public string ScripSymbol;
        public int TickSize;
        public float Multiplier;
        public int MinlotSize;
        public short ScripType;
        public string GroupName;
        public string ScripName;

        public DFTRNExpiryStruct[] RNExpiryDetails;

        /// <summary>
        /// Builds one entry per contract code of every active expiry; records for any other
        /// exchange name yield nothing. Any exception is logged and the entries made so far are
        /// returned, so one bad record drops itself and every record after it.
        /// </summary>
        public List<CurrencyScripMaster> ParseDerivativeScripMaster(string exchName, List<DFTRNScripMaster> lstNew)
        {

            List<CurrencyScripMaster> lstMarketData = new List<CurrencyScripMaster>();
            try
            {
                foreach (DFTRNScripMaster scMaster in lstNew)
                {
                    if (exchName == Constants.RN)
                    {
                        foreach (DFTRNExpiryStruct rn in scMaster.RNExpiryDetails)
                        {

                            // The expiry is a millisecond offset from Constants.DFTdtPingTime,
                            // kept only as a yyyyMMdd date string.
                            string pDT = Constants.DFTdtPingTime.AddMilliseconds(rn.ExpiryDate).ToString("yyyyMMdd");
                            int jj = lstMarketData.FindIndex(d => d.Name == scMaster.ScripSymbol && d.Expiry == pDT);
                            foreach (DFTCommCFSStruct cfs in rn.Others)
                            {
                                // The flag belongs to the expiry, not to the group, so for an
                                // inactive expiry every group is skipped.
                                if (rn.DelDeactActFlag == 'N') //N --> Active, D --> Inactive (Not due to StrickPrice or Series Deactivation)
                                {
                                    // The string alternates code and strike: code, first strike,
                                    // code, strike step, and so on. For "101,5000,102,50,103,50"
                                    // the loop yields 101 at 5000, 102 at 5050 and 103 at 5100.
                                    string[] strStrickPrices = cfs.ScipCodesWithStrikes.Split(',');
                                    // Index 1 holds the absolute first strike; a string with fewer
                                    // than two tokens throws here, and a token that is not an
                                    // integer throws a FormatException.
                                    float strike = Convert.ToInt32(strStrickPrices[1]);
                                    for (int j = 0; j < strStrickPrices.Length; j = j + 2)
                                    {
                                        CurrencyScripMaster marcketCurrency = new CurrencyScripMaster();
                                        marcketCurrency.ExchName = exchName;
                                        marcketCurrency.Multiplier = scMaster.Multiplier;
                                        marcketCurrency.Expiry = pDT;
                                        marcketCurrency.Tickvalue = scMaster.TickSize.ToString();
                                        marcketCurrency.Group = GetInstrumentType(cfs.OfType);
                                        marcketCurrency.Name = scMaster.ScripSymbol;
                                        marcketCurrency.UnderlyingName = rn.DelDeactActFlag;
                                        marcketCurrency.InstrumentType = GetOptionType(cfs.OptionType);
                                        marcketCurrency.MinimumQty = scMaster.MinlotSize;
                                        marcketCurrency.UniqueToken = strStrickPrices[j];
                                        marcketCurrency.Name = scMaster.ScripSymbol;
                                        if (j > 0)
                                        {
                                            // Later strikes are steps added to the running total,
                                            // so the order of the pairs matters; an odd token
                                            // count makes j + 1 run past the end and throws.
                                            strike = strike + Convert.ToInt32(strStrickPrices[j + 1]);
                                        }
                                        marcketCurrency.StrikePrice = strike;
                                        lstMarketData.Add(marcketCurrency);
                                    }

                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, null, "DFTRNScripMaster: ParseDerivativeScripMaster" + ex.Message + " : " + ex.StackTrace);
            }
            return lstMarketData;
        }
        /// <summary>
        /// Maps a numeric instrument group code from 0 to 4 to its constant name; any other code
        /// gives an empty string.
        /// </summary>
        public string GetInstrumentType(short val)
        {
            string OfType = string.Empty;
            try
            {
                switch (val)
                {
                    case 0:
                        OfType = Constants.FUTURES;
                        break;
                    case 1:
                        OfType = Constants.OPTIONS;
                        break;
                    case 2:
                        OfType = Constants.FUTIDX;
                        break;
                    case 3:
                        OfType = Constants.OPTIDX;
                        break;
                    case 4:
                        OfType = Constants.COM;
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, null, "RNScripMaster :  GetInstrumentType    :" + ex.Message + " : " + ex.StackTrace);
            }
            return OfType;
        }
        /// <summary>
        /// Same mapping keyed by text constants; null or unmatched text gives an empty string,
        /// since string equality in C# accepts null.
        /// </summary>
        public string GetInstrumentType(string val)
        {
            string OfType = string.Empty;
            try
            {
                if (val != null && val == Constants.FutureOption)
                    OfType = Constants.FUTURES;
                else if (val == Constants.OPTION)
                    OfType = Constants.OPTIONS;
                else if (val == Constants.FutureIndex)
                    OfType = Constants.FUTIDX;
                else if (val == Constants.OPTIONIndex)
                    OfType = Constants.OPTIDX;
                else if (val == Constants.cOM)
                    OfType = Constants.COM;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, null, "RNScripMaster :  GetInstrumentType    :" + ex.Message + " : " + ex.StackTrace);
            }
            return OfType;
        }
        /// <summary>
        /// Maps a numeric option type to its constant; codes 1 and 6 both mean OPTCE, and codes
        /// outside 0 to 7 give an empty string.
        /// </summary>
        public string GetOptionType(short val)
        {
            string InstrType = string.Empty;
            try
            {
                switch (val)
                {
                    case 0:
                        InstrType = Constants.FUTURES;
                        break;
                    case 1:
                    case 6:
                        InstrType = Constants.OPTCE;
                        break;
                    case 2:
                        InstrType = Constants.OPTPE;
                        break;
                    case 3:
                        InstrType = Constants.OPTSTK;
                        break;
                    case 4:
                        InstrType = Constants.OPTIDX;
                        break;
                    case 5:
                        InstrType = Constants.AMXIDX;
                        break;
                    case 7:
                        InstrType = Constants.OPTFUT;
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, null, "RNScripMaster :  GetInstrumentType    :" + ex.Message + " : " + ex.StackTrace);

            }
            return InstrType;
        }
    }

    /// <summary>
    /// One expiry of a scrip: the expiry offset in milliseconds, the raw status byte and the
    /// contract groups listed under it.
    /// </summary>
    public class DFTRNExpiryStruct
    {
        public long ExpiryDate;
        public byte flag;
        public long MinLotQty;
        public DFTCommCFSStruct[] Others;
        /// <summary>
        /// Reads the byte as a character, so byte 78 becomes 'N', the active value tested by the
        /// parser.
        /// </summary>
        public char DelDeactActFlag { get { return (char)flag; } }
    }
}
