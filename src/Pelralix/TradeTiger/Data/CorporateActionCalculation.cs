/*
 * Builds an adjusted copy of a bar series by walking its corporate actions from newest to oldest.
 * Each date segment is scaled by the running product of the ratios of the actions after it. Prices
 * are multiplied by the ratio and quantities divided by it. The source is returned unchanged when
 * it has no bars or no actions, or after an exception is logged.
 */
using A;
using StringTable = global::TradeTiger.StringTable;
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Data
{
    public class CorporateActionCalculation
    {
        #region Mehod - Reflect
        /// <summary>
        /// This method applies the corporate actions of the graph data to its prices and volumes.
        /// </summary>
        internal static GraphData Reflect(GraphData graphData, GraphKey graphKey = null)
        {
            if (graphData.Data.Count != 0)
            {
                GraphData adjustedData = new GraphData();
                try
                {
                    // The bar date is used as the index, so the actions and the exchange date
                    // are compared against it on the same scale.
                    Int32 endIndex = graphData.Data.Max((GraphDataItem item) => item.Date);//index till which ca needs to reflect
                    Int32 startIndex = graphData.Data.Min((GraphDataItem item) => item.Date);
                    // Running product that applies to the segment being copied; it starts at 1, so
                    // the newest bars are left unscaled unless actions fall on the exchange date.
                    Single ratio = 1; //actual ratio

                    if (graphData.CorporateAction.Count > 0)
                    {
                        Int32 exchangeDate = Convert.ToInt32(Constants.ExchangeTime.Date.ToString(StringTable.Get(21)));
                        lock (graphData)
                        {
                            #region Apply the action on Lable data
                            // When the exchange date is past the last bar, actions dated on it
                            // feed the starting ratio; ratios 0.5 and 0.8 give 0.4 for all bars.
                            if (exchangeDate > graphData.Data.Last().Date)
                            {
                                List<Single> currentRatios = graphData.CorporateAction
                                    .Where(action => action.Index() == exchangeDate)
                                    .Select(action => action.Ratio()).ToList();
                                if (currentRatios != null)
                                {
                                    currentRatios.ForEach(actionRatio => ratio = ratio * actionRatio);
                                }
                            }
                            #endregion

                            #region Calculate CA value
                            // Actions dated after the last bar are dropped. The descending order
                            // lets each pass cover the bars from one action date up to the
                            // previous cut.
                            IOrderedEnumerable<CorporateAction> actions = graphData.CorporateAction.Where(action => action.Index() <= endIndex).OrderByDescending(action => action.Index());

                            foreach (CorporateAction corporateAction in actions.ToList())
                            {
                                // With bars dated 1 to 10 and one action at 6 with ratio 0.5, bars
                                // 6 to 10 are copied at 1. The ratio then becomes 0.5 and the end
                                // moves to 5, so the final call copies bars 1 to 5 at 0.5.
                                ReflectRange(graphData, adjustedData, corporateAction.Index(), endIndex, ratio, graphKey);
                                ratio = ratio * corporateAction.Ratio();
                                endIndex = corporateAction.Index() - 1;
                            }
                            #endregion

                            if (startIndex <= endIndex)
                            {
                                ReflectRange(graphData, adjustedData, startIndex, endIndex, ratio, graphKey);
                            }
                            adjustedData.AddCorporateAction(graphData.CorporateAction);
                            return adjustedData;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    // After logging, control falls through and returns the unadjusted source.
                    GeneralEvents.Reference.RaiseOnLogger(null, StringTable.Get(3762) + Ex.Message);
                }
            }
            return graphData;
        }


        private static void ReflectRange(GraphData sourceData, GraphData targetData, Int32 startIndex, Int32 endIndex, Single ratio, GraphKey graphKey)
        {
            // Both ends are inclusive, which matches the caller setting each end one below the
            // next action date.
            Func<GraphDataItem, bool> isInRange = (GraphDataItem item) => (item.Date >= startIndex && item.Date <= endIndex);

            if (ReferenceEquals(graphKey, null))
            {
                // Inserting at the front keeps ascending date order, because segments arrive
                // newest first. Convert.ToInt64 rounds the decimal quotient, so a quantity of 1000
                // at ratio 0.5 becomes 2000.
                targetData.Data.InsertRange(0, sourceData.Data.Where(isInRange).Select(item => new GraphDataItem(item.Date, item.OPrice * ratio, item.HPrice * ratio, item.LPrice * ratio, item.CPrice * ratio, Convert.ToInt64(Convert.ToDecimal(item.Quantity.ToString()) / Convert.ToDecimal(ratio.ToString())), item.TrdValue, item.AvgPrice)));
            }
            else
            {
                // This branch keeps each bar's time and truncates the divided quantity with a
                // cast.
                targetData.Data.AddRange(sourceData.Data.Where(isInRange).Select(item => new GraphDataItem(item.Date, item.Time, item.OPrice * ratio, item.HPrice * ratio, item.LPrice * ratio, item.CPrice * ratio, (Int64)(item.Quantity / ratio), item.TrdValue, item.AvgPrice)));
            }
        }
        #endregion
    }
}
