/*
 * Keeps the lookup tables for one option chain, loads and saves the shared greeks settings, and
 * prices user-built custom strategies at each strike row. CustomStgyCalculation turns a tick's
 * option token into a row id, walks each strategy's operand stack and sums bid and ask prices of
 * the legs it names into long and short totals for that row. LoadCustomStrategy walks the same
 * stack to build each leg as text for a row. Both methods write into the holder's per-row table
 * under a lock on that table. Both only read the lookup tables, so those must already hold the
 * chain before either is called. Deserialize and Serialize share one static settings object and
 * one file path.
 */
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// Instance tables describe one loaded chain, while the settings object and its file routines
    /// are static and shared by every instance. Dictionary names read key then value, so
    /// kcalltokenVcallputpair maps a call token to its CallPutPair.
    /// </summary>
    public class CCOmmon
    {      
        /// <summary>
        /// CustomStgyCalculation looks a tick's token up here to tell whether it is a call.
        /// LoadCustomStrategy reads Lotsize and StrikePrice from it after reaching a call token
        /// through kcallStrikevsToken.
        /// </summary>
        public Dictionary<int, CallPutPair> kcalltokenVcallputpair = new Dictionary<int, CallPutPair>();
        /// <summary>
        /// Put-side twin of the call table: a tick token found here takes its row id from
        /// KPutTokenVCallputpairId. LoadCustomStrategy looks put legs up here by the pair's
        /// PutToken.
        /// </summary>
        public Dictionary<int, CallPutPair> kputtokenVcallputpair = new Dictionary<int, CallPutPair>();
        public Dictionary<int, int> kOptvFut = new Dictionary<int, int>();
        public Dictionary<int, int> ktokenvLotSize = new Dictionary<int, int>();
        public Dictionary<int, greeks> kTokenvGreeks = new Dictionary<int, greeks>();
        public Dictionary<int, string> KFutTokenVExpiry = new Dictionary<int, string>();
        public Dictionary<string, int> KCashSNameVSCode = new Dictionary<string, int>();
        public Dictionary<int, double> KCashtokenvLTP = new Dictionary<int, double>();
        public Dictionary<int, int> KFuttokenVCashtoken = new Dictionary<int, int>();
        public List<DateTime> WeeklyExpiry = new List<DateTime>();
        public Dictionary<int, string> KOptTokenVExpiry = new Dictionary<int, string>();

        public Dictionary<string, int> KExpiryVDaysRemaining = new Dictionary<string, int>();
        /// <summary>
        /// Latest bid and ask per token. Custom strategy pricing reads buyerprice and sellerprice
        /// from here for call, put and the pair's FutToken, and skips a leg whose token has no
        /// entry.
        /// </summary>
        public Dictionary<int, pricestruct> KtokenVPricestruct = new Dictionary<int, pricestruct>();
        /// <summary>
        /// Keyed by double strike. The int strike from KIdvStrikeprice converts to double when used
        /// as a key, so 24000 finds an entry stored as 24000.0 but can never reach one stored as
        /// 24000.5.
        /// </summary>
        public Dictionary<double, int> kcallStrikevsToken = new Dictionary<double, int>();
        /// <summary>
        /// Put-side twin of kcallStrikevsToken, with the same int-to-double key conversion.
        /// </summary>
        public Dictionary<double, int> kputStrikevsToken = new Dictionary<double, int>();
        public Dictionary<int, double> KFuttokenvLTP = new Dictionary<int, double>();
        public Dictionary<int, StgyMaster> KTokenvStgyMaster = new Dictionary<int, StgyMaster>();
        /// <summary>
        /// Gives the row id for a call token. CustomStgyCalculation uses that id as the base that
        /// operand offsets move from.
        /// </summary>
        public Dictionary<int, int> KCallTokenVCallputpairId = new Dictionary<int, int>();
        public Dictionary<int, int> KPutTokenVCallputpairId = new Dictionary<int, int>();
        public Dictionary<int, StgyMaster> KCallPutPairIdvStgyMaster = new Dictionary<int, StgyMaster>();
        /// <summary>
        /// Row id to strike price as an int. Operand offsets are added to or subtracted from the
        /// id, so an offset of 1 reaches whatever strike id plus one holds here.
        /// </summary>
        public Dictionary<int, int> KIdvStrikeprice = new Dictionary<int, int>();
        public Dictionary<int, CustomStgyHolder> KcallputpairidVCustomstgyholder= new Dictionary<int, CustomStgyHolder>();
        /// <summary>
        /// Every entry here is priced on every tick in CustomStgyCalculation, and its key is stored
        /// as stgyid on each result row.
        /// </summary>
        public Dictionary<string, CustomStgyHolder> KcustomstgyidVCustomstgyholder = new Dictionary<string, CustomStgyHolder>();
        #region STRUCTS
        /// <summary>
        /// One strike row of the chain, pairing a call token and a put token. The custom strategy
        /// code reads FutToken for 'O' operands and Lotsize for leg quantities.
        /// </summary>
        public struct CallPutPair
        {
            public int CallToken;
            public int PutToken;
            public double StrikePrice;
            public int FutToken;
            public string Expiry;
            public string Symbol;
            public int Lotsize;
            public double strikeDiff;
            public string callscripname;
            public string putscripname;
            public int CallputPairId;
            public int StrikeId;
        }
        /// <summary>
        /// Per-option result record, keyed by token in kTokenvGreeks. None of the methods here read
        /// or write its fields.
        /// </summary>
        public struct greeks
        {
            public int token;                    //token of the option
            public double strikeprice;            //option strike price
            public string underlying;
            public int futtoken;
            public double delta;                 //option delta
            public double gamma;                 //option gamma
            public double theta;                 //option theta
            public double vega;                  //option vega
            public string expiry;                //option expiry
            public double rho;                   //option rho
            public double volatility;            //option volatility
            public double buyervolatility;
            public double sellervolatility;
            public int daysrem;                  //days remaining for the option
            public string optiontype;            //option type CE or PE
            public double Ltp;                    //last traded price of the option
            public double CalcValue;              //calculated option price based on greek calculation
            public double spotprice;              //spot price used for calculation
            public double vanna;
            public double volga;
            public double dvegadtime;
            public int qty;                        //option quantity
            public double interestrate;
            public string exchg;                //option exchange
            public double BuyerPrice;            //option buyer price
            public double SellerPrice;           //option seller price                        
        }
        /// <summary>
        /// Market snapshot for one token. Custom strategy pricing uses only buyerprice and
        /// sellerprice, and the prev fields sit beside the values they trail.
        /// </summary>
        public struct pricestruct
        {
            public int token;
            public double ltp;
            public double buyerprice;
            public double sellerprice;
            public double strikeprice;
            public int buysell;
            public int ratio;
            public bool isLastStrike;
            public string optiontype;
            public double OI;
            public double TurnOver;
            public double PriceChange;
            public int buyerqty;
            public int sellerqty;
            public string LastTradedTime;
            public double prevltp;
            public double prevoi;
            public double prevIV;
        }
        #endregion
        #region "options"
        /// <summary>
        /// Text values that the Volatility setting takes. They are static but not readonly, and the
        /// field initializers copy whatever they hold at the moment a CustomGreeksSetting is
        /// constructed.
        /// </summary>
        public static string BasedOnIV = "Based on IV";
        public static string Fixed = "Fixed";
        /// <summary>
        /// Text values that the DaysToExpire setting takes.
        /// </summary>
        public static string IncludeHolidays = "Include Holidays";
        public static string DontIncludeHolidays = "Dont Include Holidays";
        /// <summary>
        /// Shared settings instance. Deserialize replaces the whole object and Serialize writes it,
        /// so code that kept a reference to the old object still sees the old values after a load.
        /// </summary>
        public static CustomGreeksSetting customGreeksSetting = new CustomGreeksSetting();
        /// <summary>
        /// BinaryFormatter needs the Serializable attribute and records the type's full name and
        /// its field names in the file. Renaming or removing a field changes that layout, so older
        /// files may no longer load.
        /// </summary>
        [Serializable]
        public class CustomGreeksSetting
        {
            /// <summary>
            /// These defaults stay in effect when no settings file exists or when loading it fails.
            /// </summary>
            public string Volatility = BasedOnIV;
            public double VolInPer;
            public string DaysToExpire = IncludeHolidays;
            public double InterestRate;
       }
        #endregion
        #region "Deserialize"
        /// <summary>
        /// Replaces customGreeksSetting with the object stored in the settings file. With no file
        /// the current object stays as it is. Any read or type failure is reported through
        /// GeneralEvents and also leaves it unchanged, because the field is assigned only after
        /// Deserialize returns.
        /// </summary>
        public static void Deserialize()
        {
            try
            {
                //Load it from disk
                string settingsFile = Path.Combine(FoldersPath.Reference.GreeksSettingsFolderPath, "CustomGreeksSetting.dat");
                if (File.Exists(settingsFile))
                {
                    // File.Open with only a FileMode requests read and write access, so the
                    // settings file must also be writable for the load to succeed.
                    using (Stream stream = File.Open(settingsFile, FileMode.Open))
                    {
                        var bformatter = new BinaryFormatter();
                        // The binder limits what the stream may create to CustomGreeksSetting. Any
                        // other type name in the stream throws and lands in the catch below.
                        bformatter.Binder = new CustomGreeksSettingBinder();
                        customGreeksSetting = (CustomGreeksSetting)bformatter.Deserialize(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Exception(typeof(CCOmmon).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Writes customGreeksSetting to the settings file that Deserialize reads (the greeks settings screen's Save).
        /// </summary>
        public static void Serialize()
        {
            // CreateDirectory does nothing when the folder already exists, so the same call also
            // covers the first save, when no folder exists yet.
            Directory.CreateDirectory(FoldersPath.Reference.GreeksSettingsFolderPath);
            // File.Create replaces any existing file from its first byte. Exceptions are not
            // caught here and reach the caller.
            using (Stream stream = File.Create(Path.Combine(FoldersPath.Reference.GreeksSettingsFolderPath, "CustomGreeksSetting.dat")))
            {
                // Written with no binder. Deserialize's binder accepts the result back because
                // every field is a string or a double, so CustomGreeksSetting is the only type the
                // stream names.
                new BinaryFormatter().Serialize(stream, customGreeksSetting);
            }
        }

        /// <summary>
        /// Matches on the type's full name only and ignores assemblyName, so a file written from
        /// another assembly version still binds to the local type.
        /// </summary>
        private sealed class CustomGreeksSettingBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(CustomGreeksSetting).FullName)
                {
                    return typeof(CustomGreeksSetting);
                }
                throw new SerializationException("Unexpected type in settings file: " + typeName);
            }
        }
        #endregion
        #region "Custom Calculation"
        /// <summary>
        /// The strike, in hundredths, as the int key of the strike tables: 24150.5 × 100 gives 2415050.
        /// </summary>
        public static int GetStrikeNo(double strikeInHundredths)
        {
            // Convert.ToInt32 rounds to the nearest integer instead of truncating. A product such
            // as 24150.55 × 100, which lands a hair off 2415055 in double arithmetic, still gives
            // 2415055. Exact halves round to even, and values outside int range throw
            // OverflowException.
            return Convert.ToInt32(strikeInHundredths);
        }

        /// <summary>
        /// The strike, in hundredths, that a strike-table key stands for.
        /// </summary>
        public static double GetStrikePrice(int strikeNo)
        {
            // No scaling happens here: the key comes back as a double with the same value, so
            // 2415050 returns 2415050.0 and the caller still holds hundredths.
            return strikeNo;
        }

        //count of week days from today up to the expiry date
        public static int CalculateBussinessDays(string ExpiryDate)
        {
            // Dashes go in after the second character and after the fifth original one, so a
            // string in ddMMMyyyy form becomes dd-MMM-yyyy before Convert.ToDateTime parses it
            // with the current culture. A string shorter than five characters makes Insert throw,
            // and nothing here catches it.
            DateTime ExpDate = Convert.ToDateTime(ExpiryDate.Insert(2, "-").Insert(6, "-"));   
            // Both ends are midnight values, so the time of day does not change the count.
            DateTime today = DateTime.Now.Date;
            int dayDiff = 0;
            // Today is counted and the expiry day is not, so an expiry today or earlier skips the
            // loop and returns 0. From a Monday to the Friday of the same week the loop sees
            // Monday to Thursday and returns 4. Only weekends are skipped, so holidays count as
            // business days.
            for (DateTime d = today; d < ExpDate; d = d.AddDays(1))
            {
                if (d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday)
                {
                    dayDiff = dayDiff + 1;
                }
            }
            return dayDiff;
        }
        /// <summary>
        /// Result row of one custom strategy at one strike row. CustomStgyCalculation fills
        /// longdiff and Shortdiff, LoadCustomStrategy fills StrategyTT and StrategyLTT, and stgyid
        /// is the key of the holder the row belongs to.
        /// </summary>
        [Serializable]
        public class customstgy
        {
            public int strikeid;
            public double longdiff;
            public double Shortdiff;
            public List<Pelralix.TradeTiger.Global.OrderInfo> longorders;
            public List<Pelralix.TradeTiger.Global.OrderInfo> shortorders;
            public string stgyid;
            /// <summary>
            /// Leg text lines: first the strategy name, then one 'type:strike:Bqty' or
            /// 'type:strike:Sqty' line per operand. StrategyLTT carries the opposite side of each
            /// leg.
            /// </summary>
            public List<string> StrategyTT;
            public List<string> StrategyLTT;
        }
        /// <summary>
        /// One user-defined strategy. The operand stack is its definition, and
        /// kcallputidvsCustomstgy caches one result row per strike row id.
        /// </summary>
        [Serializable]
        public class CustomStgyHolder
        {
            public string CustomstgyName;
            public bool isactive;
            /// <summary>
            /// Read only by enumeration and never popped, so the same stack serves every tick.
            /// Enumerating a Stack runs from the last pushed operand to the first.
            /// </summary>
            public Stack<COperand> operStack;
            public Dictionary<int, customstgy> kcallputidvsCustomstgy = new Dictionary<int, customstgy>();
        }
        /// <summary>
        /// One term of a custom strategy, with every field stored as text. strType picks the
        /// pricing: 'O' the pair's future, 'S' the strike price itself, 'C' a call, 'P' a put.
        /// Operator sets the sign, buy1sell2 '1' or '2' picks which side of the book feeds each
        /// total, and qtyratio multiplies the price.
        /// </summary>
        [Serializable]
        public class COperand
        {
            /// <summary>
            /// May hold an offset after its last '+' or '-', counted in row ids from the row being
            /// priced. Text with neither sign means the row's own strike.
            /// </summary>
            public string strikeId;
            public string Operator;
            /// <summary>
            /// Parsed with Convert.ToInt32 at every use: null gives 0, and non-numeric text throws
            /// FormatException, which the calling method's catch reports.
            /// </summary>
            public string qtyratio;
            public string buy1sell2;
            public string strType;

        }
        #endregion
        #region "Clear CCommon"
        /// <summary>
        /// Empties fifteen per-chain tables but keeps the dictionary objects, so references held
        /// elsewhere see the emptied tables. The cash tables, KFutTokenVExpiry,
        /// KFuttokenVCashtoken, WeeklyExpiry, KTokenvStgyMaster and both custom strategy holder
        /// tables are not touched and survive a clear. The null checks matter only because the
        /// fields are public and can be set to null.
        /// </summary>
        public void clearCcommon()
        {
            if (kcalltokenVcallputpair != null) kcalltokenVcallputpair.Clear();
            if (kputtokenVcallputpair != null) kputtokenVcallputpair.Clear();
            if (kOptvFut != null) kOptvFut.Clear();
            if (ktokenvLotSize != null) ktokenvLotSize.Clear();
            if (kTokenvGreeks != null) kTokenvGreeks.Clear();
            if (KOptTokenVExpiry != null) KOptTokenVExpiry.Clear();
            if (KExpiryVDaysRemaining != null) KExpiryVDaysRemaining.Clear();
            if (KtokenVPricestruct != null) KtokenVPricestruct.Clear();
            if (kcallStrikevsToken != null) kcallStrikevsToken.Clear();
            if (kputStrikevsToken != null) kputStrikevsToken.Clear();
            if (KFuttokenvLTP != null) KFuttokenvLTP.Clear();
            if (KCallPutPairIdvStgyMaster != null) KCallPutPairIdvStgyMaster.Clear();
            if (KCallTokenVCallputpairId != null) KCallTokenVCallputpairId.Clear();
            if (KPutTokenVCallputpairId != null) KPutTokenVCallputpairId.Clear();
            if (KIdvStrikeprice != null) KIdvStrikeprice.Clear();
        }
        #endregion
        /// <summary>
        /// Reprices every custom strategy at the strike row of the option that ticked. The tick
        /// only selects the row, and every leg's price comes from KtokenVPricestruct, so that table
        /// must already hold this tick's update for it to count. Each holder gets fresh long and
        /// short totals written back to its row table. The first exception ends the loop and is
        /// reported, so holders after it keep their earlier results for this tick.
        /// </summary>
        public void CustomStgyCalculation(Pelralix.TradeTiger.DataModel.Tick currTick)
        {
            try
            {
                // ScripCode is converted to an int token, and text that is not a number throws
                // before any holder is processed.
                int currentOptiontoken = Convert.ToInt32(currTick.ScripCode);         //current token
                foreach(KeyValuePair<string, CustomStgyHolder> csh in KcustomstgyidVCustomstgyholder)
                {
                    CustomStgyHolder cshtemp = csh.Value;
                    customstgy cf = null;
                    // A token found in neither the call table nor the put table leaves the id at
                    // 0, and row id 0 is then priced.
                    int strikeid = 0;
                    // Membership is tested in the pair table but the id is read from
                    // KCallTokenVCallputpairId, so both tables must hold the token or the lookup
                    // throws KeyNotFoundException.
                    if (kcalltokenVcallputpair.ContainsKey(currentOptiontoken))
                    {
                        strikeid = KCallTokenVCallputpairId[currentOptiontoken];          //get the strikeid for the token   
                    }
                    else if (kputtokenVcallputpair.ContainsKey(currentOptiontoken))
                    {
                        strikeid = KPutTokenVCallputpairId[currentOptiontoken];          //get the strikeid for the token                   
                    }

                    // Reusing the stored object means the totals set below change the instance
                    // that other code may already hold, before the locked write-back.
                    if (cshtemp.kcallputidvsCustomstgy.ContainsKey(strikeid))
                    {
                        cf = cshtemp.kcallputidvsCustomstgy[strikeid];
                        cf.StrategyTT = new List<string>();
                        cf.StrategyLTT = new List<string>();
                        cf.stgyid = csh.Key;
                    }
                    else
                    {
                        // A new row starts with null leg lists. LoadCustomStrategy creates lists
                        // for such rows when it runs.
                        cf = new customstgy();
                        cf.strikeid = strikeid;
                        cf.stgyid = csh.Key;
                    }


                    // Totals restart from zero on each tick, so nothing builds up across ticks.
                    cf.longdiff = 0;
                    cf.Shortdiff = 0;
                    double longtotalprice = 0.0;
                    double shorttotalprice = 0.0;

                    // Every operand only adds to a sum, so the order in which the stack is
                    // enumerated does not change the totals.
                    Stack<COperand> tempstack = cshtemp.operStack;
                    foreach (COperand o in tempstack)
                    {
                        // An operand whose strType matches none of the four cases adds nothing.
                        switch(o.strType)
                        {
                            // 'O' prices the future of the call pair at the row's own strike and
                            // ignores any strikeId offset. Each link in the lookup chain is
                            // checked first, so a missing link adds nothing.
                            case "O":
                                if (KIdvStrikeprice.ContainsKey(cf.strikeid))
                                {
                                    if (kcallStrikevsToken.ContainsKey(KIdvStrikeprice[cf.strikeid]))
                                    {
                                        if (kcalltokenVcallputpair.ContainsKey(kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]))
                                        {
                                            if (KtokenVPricestruct.ContainsKey(kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].FutToken))
                                            {
                                                // With '+' and buy1sell2 '1', the long total gains
                                                // buyerprice × qtyratio and the short total loses
                                                // sellerprice × qtyratio. With bid 100, ask 102 and
                                                // qtyratio 2 that gives long +200 and short −204.
                                                // Case '2' swaps which price feeds each total,
                                                // giving long +204 and short −200.
                                                if (o.Operator == "+")
                                                {
                                                    switch (o.buy1sell2)
                                                    {
                                                        case "1":
                                                            longtotalprice = longtotalprice + (KtokenVPricestruct[kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].FutToken].buyerprice * 1 * Convert.ToInt32(o.qtyratio));
                                                            shorttotalprice = shorttotalprice + (KtokenVPricestruct[kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].FutToken].sellerprice * -1 * Convert.ToInt32(o.qtyratio));
                                                            break;

                                                        case "2":
                                                            longtotalprice = longtotalprice + (KtokenVPricestruct[kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].FutToken].sellerprice * 1 * Convert.ToInt32(o.qtyratio));
                                                            shorttotalprice = shorttotalprice + (KtokenVPricestruct[kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].FutToken].buyerprice * -1 * Convert.ToInt32(o.qtyratio));
                                                            break;
                                                    }
                                                }
                                                else if (o.Operator == "-")
                                                {
                                                    // '-' negates both terms of the '+' branch, so the
                                                    // same bid 100, ask 102, qtyratio 2 buy leg gives
                                                    // long −200 and short +204. For 'O', any other
                                                    // operator text adds nothing.
                                                    switch (o.buy1sell2)
                                                    {
                                                        case "1":
                                                            longtotalprice = longtotalprice + (KtokenVPricestruct[kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].FutToken].buyerprice * -1 * Convert.ToInt32(o.qtyratio));
                                                            shorttotalprice = shorttotalprice + (KtokenVPricestruct[kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].FutToken].sellerprice * 1 * Convert.ToInt32(o.qtyratio));
                                                            break;

                                                        case "2":
                                                            longtotalprice = longtotalprice + (KtokenVPricestruct[kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].FutToken].sellerprice * -1 * Convert.ToInt32(o.qtyratio));
                                                            shorttotalprice = shorttotalprice + (KtokenVPricestruct[kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].FutToken].buyerprice * 1 * Convert.ToInt32(o.qtyratio));
                                                            break;
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }

                                break;
                            // 'S' adds the target row's strike price itself, with no qtyratio and
                            // no buy or sell side. '+' adds it to long and subtracts it from
                            // short, and any other operator does the reverse, so a strike of 24000
                            // under '+' gives long +24000 and short −24000.
                            case "S":
                                string tempstrs = Convert.ToString(o.strikeId);
                                // '-' is tested before '+', so text holding both signs is read as
                                // a downward offset, taken from the text after the last '-'.
                                if (tempstrs.Contains("-"))
                                {
                                    int strikediff = 0;
                                    // On failure TryParse sets the offset to 0, which prices the
                                    // row's own strike. Leading or trailing spaces still parse
                                    // under the default integer style. With row id 10 and a
                                    // strikeId ending in '-2', id 8 is looked up.
                                    bool conv = int.TryParse(tempstrs.Substring(tempstrs.LastIndexOf("-") + 1), out strikediff);
                                    int price = 0;
                                    // A target id that is not in the table adds nothing.
                                    if (KIdvStrikeprice.TryGetValue(cf.strikeid - strikediff, out price))
                                    {
                                        longtotalprice = longtotalprice + ((o.Operator == "+") ? price : price * -1);
                                        shorttotalprice = shorttotalprice + ((o.Operator == "+") ? price * -1 : price);
                                    }
                                }
                                else if (tempstrs.Contains("+"))
                                {
                                    int strikediff = 0;
                                    bool conv = int.TryParse(tempstrs.Substring(tempstrs.LastIndexOf("+") + 1), out strikediff);
                                    int price = 0;
                                    if (KIdvStrikeprice.TryGetValue(cf.strikeid + strikediff, out price))
                                    {
                                        longtotalprice = longtotalprice + ((o.Operator == "+") ? price : price * -1);
                                        shorttotalprice = shorttotalprice + ((o.Operator == "+") ? price * -1 : price);
                                    }
                                }
                                else
                                {
                                    // This branch reads the row's strike with no key check, so a
                                    // row id missing from KIdvStrikeprice throws and ends
                                    // processing for this tick through the catch.
                                    longtotalprice = longtotalprice + ((o.Operator == "+") ? KIdvStrikeprice[cf.strikeid] : KIdvStrikeprice[cf.strikeid] * -1);
                                    shorttotalprice = shorttotalprice + ((o.Operator == "+") ? KIdvStrikeprice[cf.strikeid] * -1 : KIdvStrikeprice[cf.strikeid]);
                                }
                                break;

                            // 'C' prices the call at the target row. The row id, shifted by any
                            // offset, gives a strike, the strike gives the call token, and the
                            // token gives its bid and ask. All three links are checked first, and
                            // a broken one skips the leg.
                            case "C":
                                string tempstr = Convert.ToString(o.strikeId);
                                if (tempstr.Contains("-"))
                                {
                                    int strikediff = 0;
                                    // All spaces in the offset text are removed before parsing, so
                                    // '- 2' and '-2' give the same offset.
                                    bool conv = int.TryParse(tempstr.Substring(tempstr.LastIndexOf("-") + 1).Replace(" ", ""), out strikediff);
                                    if (KIdvStrikeprice.ContainsKey(cf.strikeid - strikediff) && kcallStrikevsToken.ContainsKey(KIdvStrikeprice[cf.strikeid - strikediff]) && KtokenVPricestruct.ContainsKey(kcallStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]))
                                    {
                                        // A buy1sell2 value other than '1' or '2' adds nothing,
                                        // while any Operator other than '+' is treated as '-'.
                                        if (o.buy1sell2 == "1")
                                        {
                                            // With '+', a buy leg adds buyerprice × qtyratio to
                                            // long and subtracts sellerprice × qtyratio from
                                            // short, the same rule as the 'O' case.
                                            longtotalprice = longtotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].buyerprice * 1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].buyerprice * -1 * Convert.ToInt32(o.qtyratio));
                                            shorttotalprice = shorttotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].sellerprice * -1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].sellerprice * 1 * Convert.ToInt32(o.qtyratio));
                                        }
                                        else if (o.buy1sell2 == "2")
                                        {
                                            longtotalprice = longtotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].sellerprice * 1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].sellerprice * -1 * Convert.ToInt32(o.qtyratio));
                                            shorttotalprice = shorttotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].buyerprice * -1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].buyerprice * 1 * Convert.ToInt32(o.qtyratio));
                                        }
                                    }
                                }
                                else if (tempstr.Contains("+"))
                                {
                                    int strikediff = 0;
                                    bool conv = int.TryParse(tempstr.Substring(tempstr.LastIndexOf("+") + 1).Replace(" ", ""), out strikediff);
                                    // Same as the downward branch with the offset added to the row
                                    // id: row 10 with '+3' prices row 13.
                                    if (KIdvStrikeprice.ContainsKey(cf.strikeid + strikediff) && kcallStrikevsToken.ContainsKey(KIdvStrikeprice[cf.strikeid + strikediff]) && KtokenVPricestruct.ContainsKey(kcallStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]))
                                    {
                                        if (o.buy1sell2 == "1")
                                        {
                                            longtotalprice = longtotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].buyerprice * 1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].buyerprice * -1 * Convert.ToInt32(o.qtyratio));
                                            shorttotalprice = shorttotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].sellerprice * -1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].sellerprice * 1 * Convert.ToInt32(o.qtyratio));
                                        }
                                        else if (o.buy1sell2 == "2")
                                        {
                                            longtotalprice = longtotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].sellerprice * 1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].sellerprice * -1 * Convert.ToInt32(o.qtyratio));
                                            shorttotalprice = shorttotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].buyerprice * -1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].buyerprice * 1 * Convert.ToInt32(o.qtyratio));
                                        }
                                    }
                                }
                                else
                                {
                                    // No offset: the call at the row's own strike is priced.
                                    if (KIdvStrikeprice.ContainsKey(cf.strikeid) && kcallStrikevsToken.ContainsKey(KIdvStrikeprice[cf.strikeid]) && KtokenVPricestruct.ContainsKey(kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]))
                                    {
                                        if (o.buy1sell2 == "1")
                                        {
                                            longtotalprice = longtotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].buyerprice * 1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].buyerprice * -1 * Convert.ToInt32(o.qtyratio));
                                            shorttotalprice = shorttotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].sellerprice * -1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].sellerprice * 1 * Convert.ToInt32(o.qtyratio));
                                        }
                                        else if (o.buy1sell2 == "2")
                                        {
                                            longtotalprice = longtotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].sellerprice * 1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].sellerprice * -1 * Convert.ToInt32(o.qtyratio));
                                            shorttotalprice = shorttotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].buyerprice * -1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].buyerprice * 1 * Convert.ToInt32(o.qtyratio));
                                        }
                                    }
                                }
                                break;

                            // 'P' follows 'C' step for step but goes through kputStrikevsToken, so
                            // the put token's bid and ask feed the totals under the same sign
                            // rules.
                            case "P":
                                string tempstrp = Convert.ToString(o.strikeId);
                                if (tempstrp.Contains("-"))
                                {
                                    int strikediff = 0;
                                    bool conv = int.TryParse(tempstrp.Substring(tempstrp.LastIndexOf("-") + 1).Replace(" ", ""), out strikediff);
                                    if (KIdvStrikeprice.ContainsKey(cf.strikeid - strikediff) && kputStrikevsToken.ContainsKey(KIdvStrikeprice[cf.strikeid - strikediff]) && KtokenVPricestruct.ContainsKey(kputStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]))
                                    {
                                        if (o.buy1sell2 == "1")
                                        {
                                            longtotalprice = longtotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].buyerprice * 1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].buyerprice * -1 * Convert.ToInt32(o.qtyratio));
                                            shorttotalprice = shorttotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].sellerprice * -1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].sellerprice * 1 * Convert.ToInt32(o.qtyratio));
                                        }
                                        else if (o.buy1sell2 == "2")
                                        {
                                            longtotalprice = longtotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].sellerprice * 1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].sellerprice * -1 * Convert.ToInt32(o.qtyratio));
                                            shorttotalprice = shorttotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].buyerprice * -1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].buyerprice * 1 * Convert.ToInt32(o.qtyratio));
                                        }
                                    }
                                }
                                else if (tempstrp.Contains("+"))
                                {
                                    int strikediff = 0;
                                    bool conv = int.TryParse(tempstrp.Substring(tempstrp.LastIndexOf("+") + 1).Replace(" ", ""), out strikediff);
                                    if (KIdvStrikeprice.ContainsKey(cf.strikeid + strikediff) && kputStrikevsToken.ContainsKey(KIdvStrikeprice[cf.strikeid + strikediff]) && KtokenVPricestruct.ContainsKey(kputStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]))
                                    {
                                        if (o.buy1sell2 == "1")
                                        {
                                            longtotalprice = longtotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].buyerprice * 1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].buyerprice * -1 * Convert.ToInt32(o.qtyratio));
                                            shorttotalprice = shorttotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].sellerprice * -1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].sellerprice * 1 * Convert.ToInt32(o.qtyratio));
                                        }
                                        else if (o.buy1sell2 == "2")
                                        {
                                            longtotalprice = longtotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].sellerprice * 1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].sellerprice * -1 * Convert.ToInt32(o.qtyratio));
                                            shorttotalprice = shorttotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].buyerprice * -1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].buyerprice * 1 * Convert.ToInt32(o.qtyratio));
                                        }
                                    }
                                }
                                else
                                {

                                    // No offset: the put at the row's own strike is priced.
                                    if (KIdvStrikeprice.ContainsKey(cf.strikeid) && kputStrikevsToken.ContainsKey(KIdvStrikeprice[cf.strikeid]) && KtokenVPricestruct.ContainsKey(kputStrikevsToken[KIdvStrikeprice[cf.strikeid]]))
                                    {
                                        if (o.buy1sell2 == "1")
                                        {
                                            longtotalprice = longtotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid]]].buyerprice * 1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid]]].buyerprice * -1 * Convert.ToInt32(o.qtyratio));
                                            shorttotalprice = shorttotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid]]].sellerprice * -1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid]]].sellerprice * 1 * Convert.ToInt32(o.qtyratio));
                                        }
                                        else if (o.buy1sell2 == "2")
                                        {
                                            longtotalprice = longtotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid]]].sellerprice * 1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid]]].sellerprice * -1 * Convert.ToInt32(o.qtyratio));
                                            shorttotalprice = shorttotalprice + ((o.Operator == "+") ? KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid]]].buyerprice * -1 * Convert.ToInt32(o.qtyratio) : KtokenVPricestruct[kputStrikevsToken[KIdvStrikeprice[cf.strikeid]]].buyerprice * 1 * Convert.ToInt32(o.qtyratio));
                                        }
                                    }
                                }
                                break;

                        }

                    }

                    cf.longdiff = longtotalprice;
                    cf.Shortdiff = shorttotalprice;
                    // Assigning through the indexer adds or replaces the row for this id. The lock
                    // matches the one in LoadCustomStrategy, so the two writers never change the
                    // table at the same time.
                    lock (cshtemp.kcallputidvsCustomstgy) { cshtemp.kcallputidvsCustomstgy[cf.strikeid] = cf; }                   
                }                
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Exception(typeof(CCOmmon).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Builds the leg text of one strategy at row id: the strategy name, then one line per
        /// operand giving type, strike, side and quantity, as defined in StrategyTT and with each
        /// side flipped in StrategyLTT. For 'C' at strike 24000, buy1sell2 '1', qtyratio 2 and lot
        /// size 50, the lines are 'C:24000:B100' and 'C:24000:S100'. A failed lookup throws and is
        /// reported; a new row is then never stored, while a reused row keeps the lines added
        /// before the failure.
        /// </summary>
        public void  LoadCustomStrategy(CustomStgyHolder csh, int id)
        {
            customstgy cf = null;
            // strikeprice and qty live outside the operand loop, so an operand that sets neither
            // prints the values left by the previous operand, or 0 for the first one.
            double strikeprice = 0;
            try
            {
                if (csh.kcallputidvsCustomstgy.ContainsKey(id))
                {
                    cf = csh.kcallputidvsCustomstgy[id];
                }else
                {
                    // New rows get their lists here. Reused rows that have no lists yet get them
                    // before the lists are cleared below.
                    cf = new customstgy();
                    cf.strikeid = id;
                    cf.StrategyTT = new List<string>();
                    cf.StrategyLTT = new List<string>();
                }
                

                // Clearing rather than replacing keeps the same list objects, so anyone holding
                // them sees the rebuilt lines.
                if (cf.StrategyTT == null) cf.StrategyTT = new List<string>(); else cf.StrategyTT.Clear();
                if (cf.StrategyLTT == null) cf.StrategyLTT = new List<string>(); else cf.StrategyLTT.Clear();

                // Both lists open with the strategy name followed by ':'.
                cf.StrategyTT.Add(csh.CustomstgyName + ":");
                cf.StrategyLTT.Add(csh.CustomstgyName + ":");
                int qty = 0;

                Stack<COperand> tempstack = csh.operStack;
                foreach (COperand o in tempstack)
                {
                    // An operand with any other strType, 'S' included, leaves strikeprice and qty
                    // as the previous operand set them but still produces a line below.
                    switch (o.strType)
                    {
                        // 'O' is printed with strike -1. Its quantity is the lot size of the call
                        // pair at the row's own strike times qtyratio. When the row id is missing,
                        // both values carry over from the previous operand.
                        case "O":
                            if (KIdvStrikeprice.ContainsKey(cf.strikeid))
                            {
                                strikeprice = -1.0;
                                qty = kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].Lotsize * Convert.ToInt32(o.qtyratio);

                            }
                            break;
                        case "C":
                            string tempstr = Convert.ToString(o.strikeId);
                            // The quantity uses the lot size of the call pair at the row's own
                            // strike, not at the offset strike. Its lookups are unchecked, so a
                            // missing row id throws.
                            qty = kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].Lotsize * Convert.ToInt32(o.qtyratio);
                            if (tempstr.Contains("-"))
                            {
                                int strikediff = 0;
                                bool conv = int.TryParse(tempstr.Substring(tempstr.LastIndexOf("-") + 1).Replace(" ", ""), out strikediff);
                                if (KIdvStrikeprice.ContainsKey(cf.strikeid - strikediff))
                                {
                                    // Looking the pair up again by its own CallToken returns the
                                    // same pair, so this is the StrikePrice of the call pair at
                                    // the offset row.
                                    strikeprice = kcalltokenVcallputpair[kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].CallToken].StrikePrice;
                                }

                            }
                            else if (tempstr.Contains("+"))
                            {
                                int strikediff = 0;
                                bool conv = int.TryParse(tempstr.Substring(tempstr.LastIndexOf("+") + 1).Replace(" ", ""), out strikediff);
                                if (KIdvStrikeprice.ContainsKey(cf.strikeid + strikediff))
                                {
                                    strikeprice = kcalltokenVcallputpair[kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].CallToken].StrikePrice;
                                }
                            }
                            else if (KIdvStrikeprice.ContainsKey(cf.strikeid))
                            {
                                    strikeprice = kcalltokenVcallputpair[kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].CallToken].StrikePrice;
                            }
                            break;
                        case "P":
                            string tempstrp = Convert.ToString(o.strikeId);
                            // The put quantity also comes from the call pair's Lotsize at the
                            // row's own strike.
                            qty = kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].Lotsize * Convert.ToInt32(o.qtyratio);
                            if (tempstrp.Contains("-"))
                            {
                                int strikediff = 0;
                                bool conv = int.TryParse(tempstrp.Substring(tempstrp.LastIndexOf("-") + 1).Replace(" ", ""), out strikediff);
                                if (KIdvStrikeprice.ContainsKey(cf.strikeid - strikediff))
                                {
                                    // The put strike is read from kputtokenVcallputpair under the
                                    // PutToken of the call pair at the target row, so that token
                                    // must be present in the put table.
                                    strikeprice = kputtokenVcallputpair[kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid - strikediff]]].PutToken].StrikePrice;
                                }
                            }
                            else if (tempstrp.Contains("+"))
                            {
                                int strikediff = 0;
                                bool conv = int.TryParse(tempstrp.Substring(tempstrp.LastIndexOf("+") + 1).Replace(" ", ""), out strikediff);
                                if (KIdvStrikeprice.ContainsKey(cf.strikeid + strikediff))
                                {

                                    strikeprice = kputtokenVcallputpair[kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid + strikediff]]].PutToken].StrikePrice;
                                }
                            }
                            else
                            {
                                if (KIdvStrikeprice.ContainsKey(cf.strikeid))
                                {
                                    strikeprice = kputtokenVcallputpair[kcalltokenVcallputpair[kcallStrikevsToken[KIdvStrikeprice[cf.strikeid]]].PutToken].StrikePrice;
                                }
                            }
                            break;                     
                    }

                    // The strike prints with double's default formatting under the current
                    // culture, so 24000 shows as '24000'. buy1sell2 '1' writes B in StrategyTT and
                    // S in StrategyLTT, '2' the reverse, and any other value adds no line.
                    if (o.buy1sell2 == "1")
                    {
                        cf.StrategyTT.Add(o.strType + ":" + strikeprice + ":B" + qty);
                        cf.StrategyLTT.Add(o.strType + ":" + strikeprice + ":S" + qty);
                    }
                    else if (o.buy1sell2 == "2")
                    {
                        cf.StrategyTT.Add(o.strType + ":" + strikeprice + ":S" + qty);
                        cf.StrategyLTT.Add(o.strType + ":" + strikeprice + ":B" + qty);
                    }

                }

                // Stored under the same lock that CustomStgyCalculation takes, replacing any row
                // for this id. When the row was reused, this puts the same object back.
                lock (csh.kcallputidvsCustomstgy) { csh.kcallputidvsCustomstgy[id] = cf; }
                
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Exception(typeof(CCOmmon).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            
        }
    }
}
