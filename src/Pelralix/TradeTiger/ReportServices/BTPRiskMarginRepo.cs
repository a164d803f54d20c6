/*
 * Keeps a static, ordered table of stop-loss price bands, each with buy and sell padding
 * percentages, and looks up the band that holds a given stop-loss price. The static constructor
 * calls DFTReq.GetBTPRiskMargin first and adds seven default bands only if the table is still
 * empty after that call. GetRiskMargin replaces the table from a JSON array of bands. The lookups
 * return the matching band's percentage divided by 100, or zero.
 */
using System.Web.Script.Serialization;

using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.ReportServices
{
    public class BTPRiskMarginRepo
    {
        /// <summary>
        /// Lookups take the first band whose inclusive range holds the price, so order matters only
        /// where bands overlap.
        /// </summary>
        private static List<RiskMargin> riskMarginRepo;

        private BTPRiskMarginRepo()
        {
        }

        static BTPRiskMarginRepo()
        {
            riskMarginRepo = new List<RiskMargin>(7);
            DFTReq.GetBTPRiskMargin();
            // The defaults are skipped when the call above has already put bands in the list.
            if (riskMarginRepo.Count > 0)
                return;

            riskMarginRepo.Add(new RiskMargin()
            {
                FromStopLoss = 0.05m,
                ToStopLoss = 2.95m,
                BuyRiskPaddingPercentage = 100,
                SellRiskPaddingPercentage = 100
            });

            riskMarginRepo.Add(new RiskMargin()
            {
                FromStopLoss = 3,
                ToStopLoss = 9.95m,
                BuyRiskPaddingPercentage = 70,
                SellRiskPaddingPercentage = 70
            });

            riskMarginRepo.Add(new RiskMargin()
            {
                FromStopLoss = 10,
                ToStopLoss = 24.95m,
                BuyRiskPaddingPercentage = 50,
                SellRiskPaddingPercentage = 50
            });

            riskMarginRepo.Add(new RiskMargin()
            {
                FromStopLoss = 25,
                ToStopLoss = 49.95m,
                BuyRiskPaddingPercentage = 30,
                SellRiskPaddingPercentage = 30
            });

            riskMarginRepo.Add(new RiskMargin()
            {
                FromStopLoss = 50,
                ToStopLoss = 99.95m,
                BuyRiskPaddingPercentage = 20,
                SellRiskPaddingPercentage = 20
            });

            riskMarginRepo.Add(new RiskMargin()
            {
                FromStopLoss = 100,
                ToStopLoss = 199.95m,
                BuyRiskPaddingPercentage = 15,
                SellRiskPaddingPercentage = 15
            });

            // An upper bound of decimal.MaxValue makes this band match every price from 200
            // upward.
            riskMarginRepo.Add(new RiskMargin()
            {
                FromStopLoss = 200,
                ToStopLoss = decimal.MaxValue,
                BuyRiskPaddingPercentage = 10,
                SellRiskPaddingPercentage = 10
            });
        }

        public static decimal GetBuyRiskMarginPercentage(decimal slPrice)
        {
            // Prices under 0.05 return zero without a lookup.
            if (slPrice < 0.05m)
            {
                return 0m;
            }
            // Both bounds are inclusive. For example, a price of 15 falls in the 10 to 24.95 band,
            // so 50 / 100 gives 0.5.
            RiskMargin riskMargin = riskMarginRepo.FirstOrDefault(t => slPrice >= t.FromStopLoss && slPrice <= t.ToStopLoss);
            // A price between two default bands, such as 2.97 between 2.95 and 3, matches nothing
            // and yields zero.
            if (riskMargin == null)
            {
                return 0m;
            }
            return riskMargin.BuyRiskPaddingPercentage / 100;
        }

        public static decimal GetSellRiskMarginPercentage(decimal slPrice)
        {
            if (slPrice < 0.05m)
            {
                return 0m;
            }
            RiskMargin riskMargin = riskMarginRepo.FirstOrDefault(t => slPrice >= t.FromStopLoss && slPrice <= t.ToStopLoss);
            if (riskMargin == null)
            {
                return 0m;
            }
            return riskMargin.SellRiskPaddingPercentage / 100;
        }

        /// <summary>
        /// A null result leaves the table unchanged, and so does an empty array, because Clear runs
        /// only when at least one band arrived. Otherwise the incoming bands replace the old ones
        /// in array order.
        /// </summary>
        internal static void GetRiskMargin(string riskMarginStr)
        {
            RiskMargin[] riskMarginArray = new JavaScriptSerializer().Deserialize<RiskMargin[]>(riskMarginStr);
            if (riskMarginArray == null)
                return;
            if (riskMarginArray.Length > 0)
                BTPRiskMarginRepo.riskMarginRepo.Clear();
            for (int i = 0; i < riskMarginArray.Length; i++)
                BTPRiskMarginRepo.riskMarginRepo.Add(riskMarginArray[i]);
        }
    }
}
