using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.ReportServices
{

    public static class MarginInfoRepo
    {
        /// <summary>
        /// Shared scratch dictionary for the record being read; it is keyed by field index cast to
        /// eMargin.
        /// </summary>
        static Dictionary<eMargin, string> dicEMFMargin = new Dictionary<eMargin, string>();

        static Dictionary<MarginInfo, Dictionary<eMargin, string>> dicEMFMarginResponseAll = new Dictionary<MarginInfo, Dictionary<eMargin, string>>();
              
        public static Dictionary<MarginInfo, Dictionary<eMargin, string>> DicEMFMarginResponseAll
        {
            get
            {
                return dicEMFMarginResponseAll;
            }
        }

        public static void ClearData()
        {
            dicEMFMarginResponseAll.Clear();
        }
        /// <summary>
        /// Reads the flat margin feed from element 9 onward in blocks of 23 fields, stores each
        /// block per group, then fills exposure figures for matching margin scrips once the group
        /// count in the header is reached.
        /// </summary>
        public static void ParseEMFMargin(string[] data, OrderReportHeader header)
        {
            try
            {
                var actvInt = 9;
                var dicInt = 0;
                while (actvInt < data.Length)
                {
                    // A full block of 23 fields has been read, so the collected fields are stored
                    // under a key built from them.
                    if (dicInt == 23)
                    {
                        dicInt = 0;
                        MarginInfo margInfo = new MarginInfo();
                        margInfo.CustID = AppUserModel.Reference.CustomerID;
                        margInfo.EqGroupId = dicEMFMargin[MarginInfoField.EqGroupId];
                        margInfo.ScripName = dicEMFMargin[MarginInfoField.PC];                        
                        // The same dictionary instance is stored as the value and keeps being
                        // filled afterwards; a key already present makes Add throw.
                        dicEMFMarginResponseAll.Add(margInfo, dicEMFMargin);                        
                    }

                    // Only fields containing "=1" are kept, and only the text after the first '='
                    // is stored as the value.
                    if (data[actvInt].Contains("=1"))
                        dicEMFMargin.Add((eMargin)dicInt, data[actvInt].Split('=')[1]);

                    actvInt++;
                    dicInt++;
                }

                // Returns early until every expected group has arrived, so the exposure figures
                // are only computed once.
                if (dicEMFMarginResponseAll.Count < int.Parse(MarginInfoField.GroupCount(header)))
                    return;

                foreach (var item in HomeDataMiner.Reference.emfDetail.LstEMFDetail)
                {
                    MarginInfo EMFMargin = new MarginInfo();
                    EMFMargin.CustID = AppUserModel.Reference.CustomerID;
                    EMFMargin.EqGroupId = dicEMFMargin[MarginInfoField.EqGroupId];
                    EMFMargin.ScripName = item.EMFScripNameEX;

                    foreach (var CollItem in dicEMFMarginResponseAll.Keys)
                    {

                        if (CollItem.Equals(EMFMargin))
                        {
                            // NetAvailable is divided by 100, e.g. "12550" becomes 125.5.
                            item.TotalMarginAvailable = float.Parse(dicEMFMarginResponseAll[CollItem][eMargin.NetAvailable]) / 100;
                            // Example: margin 10, price 200, IM 20% gives 10*200*80/100 = 1600.
                            item.ExposurePercentage = item.TotalMarginAvailable * item.LastTradedPrice * (100 - item.IMPercentage) / 100;
                            // Rounded to two decimals by going through the float's string form.
                            item.ExposurePercentage = (float)Math.Round(Convert.ToDouble(item.ExposurePercentage.ToString()), 2);
                            float expWithBonusMargin = item.QtyAvailable * item.LastTradedPrice * (100 - item.IMPercentage) / 100;
                            item.ExpWithBonusMargin = (float)Math.Round(Convert.ToDouble(expWithBonusMargin.ToString()), 2);

                            float finalProf = item.TotalMarginAvailable * item.LastTradedPrice * (100 - item.BO_FinalProfPer) / 100;
                            item.BO_FinalProf = (float)Math.Round(Convert.ToDouble(finalProf.ToString()), 2);

                            float stopProf = item.QtyAvailable * item.LastTradedPrice * (100 - item.BO_FinalProfPer) / 100;
                            item.BO_StopProfPer = (float)Math.Round(Convert.ToDouble(stopProf.ToString()), 2);

                            item.BO_Trigger = string.Format("{0}-{1}%", item.MTFBuyPrice.ToString("0.0"), item.IMPercentage.ToString());
                            item.BO_TriggerPer = string.Format("{0}-{1}%", item.MTFSellPrice.ToString("0.0"), item.BO_FinalProfPer.ToString());
                            item.BO_StopLossTrigger = string.Format("{0}-{1}%", item.MTFSellPrice.ToString("0.0"), item.BO_FinalProfPer.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any parse failure is reported, not thrown, so the feed handler keeps running.
                GeneralEvents.Reference.OnParseException(null, string.Concat(ex.ToString(), " > "));
            }
        }
    }
}
