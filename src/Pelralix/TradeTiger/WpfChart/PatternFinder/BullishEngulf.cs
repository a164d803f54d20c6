#region using...
using System;
using System.Collections.Generic;
using System.Drawing;
using Pelralix.TradeTiger.WpfChart.PatternFinder;
using Pelralix.TradeTiger.Global;
#endregion

namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    /// <summary>
    /// Uses three candles but marks only the last two, from i - 1 up to i.
    /// </summary>
    [Serializable()]
    public class BullishEngulf : IPattern
    {
        #region IPattern Members

        public BullishEngulf()
        {
            this.Caption = PatternCollection.PatternTypes.Bullish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bullish.Engulf.ToString();
            this.ToolTipText = "Engulf";
            this.CalculatedIndex = 0;
            this.ResultPatternList = new List<PatternList>();
        }

        public BullishEngulf(List<GraphDataItem> data)
        {
            this.Caption = PatternCollection.PatternTypes.Bullish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bullish.Engulf.ToString();
            this.ToolTipText = "Engulf";
            this.CalculatedIndex = 0;
            this.Data = data;
            this.ResultPatternList = new List<PatternList>();
        }

        public string Caption { get; set; }

        public string ToolTipText { get; set; }

        public int CalculatedIndex { get; set; }

        public List<GraphDataItem> Data { get; set; }

        public List<PatternList> ResultPatternList { get; set; }

        public PatternCollection.PatternStyle PatternStyle { get; set; }

        public Color Color { get; set; }

        public WPFChartConstants.lineStyle LineStyle { get; set; }

        public WPFChartConstants.lineWeight LineWeight { get; set; }


        /// <summary>
        /// Appends to the existing results; CalculatedIndex is moved past the scanned bars, so
        /// repeated calls only check bars added since.
        /// </summary>
        public void Find()
        {
            //
            // Bullish Engulf Estimation
            //
            for (int i = CalculatedIndex; i < Data.Count; i++)
            {
                if (EngulfForTheDay(i))
                {
                    List<PatternList> res = ResultPatternList;
                    PatternList pl = new PatternList();

                    pl.DisplayText = PatternCollection.PatternTypes.Bullish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bullish.Engulf.ToString();
                    // The guard rejects i below 2, so i - 1 is always in range here.
                    pl.StartDate = Data[i - 1].Date;
                    pl.EndDate = Data[i].Date;

                    pl.StartPrice = Convert.ToSingle(Data[i - 1].CPrice);
                    pl.EndPrice = Convert.ToSingle(Data[i].CPrice);

                    pl.StartIndex = i - 1;
                    pl.EndIndex = i;

                    res.Add(pl);
                }
            }
            CalculatedIndex = Data.Count;
        }

        //Find whether the current record are in above condition
        public bool EngulfForTheDay(int indxOfCurrRecord)
        {
            try
            {
                //Three Records required to find this pattern
                if (Data == null || indxOfCurrRecord < 2)
                {
                    // Below index 2 this overwrites the index later scans start from.
                    CalculatedIndex = indxOfCurrRecord;
                    return false;
                }

                //Three candles where found and assigned
                float Hi0 = Convert.ToSingle(Data[indxOfCurrRecord - 2].CPrice);

                float Lo0 = Convert.ToSingle(Data[indxOfCurrRecord - 2].OPrice);

                // high1 and low1 belong to candle i - 2; the numbering is one ahead of the Hi and
                // Lo names.
                float high1 = Convert.ToSingle(Data[indxOfCurrRecord - 2].HPrice);

                float low1 = Convert.ToSingle(Data[indxOfCurrRecord - 2].LPrice);

                float Hi1 = Convert.ToSingle(Data[indxOfCurrRecord - 1].CPrice);

                float Lo1 = Convert.ToSingle(Data[indxOfCurrRecord - 1].OPrice);

                float high2 = Convert.ToSingle(Data[indxOfCurrRecord - 1].HPrice);

                float low2 = Convert.ToSingle(Data[indxOfCurrRecord - 1].LPrice);

                float Hi2 = Convert.ToSingle(Data[indxOfCurrRecord].CPrice);

                float Lo2 = Convert.ToSingle(Data[indxOfCurrRecord].OPrice);

                float high3 = Convert.ToSingle(Data[indxOfCurrRecord].HPrice);

                float low3 = Convert.ToSingle(Data[indxOfCurrRecord].LPrice);

                // Candles 0 and 1 must be falling, with candle 1 closing below candle 0. The
                // current candle must be rising, with its body covering candle 1's body and its
                // high and low beyond candle 1's range. Candle 0's high must also be above candle
                // 1's high.
                if (Hi0 < Lo0 && Hi1 < Lo1 && Hi2 > Lo2 && Hi0 > Hi1 && high3 > high2 && low2 > low3 && high1 > high2 && Lo2 < Hi1 && Hi2 > Lo1)//both candles are contained in each others day and the succesor 
                {
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                // Errors are logged and treated as no match, so the scan continues.
                GeneralEvents.Reference.OnGeneralEvent(System.Reflection.MethodBase.GetCurrentMethod(), e);

                return false;
            }
        }

        #endregion
    }
}
