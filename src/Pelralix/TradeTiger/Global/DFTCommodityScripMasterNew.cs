/*
 * Flattens commodity scrip master records into one CommScripMaster per scrip code, and maps
 * numeric and text instrument codes and numeric option codes to labels. ParseCommodityScripMaster
 * walks each record, then each expiry, then each code group. It copies record-level and
 * expiry-level values into every entry it creates. It reads only its arguments, not the fields of
 * the instance it is called on. Each lookup returns an empty string for a value it has no case
 * for, and every method logs any exception and returns what it has built so far.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    public class DFTCommodityScripMasterNew
    {
        public string ScripSymbol;
        public int TickSize;
        public float Multiplier;
        public string TradingUnit;
        public int TradingUnitFactor;
        public string PriceQuoteQuantity;
        public int PriceQuoteUnitFactor;
        public int MinlotSize;
        public Int16 ScripType;
        public string GroupName;
        public string ScripName;
        /// <summary>
        /// Must not be null for any record passed to ParseCommodityScripMaster, and neither may any
        /// expiry's Others; a null throws there and ends the whole parse.
        /// </summary>
        public DFTCommExpiryStruct[] CommExpiryDetails;

        /// <summary>
        /// Entries from all records collect in one list in input order, with no merging, so a code
        /// that appears twice gives two entries. Any exception stops the walk; causes include a
        /// null input list, a code list with fewer than two pieces, or a number that will not
        /// parse. The exception is logged and the entries built before it are returned.
        /// </summary>
        public List<CommScripMaster> ParseCommodityScripMaster(string exchangeName, List<DFTCommodityScripMasterNew> lstnew)
        {
            var lstComNew = new List<CommScripMaster>();
            try
            {
                foreach (var ScripData in lstnew)
                {
                    foreach (var ExpiryData in ScripData.CommExpiryDetails)
                    {
                        // The expiry is the base time plus ExpiryDate milliseconds, formatted as a
                        // two-digit day, the current culture's abbreviated month name and a
                        // four-digit year; the same text goes into ExpiryDate and ScripFullName.
                        var exp = Constants.DFTdtPingTime.AddMilliseconds(ExpiryData.ExpiryDate).ToString("ddMMMyyyy");
                        var existingScript = lstComNew.FindIndex(delegate (CommScripMaster temp)
                        {
                            return (temp.ScripName == ScripData.ScripSymbol && temp.ExpiryDate == exp);
                        });

                        foreach (var OtherData in ExpiryData.Others)
                        {
                            // The pieces alternate code and number, e.g. "101,0,102,0" gives codes
                            // 101 and 102 at indexes 0 and 2. Only the number at index 1 is
                            // parsed, and it must exist and parse as a float in the current
                            // culture, or the parse stops here.
                            var lstCommCodesStrike = OtherData.ScipCodesWithStrikes.Split(',');
                            var commStrikePrice = Convert.ToSingle(lstCommCodesStrike[1]);
                            // Stepping by two visits only the code slots, so "101,0,102" still
                            // gives one entry each for 101 and 102.
                            for (int i = 0; i < lstCommCodesStrike.Length; i = i + 2)
                            {
                                var cs = new CommScripMaster();
                                cs.Exchange = exchangeName;
                                cs.ExpiryDate = exp;
                                cs.MinLotQty = ExpiryData.MinLotQty;
                                cs.ScripBaseUnit = ScripData.TradingUnit;
                                cs.ScripCommUnitFactor = ScripData.PriceQuoteUnitFactor;
                                cs.ScripCommUnit = ScripData.PriceQuoteQuantity;
                                cs.PriceTick = ScripData.TickSize.ToString();
                                cs.Multipler = ScripData.Multiplier;
                                cs.ScripCode = lstCommCodesStrike[i];
                                cs.DelDeActFlag = ExpiryData.DelDeactActFlag.ToString();
                                // This replaces the record-level tick assigned above, so PriceTick
                                // ends up holding the code group's own tickSize.
                                cs.PriceTick = OtherData.tickSize.ToString();
                                // The full name holds only symbol and expiry, so every code under
                                // one expiry shares the same full name.
                                cs.ScripFullName = ScripData.ScripSymbol + "_" + cs.ExpiryDate;
                                cs.ScripName = ScripData.ScripSymbol;
                                if (cs != null)
                                    lstComNew.Add(cs);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logs.Log.WritetoFile(GeneralEvents.Reference, null, "DFTCommodityScripMasterNew::ParseCommodityScripMaster::Exception is --" + ex.Message + "\t" + ex.StackTrace);
            }
            return lstComNew;
        }

        /// <summary>
        /// Codes 0 to 7 each have a label; codes 0, 2 and 4 give the same text as
        /// DFTDerivativeScripMaster's table, while codes 1 and 3 use shorter forms.
        /// </summary>
        public string GetInstrumentType(short val)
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
                        ret = "EQOP";
                        break;

                    case 2:
                        ret = "INDFUT";
                        break;

                    case 3:
                        ret = "IDXOP";
                        break;

                    case 4:
                        ret = "USDFUT";
                        break;

                    case 5:
                        ret = "OPTFUT";
                        break;

                    case 6:
                        ret = "BSXOP";
                        break;

                    case 7:
                        ret = "BSXOPT";
                        break;
                }
            }
            catch (Exception ex)
            {
                Logs.Log.WritetoFile(GeneralEvents.Reference, null, "DFTCommodityScripMasterNew::GetInstrumentType::Exception is --" + ex.Message + "\t" + ex.StackTrace);
            }
            return ret;
        }

        /// <summary>
        /// Returns any of the eight labels of the numeric overload unchanged and returns empty for
        /// anything else, including null; matching is exact and case-sensitive.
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
                        ret = "EQOP";
                        break;

                    case "INDFUT":
                        ret = "INDFUT";
                        break;

                    case "IDXOP":
                        ret = "IDXOP";
                        break;

                    case "USDFUT":
                        ret = "USDFUT";
                        break;

                    case "OPTFUT":
                        ret = "OPTFUT";
                        break;

                    case "BSXOP":
                        ret = "BSXOP";
                        break;

                    case "BSXOPT":
                        ret = "BSXOPT";
                        break;
                }
            }
            catch (Exception ex)
            {
                Logs.Log.WritetoFile(GeneralEvents.Reference, null, "DFTCommodityScripMasterNew::GetInstrumentType::Exception is --" + ex.Message + "\t" + ex.StackTrace);
            }
            return ret;
        }

        /// <summary>
        /// Codes 1 and 6 share the call label, and code 0 gives the same text as instrument code 0.
        /// The call and put labels differ from DFTDerivativeScripMaster's for codes 1, 2 and 6.
        /// </summary>
        public string GetOptionType(short val)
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
                        ret = "CF";
                        break;

                    case 2:
                        ret = "PF";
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
                Logs.Log.WritetoFile(GeneralEvents.Reference, null, "DFTCommodityScripMasterNew::GetOptionType::Exception is --" + ex.Message + "\t" + ex.StackTrace);
            }
            return ret;
        }
    }
}
