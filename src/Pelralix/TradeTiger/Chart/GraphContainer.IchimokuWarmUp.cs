using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    // GraphContainer's GetDateTimeForIchimoku and MaxList (the Ichimoku warm-up data of another version):
    // nothing calls them, and this file is not compiled.
    public partial class GraphContainer
    {
        /// <summary>
        /// Returns the data items of the matching Ichimoku study with the smallest MaxWarmUpLength.
        /// It returns an empty list when no key passes IsDateTimeIchimokuKey.
        /// </summary>
        public List<GraphDataItem> GetDateTimeForIchimoku()
        {
            List<GraphDataItem> list = new List<GraphDataItem>();
            IList<string> list2 = this.graphInstContainer.Keys.Where<string>(IsDateTimeIchimokuKey).ToList<string>();
            if (list2.Count <= 0)
            {
                return list;
            }
            Ichimoku primaryStudy = this.graphInstContainer[list2[0]].PrimaryStudy as Ichimoku;
            string str = "";
            if (primaryStudy != null)
            {
                int maxWarmUpLength = primaryStudy.MaxWarmUpLength;
                str = list2[0];
                // Only the first key is guaranteed to be Ichimoku. Later keys whose study is not
                // Ichimoku are skipped.
                int num2 = 1;
                while (num2 < list2.Count)
                {
                    Ichimoku ichimoku2 = this.graphInstContainer[list2[num2]].PrimaryStudy as Ichimoku;
                    // Strict < means that on a tie the earliest key wins. For example, warm-ups
                    // 52, 26 and 26 select the second key.
                    if ((ichimoku2 != null) && (ichimoku2.MaxWarmUpLength < maxWarmUpLength))
                    {
                        maxWarmUpLength = ichimoku2.MaxWarmUpLength;
                        str = list2[num2];
                    }
                    num2++;
                }
            }
            Ichimoku ichimoku = this.graphInstContainer[str].PrimaryStudy as Ichimoku;
            if (ichimoku != null)
            {
                // ToList returns a new list, so callers can change it without touching the study's
                // items.
                return ichimoku.DataItems.ToList<GraphDataItem>();
            }
            return list;
        }

        /// <summary>
        /// Mirror of GetDateTimeForIchimoku that picks the largest MaxWarmUpLength among keys
        /// passing IsMaxListIchimokuKey.
        /// </summary>
        public List<GraphDataItem> MaxList
        {
            get
            {
                List<GraphDataItem> list = new List<GraphDataItem>();
                IList<string> list2 = this.graphInstContainer.Keys.Where<string>(IsMaxListIchimokuKey).ToList<string>();
                // This reduces to "at least one key and Period is not "5"". On the "5" period the
                // property always returns an empty list.
                if (((list2.Count <= 0) || !(this.GraphKey.Period == "5")) && (list2.Count > 0))
                {
                    Ichimoku primaryStudy = this.graphInstContainer[list2[0]].PrimaryStudy as Ichimoku;
                    string str = "";
                    if (primaryStudy != null)
                    {
                        int maxWarmUpLength = primaryStudy.MaxWarmUpLength;
                        str = list2[0];
                        int num2 = 1;
                        while (num2 < list2.Count)
                        {
                            Ichimoku ichimoku2 = this.graphInstContainer[list2[num2]].PrimaryStudy as Ichimoku;
                            // Strict > keeps the earliest key on a tie. For example, warm-ups 26,
                            // 52 and 52 select the second key.
                            if ((ichimoku2 != null) && (ichimoku2.MaxWarmUpLength > maxWarmUpLength))
                            {
                                maxWarmUpLength = ichimoku2.MaxWarmUpLength;
                                str = list2[num2];
                            }
                            num2++;
                        }
                    }
                    Ichimoku ichimoku = this.graphInstContainer[str].PrimaryStudy as Ichimoku;
                    if (ichimoku != null)
                    {
                        return ichimoku.DataItems.ToList<GraphDataItem>();
                    }
                }
                return list;
            }
        }
    }
}
