/*
 * Decides whether to place, and then places, a second-leg order for a pair strategy, places an
 * "open" order under a count limit, and turns a strategy order into an OrderInfo request.
 * ExecutePairOrder reads market depth for both scrips, builds prices in hundredths snapped to
 * steps of 5, blends the leg-2 price with the existing leg-2 average, and places the order only
 * when the trigger test for the configured buy/side pair passes. Both order methods build a
 * SheruOrder from df[strategyName], update the StrategyPosition counters in dh, register the order
 * in dg and dicSheruIDvsUserID, then convert, display, bind and send a TCP request for its symbol.
 * ConvertSherutoScipConApi fills an OrderInfo from strategy-wide settings and the given order, and
 * returns it even if a step fails.
 */
using System;
using System.Reflection;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class ProcessOrder
    {
        /// <summary>
        /// Returns true only when the trigger test passes and a new pair order has been built,
        /// registered, bound and sent. It returns false when the test fails or anything throws.
        /// pairId is used as the order quantity and as the weight of the new fill in the blended
        /// average, not as an identifier.
        /// </summary>
        bool ExecutePairOrder(SheruOrder poi, int strategyName, int pairId)
        {
            // Stays false unless the order-placing branch runs to its end, so a failed trigger
            // test returns false without any state change.
            bool boolStatus = false;
            try
            {
                // This position object is changed in place further down, so its counters move as
                // soon as an order is placed.
                StrategyPosition pair = dh[strategyName];
                // dp1 is the depth for the first scrip token of poi and dp2 for the second. Both
                // are read from the shared depth table at this moment, so prices reflect the
                // latest tick seen.
                DepthVO dp1 = Methods.GetDepthInstance(StaticTable.GetInstance().dicTokenVsDepth, Methods.GettScrip1Token(poi));
                DepthVO dp2 = Methods.GetDepthInstance(StaticTable.GetInstance().dicTokenVsDepth, Methods.GettScrip2Token(poi));
                // Each method value selects a depth level from 1 to 5. Any other value matches no
                // case, and its prices and quantities stay 0.
                int method1 = Methods.GetPrice1Method(df[strategyName]);
                int method2 = Methods.GetPrice2Method(df[strategyName]);
                // The myPrice*Total and price*Level values come from dp2 and drive the trigger
                // test. price1/price2 and price1Num/price2Num come from dp1.
                double myPrice1Total = 0.0;
                double myPrice2Total = 0.0;
                double price2 = 0.0;
                double price1 = 0.0;
                int price1Level = 0;
                int price2Level = 0;
                int price1Num = 0;
                int price2Num = 0;
                // When the same-price method is off, only the single depth level named by method1
                // is read. No averaging or rounding to a step of 5 is done on this path.
                if (!Methods.GetIsSamePriceMethod(df[strategyName]))
                {
                    // Prices are multiplied by 100 so that later integer arithmetic works in
                    // hundredths. For example, 123.45 becomes 12345.
                    switch (method1)
                    {
                        case 1:
                            price1 = Methods.Get_tBuyPrice11(dp1) * 100.0f;
                            price1Num = CommonMethod.ConvertToInt(Methods.Get_tBuyQty11(dp1));
                            price2 = Methods.Get_tSellPrice11(dp1) * 100.0f;
                            price2Num = CommonMethod.ConvertToInt(Methods.Get_tSellQty11(dp1));
                            break;
                        case 2:
                            price1 = Methods.Get_tBuyPrice12(dp1) * 100.0f;
                            price1Num = CommonMethod.ConvertToInt(Methods.Get_tBuyQty12(dp1));
                            price2 = Methods.Get_tSellPrice12(dp1) * 100.0f;
                            price2Num = CommonMethod.ConvertToInt(Methods.Get_tSellQty12(dp1));
                            break;
                        case 3:
                            price1 = Methods.Get_tBuyPrice13(dp1) * 100.0f;
                            price1Num = CommonMethod.ConvertToInt(Methods.Get_tBuyQty13(dp1));
                            price2 = Methods.Get_tSellPrice13(dp1) * 100.0f;
                            price2Num = CommonMethod.ConvertToInt(Methods.Get_tSellQty13(dp1));
                            break;
                        case 4:
                            price1 = Methods.Get_tBuyPrice14(dp1) * 100.0f;
                            price1Num = CommonMethod.ConvertToInt(Methods.Get_tBuyQty14(dp1));
                            price2 = Methods.Get_tSellPrice14(dp1) * 100.0f;
                            price2Num = CommonMethod.ConvertToInt(Methods.Get_tSellQty14(dp1));
                            break;
                        case 5:
                            price1 = Methods.Get_tBuyPrice15(dp1) * 100.0f;
                            price1Num = CommonMethod.ConvertToInt(Methods.Get_tBuyQty15(dp1));
                            price2 = Methods.Get_tSellPrice15(dp1) * 100.0f;
                            price2Num = CommonMethod.ConvertToInt(Methods.Get_tSellQty15(dp1));
                            break;

                    }
                }
                else
                {
                    // With the same-price method on, level n means the quantity-weighted average
                    // of levels 1 through n, not level n alone. The quantity is the sum of those
                    // levels.
                    switch (method1)
                    {
                        case 1:
                            price1 = Methods.Get_tBuyPrice11(dp1) * 100.0f;
                            price1Num = CommonMethod.ConvertToInt(Methods.Get_tBuyQty11(dp1));
                            price2 = Methods.Get_tSellPrice11(dp1) * 100.0f;
                            price2Num = CommonMethod.ConvertToInt(Methods.Get_tSellQty11(dp1));
                            break;
                        case 2:
                            // Example: buy level 1 is 100.00 for 10 and level 2 is 99.50 for 30.
                            // That gives (9950*30 + 10000*10) / 40 = 9962.5, and price1Num is 40.
                            price1 = ((Methods.Get_tBuyPrice12(dp1) * Methods.Get_tBuyQty12(dp1) * 100.0f) + (Methods.Get_tBuyPrice11(dp1) * Methods.Get_tBuyQty11(dp1) * 100.0f)) / (Methods.Get_tBuyQty12(dp1) + Methods.Get_tBuyQty11(dp1));
                            price1Num = CommonMethod.ConvertToInt(Methods.Get_tBuyQty12(dp1) + Methods.Get_tBuyQty11(dp1));
                            price2 = ((Methods.Get_tSellPrice12(dp1) * Methods.Get_tSellQty12(dp1) * 100.0f) + (Methods.Get_tSellPrice11(dp1) * Methods.Get_tSellQty11(dp1) * 100.0f)) / (Methods.Get_tSellQty12(dp1) + Methods.Get_tSellQty11(dp1));
                            price2Num = CommonMethod.ConvertToInt(Methods.Get_tSellQty12(dp1) + Methods.Get_tSellQty11(dp1));
                            break;
                        case 3:
                            price1 = ((Methods.Get_tBuyPrice13(dp1) * Methods.Get_tBuyQty13(dp1) * 100.0f) + (Methods.Get_tBuyPrice12(dp1) * Methods.Get_tBuyQty12(dp1) * 100.0f) + (Methods.Get_tBuyPrice11(dp1) * Methods.Get_tBuyQty11(dp1) * 100.0f)) / (Methods.Get_tBuyQty13(dp1) + Methods.Get_tBuyQty12(dp1) + Methods.Get_tBuyQty11(dp1));
                            price1Num = CommonMethod.ConvertToInt(Methods.Get_tBuyQty13(dp1) + Methods.Get_tBuyQty12(dp1) + Methods.Get_tBuyQty11(dp1));
                            price2 = ((Methods.Get_tSellPrice13(dp1) * Methods.Get_tSellQty13(dp1) * 100.0f) + (Methods.Get_tSellPrice12(dp1) * Methods.Get_tSellQty12(dp1) * 100.0f) + (Methods.Get_tSellPrice11(dp1) * Methods.Get_tSellQty11(dp1) * 100.0f)) / (Methods.Get_tSellQty13(dp1) + Methods.Get_tSellQty12(dp1) + Methods.Get_tSellQty11(dp1));
                            price2Num = CommonMethod.ConvertToInt(Methods.Get_tSellQty13(dp1) + Methods.Get_tSellQty12(dp1) + Methods.Get_tSellQty11(dp1));
                            break;
                        case 4:
                            price1 = ((Methods.Get_tBuyPrice14(dp1) * Methods.Get_tBuyQty14(dp1) * 100.0f) + (Methods.Get_tBuyPrice13(dp1) * Methods.Get_tBuyQty13(dp1) * 100.0f) + (Methods.Get_tBuyPrice12(dp1) * Methods.Get_tBuyQty12(dp1) * 100.0f) + (Methods.Get_tBuyPrice11(dp1) * Methods.Get_tBuyQty11(dp1) * 100.0f)) / (Methods.Get_tBuyQty14(dp1) + Methods.Get_tBuyQty13(dp1) + Methods.Get_tBuyQty12(dp1) + Methods.Get_tBuyQty11(dp1));
                            price1Num = CommonMethod.ConvertToInt(Methods.Get_tBuyQty14(dp1) + Methods.Get_tBuyQty13(dp1) + Methods.Get_tBuyQty12(dp1) + Methods.Get_tBuyQty11(dp1));
                            price2 = ((Methods.Get_tSellPrice14(dp1) * Methods.Get_tSellQty14(dp1) * 100.0f) + (Methods.Get_tSellPrice13(dp1) * Methods.Get_tSellQty13(dp1) * 100.0f) + (Methods.Get_tSellPrice12(dp1) * Methods.Get_tSellQty12(dp1) * 100.0f) + (Methods.Get_tSellPrice11(dp1) * Methods.Get_tSellQty11(dp1) * 100.0f)) / (Methods.Get_tSellQty14(dp1) + Methods.Get_tSellQty13(dp1) + Methods.Get_tSellQty12(dp1) + Methods.Get_tSellQty11(dp1));
                            price2Num = CommonMethod.ConvertToInt(Methods.Get_tSellQty14(dp1) + Methods.Get_tSellQty13(dp1) + Methods.Get_tSellQty12(dp1) + Methods.Get_tSellQty11(dp1));
                            break;
                        case 5:
                            price1 = ((Methods.Get_tBuyPrice15(dp1) * Methods.Get_tBuyQty15(dp1) * 100.0f) + (Methods.Get_tBuyPrice14(dp1) * Methods.Get_tBuyQty14(dp1) * 100.0f) + (Methods.Get_tBuyPrice13(dp1) * Methods.Get_tBuyQty13(dp1) * 100.0f) + (Methods.Get_tBuyPrice12(dp1) * Methods.Get_tBuyQty12(dp1) * 100.0f) + (Methods.Get_tBuyPrice11(dp1) * Methods.Get_tBuyQty11(dp1) * 100.0f)) / (Methods.Get_tBuyQty15(dp1) + Methods.Get_tBuyQty14(dp1) + Methods.Get_tBuyQty13(dp1) + Methods.Get_tBuyQty12(dp1) + Methods.Get_tBuyQty11(dp1));
                            price1Num = CommonMethod.ConvertToInt(Methods.Get_tBuyQty15(dp1) + Methods.Get_tBuyQty14(dp1) + Methods.Get_tBuyQty13(dp1) + Methods.Get_tBuyQty12(dp1) + Methods.Get_tBuyQty11(dp1));
                            price2 = ((Methods.Get_tSellPrice15(dp1) * Methods.Get_tSellQty15(dp1) * 100.0f) + (Methods.Get_tSellPrice14(dp1) * Methods.Get_tSellQty14(dp1) * 100.0f) + (Methods.Get_tSellPrice13(dp1) * Methods.Get_tSellQty13(dp1) * 100.0f) + (Methods.Get_tSellPrice12(dp1) * Methods.Get_tSellQty12(dp1) * 100.0f) + (Methods.Get_tSellPrice11(dp1) * Methods.Get_tSellQty11(dp1) * 100.0f)) / (Methods.Get_tSellQty15(dp1) + Methods.Get_tSellQty14(dp1) + Methods.Get_tSellQty13(dp1) + Methods.Get_tSellQty12(dp1) + Methods.Get_tSellQty11(dp1));
                            price2Num = CommonMethod.ConvertToInt(Methods.Get_tSellQty15(dp1) + Methods.Get_tSellQty14(dp1) + Methods.Get_tSellQty13(dp1) + Methods.Get_tSellQty12(dp1) + Methods.Get_tSellQty11(dp1));
                            break;
                    }
                    // Rounds the buy-side figure up to the next multiple of 5 hundredths after
                    // truncating to int. For example, 9962.5 becomes 9962, the remainder is 2, and
                    // 3 is added to give 9965. A value already on a multiple of 5 is unchanged.
                    double diff = (((int)price1) % 5) > 0 ? (5 - ((int)price1) % 5) : 0;
                    price1 = ((int)price1) + diff;

                    // Rounds the sell-side figure down to a multiple of 5 after truncating. For
                    // example, 10047 has a remainder of 2 and becomes 10045.
                    double rem = ((int)price2) % 5;
                    price2 = ((int)price2) - rem;
                }

                // Repeats the same level selection on the second scrip's depth. These results, not
                // the dp1 ones, feed the averages and the trigger test below.
                if (!Methods.GetIsSamePriceMethod(df[strategyName]))
                {
                    switch (method2)
                    {
                        case 1:
                            myPrice1Total = Methods.Get_tBuyPrice11(dp2) * 100.0f;
                            price1Level = CommonMethod.ConvertToInt(Methods.Get_tBuyQty11(dp2));
                            myPrice2Total = Methods.Get_tSellPrice11(dp2) * 100.0f;
                            price2Level = CommonMethod.ConvertToInt(Methods.Get_tSellQty11(dp2));
                            break;
                        case 2:
                            myPrice1Total = Methods.Get_tBuyPrice12(dp2) * 100.0f;
                            price1Level = CommonMethod.ConvertToInt(Methods.Get_tBuyQty12(dp2));
                            myPrice2Total = Methods.Get_tSellPrice12(dp2) * 100.0f;
                            price2Level = CommonMethod.ConvertToInt(Methods.Get_tSellQty12(dp2));
                            break;
                        case 3:
                            myPrice1Total = Methods.Get_tBuyPrice13(dp2) * 100.0f;
                            price1Level = CommonMethod.ConvertToInt(Methods.Get_tBuyQty13(dp2));
                            myPrice2Total = Methods.Get_tSellPrice13(dp2) * 100.0f;
                            price2Level = CommonMethod.ConvertToInt(Methods.Get_tSellQty13(dp2));
                            break;
                        case 4:
                            myPrice1Total = Methods.Get_tBuyPrice14(dp2) * 100.0f;
                            price1Level = CommonMethod.ConvertToInt(Methods.Get_tBuyQty14(dp2));
                            myPrice2Total = Methods.Get_tSellPrice14(dp2) * 100.0f;
                            price2Level = CommonMethod.ConvertToInt(Methods.Get_tSellQty14(dp2));
                            break;
                        case 5:
                            myPrice1Total = Methods.Get_tBuyPrice15(dp2) * 100.0f;
                            price1Level = CommonMethod.ConvertToInt(Methods.Get_tBuyQty15(dp2));
                            myPrice2Total = Methods.Get_tSellPrice15(dp2) * 100.0f;
                            price2Level = CommonMethod.ConvertToInt(Methods.Get_tSellQty15(dp2));
                            break;

                    }
                }
                else
                {
                    // Same cumulative weighting as for dp1, using levels 1 through method2 of dp2.
                    switch (method2)
                    {
                        case 1:
                            myPrice1Total = Methods.Get_tBuyPrice11(dp2) * 100.0f;
                            price1Level = CommonMethod.ConvertToInt(Methods.Get_tBuyQty11(dp2));
                            myPrice2Total = Methods.Get_tSellPrice11(dp2) * 100.0f;
                            price2Level = CommonMethod.ConvertToInt(Methods.Get_tSellQty11(dp2));
                            break;
                        case 2:
                            // Example: sell levels of 200.00 for 5 and 200.10 for 15 give
                            // (20010*15 + 20000*5) / 20 = 20007.5 in hundredths.
                            myPrice1Total = ((Methods.Get_tBuyPrice12(dp2) * Methods.Get_tBuyQty12(dp2) * 100.0f) + (Methods.Get_tBuyPrice11(dp2) * Methods.Get_tBuyQty11(dp2) * 100.0f)) / (Methods.Get_tBuyQty12(dp2) + Methods.Get_tBuyQty11(dp2));
                            price1Level = CommonMethod.ConvertToInt(Methods.Get_tBuyQty12(dp2) + Methods.Get_tBuyQty11(dp2));
                            myPrice2Total = ((Methods.Get_tSellPrice12(dp2) * Methods.Get_tSellQty12(dp2) * 100.0f) + (Methods.Get_tSellPrice11(dp2) * Methods.Get_tSellQty11(dp2) * 100.0f)) / (Methods.Get_tSellQty12(dp2) + Methods.Get_tSellQty11(dp2));
                            price2Level = CommonMethod.ConvertToInt(Methods.Get_tSellQty12(dp2) + Methods.Get_tSellQty11(dp2));
                            break;
                        case 3:
                            myPrice1Total = ((Methods.Get_tBuyPrice13(dp2) * Methods.Get_tBuyQty13(dp2) * 100.0f) + (Methods.Get_tBuyPrice12(dp2) * Methods.Get_tBuyQty12(dp2) * 100.0f) + (Methods.Get_tBuyPrice11(dp2) * Methods.Get_tBuyQty11(dp2) * 100.0f)) / (Methods.Get_tBuyQty13(dp2) + Methods.Get_tBuyQty12(dp2) + Methods.Get_tBuyQty11(dp2));
                            price1Level = CommonMethod.ConvertToInt(Methods.Get_tBuyQty13(dp2) + Methods.Get_tBuyQty12(dp2) + Methods.Get_tBuyQty11(dp2));
                            myPrice2Total = ((Methods.Get_tSellPrice13(dp2) * Methods.Get_tSellQty13(dp2) * 100.0f) + (Methods.Get_tSellPrice12(dp2) * Methods.Get_tSellQty12(dp2) * 100.0f) + (Methods.Get_tSellPrice11(dp2) * Methods.Get_tSellQty11(dp2) * 100.0f)) / (Methods.Get_tSellQty13(dp2) + Methods.Get_tSellQty12(dp2) + Methods.Get_tSellQty11(dp2));
                            price2Level = CommonMethod.ConvertToInt(Methods.Get_tSellQty13(dp2) + Methods.Get_tSellQty12(dp2) + Methods.Get_tSellQty11(dp2));
                            break;
                        case 4:
                            myPrice1Total = ((Methods.Get_tBuyPrice14(dp2) * Methods.Get_tBuyQty14(dp2) * 100.0f) + (Methods.Get_tBuyPrice13(dp2) * Methods.Get_tBuyQty13(dp2) * 100.0f) + (Methods.Get_tBuyPrice12(dp2) * Methods.Get_tBuyQty12(dp2) * 100.0f) + (Methods.Get_tBuyPrice11(dp2) * Methods.Get_tBuyQty11(dp2) * 100.0f)) / (Methods.Get_tBuyQty14(dp2) + Methods.Get_tBuyQty13(dp2) + Methods.Get_tBuyQty12(dp2) + Methods.Get_tBuyQty11(dp2));
                            price1Level = CommonMethod.ConvertToInt(Methods.Get_tBuyQty14(dp2) + Methods.Get_tBuyQty13(dp2) + Methods.Get_tBuyQty12(dp2) + Methods.Get_tBuyQty11(dp2));
                            myPrice2Total = ((Methods.Get_tSellPrice14(dp2) * Methods.Get_tSellQty14(dp2) * 100.0f) + (Methods.Get_tSellPrice13(dp2) * Methods.Get_tSellQty13(dp2) * 100.0f) + (Methods.Get_tSellPrice12(dp2) * Methods.Get_tSellQty12(dp2) * 100.0f) + (Methods.Get_tSellPrice11(dp2) * Methods.Get_tSellQty11(dp2) * 100.0f)) / (Methods.Get_tSellQty14(dp2) + Methods.Get_tSellQty13(dp2) + Methods.Get_tSellQty12(dp2) + Methods.Get_tSellQty11(dp2));
                            price2Level = CommonMethod.ConvertToInt(Methods.Get_tSellQty14(dp2) + Methods.Get_tSellQty13(dp2) + Methods.Get_tSellQty12(dp2) + Methods.Get_tSellQty11(dp2));
                            break;
                        case 5:
                            myPrice1Total = ((Methods.Get_tBuyPrice15(dp2) * Methods.Get_tBuyQty15(dp2) * 100.0f) + (Methods.Get_tBuyPrice14(dp2) * Methods.Get_tBuyQty14(dp2) * 100.0f) + (Methods.Get_tBuyPrice13(dp2) * Methods.Get_tBuyQty13(dp2) * 100.0f) + (Methods.Get_tBuyPrice12(dp2) * Methods.Get_tBuyQty12(dp2) * 100.0f) + (Methods.Get_tBuyPrice11(dp2) * Methods.Get_tBuyQty11(dp2) * 100.0f)) / (Methods.Get_tBuyQty15(dp2) + Methods.Get_tBuyQty14(dp2) + Methods.Get_tBuyQty13(dp2) + Methods.Get_tBuyQty12(dp2) + Methods.Get_tBuyQty11(dp2));
                            price1Level = CommonMethod.ConvertToInt(Methods.Get_tBuyQty15(dp2) + Methods.Get_tBuyQty14(dp2) + Methods.Get_tBuyQty13(dp2) + Methods.Get_tBuyQty12(dp2) + Methods.Get_tBuyQty11(dp2));
                            myPrice2Total = ((Methods.Get_tSellPrice15(dp2) * Methods.Get_tSellQty15(dp2) * 100.0f) + (Methods.Get_tSellPrice14(dp2) * Methods.Get_tSellQty14(dp2) * 100.0f) + (Methods.Get_tSellPrice13(dp2) * Methods.Get_tSellQty13(dp2) * 100.0f) + (Methods.Get_tSellPrice12(dp2) * Methods.Get_tSellQty12(dp2) * 100.0f) + (Methods.Get_tSellPrice11(dp2) * Methods.Get_tSellQty11(dp2) * 100.0f)) / (Methods.Get_tSellQty15(dp2) + Methods.Get_tSellQty14(dp2) + Methods.Get_tSellQty13(dp2) + Methods.Get_tSellQty12(dp2) + Methods.Get_tSellQty11(dp2));
                            price2Level = CommonMethod.ConvertToInt(Methods.Get_tSellQty15(dp2) + Methods.Get_tSellQty14(dp2) + Methods.Get_tSellQty13(dp2) + Methods.Get_tSellQty12(dp2) + Methods.Get_tSellQty11(dp2));
                            break;

                    }

                    // The dp2 buy-side figure is rounded up and the sell-side figure below is
                    // rounded down, both to multiples of 5, with the same arithmetic as for dp1.
                    double diff = (((int)myPrice1Total) % 5) > 0 ? (5 - ((int)myPrice1Total) % 5) : 0;
                    myPrice1Total = ((int)myPrice1Total) + diff;

                    double rem = ((int)myPrice2Total) % 5;
                    myPrice2Total = ((int)myPrice2Total) - rem;
                }
                // a1Price enters the trigger test directly. a2Price is weighted by the leg-2
                // quantity in both blended averages below.
                double a1Price = Methods.Get_Leg1AvgPrice(df[strategyName]);
                double a2Price = Methods.Get_Leg2AvgPrice(df[strategyName]);
                double price1Average = 0.0;
                double price2Average = 0.0;

                // Blends the dp2 sell-side figure, weighted by pairId, with the leg-2 average,
                // weighted by the leg-2 quantity. Example: myPrice2Total 10050, pairId 10, a2Price
                // 10000 and leg-2 quantity 30 give (100500 + 300000) / 40 = 10012.5.
                price1Average = ((myPrice2Total * pairId) + (a2Price * Methods.Get_Leg2Qty(df[strategyName]))) / (pairId + Methods.Get_Leg2Qty(df[strategyName]));
                // Same blend, but starting from the dp2 buy-side figure. Both averages use a2Price
                // and the leg-2 quantity.
                price2Average = ((myPrice1Total * pairId) + (a2Price * Methods.Get_Leg2Qty(df[strategyName]))) / (pairId + Methods.Get_Leg2Qty(df[strategyName]));


                // price1Average is rounded up to a multiple of 5 and price2Average is rounded
                // down. Continuing the example, 10012.5 becomes 10012 and then 10015.
                double diff123 = (((int)price1Average) % 5) > 0 ? (5 - ((int)price1Average) % 5) : 0;
                price1Average = ((int)price1Average) + diff123;

                double rem123 = ((int)price2Average) % 5;
                price2Average = ((int)price2Average) - rem123;

                // Divides by 100 to go back from hundredths, so 10015 becomes 100.15. The trigger
                // test and the order price both use these scaled-back values.
                price1Average = price1Average / 100;
                price2Average = price2Average / 100;

                bool isPairExecuted = false;

                // The four buy/side combinations each use their own test. Buy 1 with side 1 checks
                // a1Price + price1Average >= trigger. Buy 1 with side 2 checks price2Average -
                // a1Price >= trigger. Buy 2 with side 1 checks price1Average - a1Price <= trigger.
                // Buy 2 with side 2 checks a1Price + price2Average <= trigger. Any other
                // combination evaluates to false, and no order is placed.
                if (Methods.Get_SeqPair2Buy(poi) == 1 && Methods.Get_SeqPair2Side(poi) == 1 ?
                    a1Price + price1Average >= Methods.Get_P2ExecutePriceTriggerValue(poi)
                    : Methods.Get_SeqPair2Buy(poi) == 1 && Methods.Get_SeqPair2Side(poi) == 2 ?
                    price2Average - a1Price >= Methods.Get_P2ExecutePriceTriggerValue(poi)
                    : Methods.Get_SeqPair2Buy(poi) == 2 && Methods.Get_SeqPair2Side(poi) == 1 ?
                    price1Average - a1Price <= Methods.Get_P2ExecutePriceTriggerValue(poi)
                    : Methods.Get_SeqPair2Buy(poi) == 2 && Methods.Get_SeqPair2Side(poi) == 2 && a1Price + price2Average <= Methods.Get_P2ExecutePriceTriggerValue(poi))
                {
                    isPairExecuted = true;
                }

                if (isPairExecuted)
                {
                    // The new order starts from the strategy entry in df and gets a fresh SheruID
                    // before it is stored or sent.
                    SheruOrder pairOrder = new SheruOrder(df[strategyName]);
                    pairOrder.SheruID = GetNewSheruID();
                    Methods.SetClientID(pairOrder, Settings.Strategy_Client_ID.ToString());
                    Methods.SetQty(pairOrder, pairId);
                    // Side 1 is priced from the sell-side blend, which was rounded up. Any other
                    // side is priced from the buy-side blend, which was rounded down.
                    if (Methods.Get_SeqPair2Side(poi) == 1)
                        Methods.SetPrice(pairOrder, price1Average);
                    else
                        Methods.SetPrice(pairOrder, price2Average);
                    Methods.SetDisclosedQty(pairOrder, pairId);
                    // Marks the order with status 215. ExecuteOpenOrder uses 216 for its orders.
                    pairOrder.Status = 215;
                    // Position counters are updated before conversion and sending. If a later step
                    // throws, these increments and the registrations below remain in place while
                    // the method returns false.
                    pair.n_BuyQuantity = pair.n_BuyQuantity + pairId;
                    pair.n_BuyTrades = pair.n_BuyTrades + 1;
                    pair.n_TotalTrades = pair.n_TotalTrades + 1;
                    // Sets the pair-order-executed flag on the strategy entry to 1 as soon as the
                    // order is created.
                    Methods.Set_PairOrderExecutedNow(df[strategyName], 1);
                    dg[pairOrder.SheruID] = pairOrder;
                    // The SheruID is linked back to strategyName here, right after the order is
                    // stored under the same ID.
                    dicSheruIDvsUserID.Add(pairOrder.SheruID, strategyName);

                    OrderInfo sheruOrder = new OrderInfo();
                    // The converted request is used here only to get the symbol for the TCP
                    // request. BindOrder receives the SheruOrder itself.
                    sheruOrder = ConvertSherutoScipConApi(pairOrder, 2);
                    string symbol = GetSymbol(sheruOrder);
                    int strategyNo = Methods.GetStrategyNo(pairOrder);
                    // The message text shows the SheruID after the label "Strategy name".
                    DisplayMsg(string.Concat("Pair Order - Strategy No: ", strategyNo.ToString(), ", Strategy name: ", pairOrder.SheruID.ToString()));
                    BindOrder(pairOrder);

                    // The TCP request is skipped when no symbol could be resolved, but the order
                    // is still bound and counted.
                    if (!string.IsNullOrEmpty(symbol))
                    {
                        SendTCPRequest(symbol);
                    }
                    // Success is reported only after every step above has completed without
                    // throwing.
                    boolStatus = true;
                }

            }
            catch (Exception exp)
            {
                // Logs with the method name and reports failure. The caller gets no detail beyond
                // false.
                GlobalLogger.GetInstance().Log(MethodBase.GetCurrentMethod().Name, exp);

                return false;
            }
            return boolStatus;
        }
        /// <summary>
        /// Places one open order for strategyName, with quantity pairId, as long as the position's
        /// open-trade count is below process. It returns nothing, and any exception is logged and
        /// swallowed.
        /// </summary>
        void ExecuteOpenOrder(SheruOrder poi, int strategyName, int pairId, int process)
        {
            try
            {
                StrategyPosition pair = dh[strategyName];
                // Each placement raises n_OpenTrades by one, so repeated calls stop placing orders
                // once the count reaches process. For example, with process 2, the first two calls
                // place orders and the third does nothing.
                if (pair.n_OpenTrades < process)
                {
                    SheruOrder pairOrder = new SheruOrder(df[strategyName]);
                    pairOrder.SheruID = GetNewSheruID();
                    Methods.SetClientID(pairOrder, Settings.Strategy_Client_ID.ToString());
                    Methods.SetQty(pairOrder, pairId);
                    // Limit and SL orders get a price built from the best level of the second
                    // scrip's depth. Every other order type is given price 0.
                    if (Methods.Get_SeqP2OrderType(pairOrder) == Constants.SP1_ORDER_TYPE_LIMIT
                        || Methods.Get_SeqP2OrderType(pairOrder) == Constants.SP1_ORDER_TYPE_SL)
                    {
                        // Side 1 starts from the best sell price and adds the depth offset, which
                        // is in hundredths. For example, 250.10 becomes 25010 + 5, which is
                        // 250.15. Side 2 starts from the best buy price and subtracts the offset.
                        // The side and order type are read from the new order, not from poi.
                        if (Methods.Get_SeqPair2Side(pairOrder) == 1)
                            Methods.SetPrice(pairOrder, (float)(Methods.Get_tSellPrice11(Methods.GetDepthInstance(StaticTable.GetInstance().dicTokenVsDepth, Methods.GettScrip2Token(pairOrder))) * 100f + Methods.Get_SeqP2DepthPos(pairOrder)) / 100f);
                        else if (Methods.Get_SeqPair2Side(pairOrder) == 2)
                            Methods.SetPrice(pairOrder, (float)(Methods.Get_tBuyPrice11(Methods.GetDepthInstance(StaticTable.GetInstance().dicTokenVsDepth, Methods.GettScrip2Token(pairOrder))) * 100f - Methods.Get_SeqP2DepthPos(pairOrder)) / 100f);
                    }
                    else
                        Methods.SetPrice(pairOrder, 0);
                    // Disclosed quantity equals the full quantity pairId.
                    Methods.SetDisclosedQty(pairOrder, pairId);
                    // Status 216 tags orders placed by this method. ExecutePairOrder uses 215.
                    pairOrder.Status = 216;
                    pair.n_BuyQuantity = pair.n_BuyQuantity + pairId;
                    // This method raises n_OpenTrades, while ExecutePairOrder raises n_BuyTrades.
                    // Both add pairId to n_BuyQuantity and one to n_TotalTrades.
                    pair.n_OpenTrades = pair.n_OpenTrades + 1;
                    pair.n_TotalTrades = pair.n_TotalTrades + 1;
                    Methods.Set_PairOrderExecutedNow(df[strategyName], 1);
                    dg[pairOrder.SheruID] = pairOrder;
                    // Once the order is stored, the SheruID is mapped back to strategyName, the
                    // same as in ExecutePairOrder.
                    dicSheruIDvsUserID.Add(pairOrder.SheruID, strategyName);

                    OrderInfo sheruOrder = new OrderInfo();
                    sheruOrder = ConvertSherutoScipConApi(pairOrder, 2);
                    string symbol = GetSymbol(sheruOrder);
                    int strategyNo = Methods.GetStrategyNo(pairOrder);
                    // Shows the SheruID in the message after the label "Strategy name".
                    DisplayMsg(string.Concat("Order - Strategy No: ", strategyNo.ToString(), ", Strategy name: ", pairOrder.SheruID.ToString()));
                    BindOrder(pairOrder);

                    // With no resolved symbol, the order is still counted and bound, but no TCP
                    // request goes out.
                    if (!string.IsNullOrEmpty(symbol))
                    {
                        SendTCPRequest(symbol);
                    }

                }

            }
            catch (Exception exp)
            {
                // Exceptions are logged and not rethrown, so a counter update done before the
                // failure stays in effect and the caller is not told.
                GlobalLogger.GetInstance().Log(MethodBase.GetCurrentMethod().Name, exp);
            }
        }
        /// <summary>
        /// Builds a request from strategy-wide settings, read through parameterless Methods calls,
        /// and from sheru's own side, price, quantity, symbol, caller ID and reference. It may also
        /// write scrip data back into sheru. On an exception, the partly filled OrderInfo is
        /// returned and never null.
        /// </summary>
        OrderInfo ConvertSherutoScipConApi(Order1Leg sheru)
        {
            // Created outside the try block so that the same instance can be returned after a
            // failure.
            OrderInfo orderinfo = new OrderInfo();
            try
            {
                // The market-picture name is the strategy token, exchange and platform joined
                // without separators.
                Methods.SetScripNameForMarketPic(orderinfo, string.Concat(Methods.GetStrategyToken(), Methods.GetStrategyExchange(), Methods.GetStrategyPlatform()));
                Methods.SetTradingSymbol(orderinfo, Methods.GetStrategySymbol());
                Methods.SetPlatform(orderinfo, Methods.GetStrategyPlatformCode());
                Methods.SetExchange(orderinfo, Methods.GetStrategyExchangeCode());
                // Underlying token, sub-product and all the Afx credential fields are set to empty
                // or None for every request.
                Methods.SetUnderlaying_token(orderinfo, "");
                Methods.SetSubProduct(orderinfo, Constants.SubProduct.None);
                Methods.SetAfxProductType(orderinfo, Constants.STRING_EMPTY);
                Methods.SetAfxclientId(orderinfo, Constants.STRING_EMPTY);
                Methods.SetAfx_2ndPin(orderinfo, Constants.STRING_EMPTY);
                Methods.SetAfxPan(orderinfo, Constants.STRING_EMPTY);
                Methods.SetAfxapipassword(orderinfo, Constants.STRING_EMPTY);
                Methods.SetAfxpin(orderinfo, Constants.STRING_EMPTY);
                Methods.SetAfxVenderId(orderinfo, Constants.STRING_EMPTY);
                // Sets the trigger type to the reference-order value for every request this method
                // builds.
                Methods.SetTriggerType(orderinfo, Constants.OrderTradeType.RefOrder);
                Methods.SetSymbol(orderinfo, Methods.GetSymbol(sheru));
                OrderInfo finalOrderInfo = orderinfo;
                // Only TradeType 1 maps to Buy. Every other value, including 0, maps to Sell.
                if (sheru.TradeType != 1)
                    Methods.SetBuySell(finalOrderInfo, Constants.OrderTradeType.Sell);
                else
                    Methods.SetBuySell(finalOrderInfo, Constants.OrderTradeType.Buy);

                // A price of exactly 0 selects a market price type, and any other price selects a
                // limit price type. ExecuteOpenOrder's price of 0 for non-limit, non-SL types
                // matches this rule.
                if (sheru.Price == 0)
                {
                    Methods.SetPriceType(orderinfo, Constants.OrderPriceType.MKT);
                }
                else
                {
                    Methods.SetPriceType(orderinfo, Constants.OrderPriceType.LMT);
                }

                // The token is read back from orderinfo after the setters above have run. Tokens
                // not listed below leave the scrip type and instrument name unset.
                string tempToken = Methods.GetToken(orderinfo);
                switch (tempToken)
                {
                    // For these first two tokens, the scrip type comes from sheru as it stands,
                    // and no scrip master lookup is done.
                    case "2398":
                        {
                            Methods.SetScripType(orderinfo, Methods.GetScripType(sheru));
                            Methods.SetAfxTSymbol(orderinfo, "NIFTY_IDX");
                            // Option type 1 gives "CE", and any other value gives "PE".
                            Methods.SetInstrumntName(orderinfo, (Methods.GetOptionType(sheru) == 1) ? "CE" : "PE");
                            break;
                        }
                    case "4773":
                        {
                            Methods.SetScripType(orderinfo, Methods.GetScripType(sheru));
                            Methods.SetAfxTSymbol(orderinfo, "NIFTY_IDX");
                            Methods.SetInstrumntName(orderinfo, (Methods.GetOptionType(sheru) == 1) ? "CE" : "PE");
                            break;
                        }
                    // Looks up the scrip master by the converted symbol and caller ID, and copies
                    // it into sheru before reading the scrip type, so the type reflects the
                    // lookup. If the lookup returns a different master type, the cast throws, and
                    // the catch returns orderinfo without the fields set below.
                    case "2554":
                        {
                            string symbol = Methods.ConvertAspStringToCSharpString(Methods.GetSymbol(sheru));
                            int callerId = Methods.GetCallerID(sheru);
                            DerScripMaster derScripMasterInstance = (DerScripMaster)PersistenceManager.GetScripMasterInstance(symbol, callerId.ToString());
                            Methods.SetScripData(sheru, Methods.GetScripMasterInstance(derScripMasterInstance));
                            Methods.SetScripType(orderinfo, Methods.GetScripType(sheru));
                            Methods.SetInstrumntName(orderinfo, (Methods.GetOptionType(sheru) == 1) ? "CE" : "PE");
                            break;
                        }
                    case "2565":
                        {
                            string symbol = Methods.ConvertAspStringToCSharpString(Methods.GetSymbol(sheru));
                            int callerId = Methods.GetCallerID(sheru);
                            DerScripMaster derScripMasterInstance = (DerScripMaster)PersistenceManager.GetScripMasterInstance(symbol, callerId.ToString());
                            Methods.SetScripData(sheru, Methods.GetScripMasterInstance(derScripMasterInstance));
                            Methods.SetScripType(orderinfo, Methods.GetScripType(sheru));
                            Methods.SetInstrumntName(orderinfo, (Methods.GetOptionType(sheru) == 1) ? "CE" : "PE");
                            break;
                        }
                    // These tokens use the CommScripMaster lookup. They also set the Afx commodity
                    // symbol to the same "CE"/"PE" value as the instrument name.
                    case "2576":
                        {
                            string symbol = Methods.ConvertAspStringToCSharpString(Methods.GetSymbol(sheru));
                            int callerId = Methods.GetCallerID(sheru);
                            CommScripMaster commScripMaster = (CommScripMaster)PersistenceManager.GetScripMasterInstance(symbol, callerId.ToString());
                            Methods.SetScripData(sheru, Methods.GetScripMasterInstance(commScripMaster));
                            Methods.SetScripType(orderinfo, Methods.GetScripType(sheru));
                            Methods.SetAfxComSymbol(orderinfo, (Methods.GetOptionType(sheru) == 1) ? "CE" : "PE");
                            Methods.SetInstrumntName(orderinfo, (Methods.GetOptionType(sheru) == 1) ? "CE" : "PE");
                            break;
                        }
                    case "4780":
                        {
                            string symbol = Methods.ConvertAspStringToCSharpString(Methods.GetSymbol(sheru));
                            int callerId = Methods.GetCallerID(sheru);
                            CommScripMaster commScripMaster = (CommScripMaster)PersistenceManager.GetScripMasterInstance(symbol, callerId.ToString());
                            Methods.SetScripData(sheru, Methods.GetScripMasterInstance(commScripMaster));
                            Methods.SetScripType(orderinfo, Methods.GetScripType(sheru));
                            Methods.SetAfxComSymbol(orderinfo, (Methods.GetOptionType(sheru) == 1) ? "CE" : "PE");
                            Methods.SetInstrumntName(orderinfo, (Methods.GetOptionType(sheru) == 1) ? "CE" : "PE");
                            break;
                        }
                    // Follows the same DerScripMaster lookup path as the tokens handled above.
                    case "4791":
                        {
                            string symbol = Methods.ConvertAspStringToCSharpString(Methods.GetSymbol(sheru));
                            int callerId = Methods.GetCallerID(sheru);
                            DerScripMaster derScripMasterInstance = (DerScripMaster)PersistenceManager.GetScripMasterInstance(symbol, callerId.ToString());
                            Methods.SetScripData(sheru, Methods.GetScripMasterInstance(derScripMasterInstance));
                            Methods.SetScripType(orderinfo, Methods.GetScripType(sheru));
                            Methods.SetInstrumntName(orderinfo, (Methods.GetOptionType(sheru) == 1) ? "CE" : "PE");
                            break;
                        }
                    case "4806":
                        {
                            string symbol = Methods.ConvertAspStringToCSharpString(Methods.GetSymbol(sheru));
                            int callerId = Methods.GetCallerID(sheru);
                            DerScripMaster derScripMasterInstance = (DerScripMaster)PersistenceManager.GetScripMasterInstance(symbol, callerId.ToString());
                            Methods.SetScripData(sheru, Methods.GetScripMasterInstance(derScripMasterInstance));
                            Methods.SetScripType(orderinfo, Methods.GetScripType(sheru));
                            Methods.SetInstrumntName(orderinfo, (Methods.GetOptionType(sheru) == 1) ? "CE" : "PE");
                            break;
                        }
                }

                // The caller ID is copied as a string whatever token branch ran.
                int orderCallerId = Methods.GetCallerID(sheru);
                Methods.SetCallerID(orderinfo, orderCallerId.ToString());
                // Math.Round with two digits uses the default midpoint-to-even rule before the
                // price is written as a string.
                double roundedPrice = Math.Round(sheru.Price, 2);
                Methods.SetPrice(orderinfo, roundedPrice.ToString());
                Methods.SetTriggerPrice(orderinfo, Constants.STRING_EMPTY);
                // Disclosed quantity on the request is always 0, whatever disclosed quantity was
                // set on the order.
                Methods.SetDisclosedQty(orderinfo, 0);
                Methods.SetQuantity(orderinfo, Methods.GetQty(sheru));
                // These fields are only set when empty, so a value already present on orderinfo is
                // kept.
                if (string.IsNullOrEmpty(Methods.GetOrderNo(orderinfo)))
                    Methods.SetOrderNo(orderinfo, Constants.STRING_EMPTY);
                if (string.IsNullOrEmpty(Methods.GetExchangeOrderNo(orderinfo)))
                    Methods.SetExchangeOrderNo(orderinfo, Constants.STRING_EMPTY);
                if (string.IsNullOrEmpty(Methods.GetTradeNo(orderinfo)))
                    Methods.SetTradeNo(orderinfo, Constants.STRING_EMPTY);
                // An empty validity is given the fixed code "4856".
                if (string.IsNullOrEmpty(Methods.GetValidity(orderinfo)))
                    Methods.SetValidity(orderinfo, "4856");
                // The reference ID comes from sheru, and the reference type marks the request as a
                // strategy order.
                Methods.SetRefID(orderinfo, Methods.GetRefID(sheru));
                Methods.SetRefType(orderinfo, Constants.OrderRefType.Strategy);
            }
            catch (Exception exp)
            {
                GlobalLogger.GetInstance().Log(MethodBase.GetCurrentMethod().Name, exp);
            }
            return orderinfo;
        }
    }
}
