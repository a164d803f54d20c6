using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.DataModel.DataModel;
using Pelralix.TradeTiger.Indicators.MAIndicators;
using Pelralix.TradeTiger.Indicators.GenralIndicators;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable()]
    public class CMACD : CBaseParam
    {
        private string sShortType;
        private int iShortPeriod;
        private string sLongType;
        private int iLongPeriod;

        public CMACD(string sInput, string sAvgType, int iAvgPeriod, string sShortType,
            int iShortPeriod, string sLongType, int iLongPeriod)
            : base(sInput, sAvgType, iAvgPeriod)
        {
            int iLongestPeriod = 0;
            int iShortestPeriod = 0;

            switch (sShortType)
            {
                case "SMA":
                case "EMA":
                case "WMA":
                    iShortestPeriod = ((iShortPeriod == 0) ? 1 : iShortPeriod) - 1;
                    break;
                case "VIDYA":
                    int q;
                    q = (int)((((iShortPeriod == 0) ? 1 : iShortPeriod) + 1) / 2f);
                    iShortestPeriod = ((q * 2) - 1) - 1;
                    break;
                case "Wilder":
                    iShortestPeriod = ((iShortPeriod == 0) ? 1 : iShortPeriod) + 1;
                    break;
                default:
                    break;
            }

            switch (sLongType)
            {
                case "SMA":
                case "EMA":
                case "WMA":
                    iLongestPeriod = ((iLongPeriod == 0) ? 1 : iLongPeriod) - 1;
                    break;
                case "VIDYA":
                    int q;
                    q = (int)((((iLongPeriod == 0) ? 1 : iLongPeriod) + 1) / 2f);
                    iLongestPeriod = ((q * 2) - 1) - 1;
                    break;
                case "Wilder":
                    iLongestPeriod = ((iLongPeriod == 0) ? 1 : iLongPeriod) + 1;
                    break;
                default:
                    break;
            }

            base.I = (iShortestPeriod >= iLongestPeriod) ? iShortestPeriod : iLongestPeriod;

            switch (sAvgType)
            {
                case "SMA":
                case "EMA":
                case "WMA":
                    base.J = base.I + ((iAvgPeriod == 0) ? 1 : iAvgPeriod) - 1;
                    break;
                case "VIDYA":
                    int yyyy;
                    yyyy = (int)((((iAvgPeriod == 0) ? 1 : iAvgPeriod) + 1) / 2f);
                    base.J = base.I + ((yyyy * 2) - 1) - 1;
                    break;
                case "Wilder":
                    base.J = base.I + ((iAvgPeriod == 0) ? 1 : iAvgPeriod) + 1;
                    break;
                default:
                    break;
            }

            this.sShortType = sShortType;
            this.iShortPeriod = iShortPeriod;

            this.sLongType = sLongType;
            this.iLongPeriod = iLongPeriod;            
        }

        public string LongType
        {
            get { return this.sLongType; }
            set { this.sLongType = value; }
        }

        public int ShortPeriod
        {
            get { return this.iShortPeriod; }
            set { this.iShortPeriod = value; }
        }

        public int LongPeriod
        {
            get { return this.iLongPeriod; }
            set { this.iLongPeriod = value; }
        }

        public string ShortType
        {
            get { return this.sShortType; }
            set { this.sShortType = value; }
        }

        public void GenerateMACDData(DataTable derivedData, string feildResult1, string feildResult2)
        {
            try
            {
                int iLongestPeriod = base.iPeriod1 == 0 ? 1 : base.iPeriod1;
                int iShortestPeriod = base.iPeriod2 == 0 ? 1 : base.iPeriod2;
                int iStartIndexPeriod = iLongestPeriod >= iShortestPeriod ? iLongestPeriod : iShortestPeriod;

                #region Over Riding Base Methods not to save data
                

                if (!derivedData.Columns.Contains("TempMACD1"))
                {
                    DataColumn tmpcolumn = derivedData.Columns.Add("TempMACD1", typeof(float));
                }

                switch(base.sPeriodType1)
                {
                    case "SMA":
                        MovingAverages.SMA(derivedData, iLongestPeriod, base.sPriceType, "TempMACD1", 0);
                        break;
                    case "EMA":
                        MovingAverages.EMA(derivedData, iLongestPeriod, base.sPriceType, "TempMACD1", 0);
                        break;
                    case "WMA":
                        MovingAverages.WMA(derivedData, iLongestPeriod, base.sPriceType, "TempMACD1", 0);
                        break;
                    case "VIDYA":
                        MovingAverages.VIDYA(derivedData, iLongestPeriod, base.sPriceType, "TempMACD1", 0);
                        break;
                    case "Wilder":
                        MovingAverages.Wilder(derivedData, iLongestPeriod, base.sPriceType, "TempMACD1", 0);
                        break;
                    default:
                         break;
                }

                if (!derivedData.Columns.Contains("TempMACD2"))
                {
                    DataColumn tmpcolumn = derivedData.Columns.Add("TempMACD2", typeof(float));
                }

                switch (base.sPeriodType2)
                {
                    case "SMA":
                        MovingAverages.SMA(derivedData, iShortestPeriod, base.sPriceType, "TempMACD2", 0);
                        break;
                    case "EMA":
                        MovingAverages.EMA(derivedData, iShortestPeriod, base.sPriceType, "TempMACD2", 0);
                        break;
                    case "WMA":
                        MovingAverages.WMA(derivedData, iShortestPeriod, base.sPriceType, "TempMACD2", 0);
                        break;
                    case "VIDYA":
                        MovingAverages.VIDYA(derivedData, iShortestPeriod, base.sPriceType, "TempMACD2", 0);
                        break;
                    case "Wilder":
                        MovingAverages.Wilder(derivedData, iShortestPeriod, base.sPriceType, "TempMACD2", 0);
                        break;
                    default:
                        break;
                }

                if (!derivedData.Columns.Contains(feildResult1))
                {
                    DataColumn tmpcolumn = derivedData.Columns.Add(feildResult1, typeof(float));
                }

                if (!derivedData.Columns.Contains(feildResult2))
                {
                    DataColumn tmpcolumn = derivedData.Columns.Add(feildResult2, typeof(float));
                }
                
                #endregion

                if (derivedData.Rows.Count < iStartIndexPeriod)
                {
                    for (int i = 0; i < derivedData.Rows.Count; i++)
                    {
                        derivedData.Rows[i][feildResult1] = -9999;
                        derivedData.Rows[i][feildResult2] = -9999;
                    }
                    return;
                }

                for (int i = 0; i < (iStartIndexPeriod - 1); i++)
                {
                    derivedData.Rows[i][feildResult1] = -9999;
                    derivedData.Rows[i][feildResult2] = -9999;
                }

                for (int i = (iStartIndexPeriod - 1); i < derivedData.Rows.Count; i++)
                {
                    derivedData.Rows[i][feildResult1] =
                        (float)((float)Convert.ToSingle(derivedData.Rows[i]["TempMACD1"])
                        - (float)Convert.ToSingle(derivedData.Rows[i]["TempMACD2"]));
                }

                int iDerivedInputIndex = (int)base.iAveragePeriod == 0 ? 1 : (int)base.iAveragePeriod;
                switch (base.strAvgMethod)
                {
                    case "EMA":
                        MovingAverages.EMA(derivedData, iDerivedInputIndex, feildResult1, feildResult2, base.I);
                        break;
                    case "SMA":
                        MovingAverages.SMA(derivedData, iDerivedInputIndex, feildResult1, feildResult2, base.I);
                        break;
                    case "WMA":
                        MovingAverages.WMA(derivedData, iDerivedInputIndex, feildResult1, feildResult2, base.I);
                        break;
                    case "VIDYA":
                        MovingAverages.VIDYA(derivedData, iDerivedInputIndex, feildResult1, feildResult2, base.I);
                        break;
                    case "Wilder":
                        MovingAverages.Wilder(derivedData, iDerivedInputIndex, feildResult1, feildResult2, base.I);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception X)
            {
            }
            finally
            {
                if (derivedData.Columns.Contains("TempMACD1"))
                {
                    derivedData.Columns.Remove("TempMACD1");
                }

                if (derivedData.Columns.Contains("TempMACD2"))
                {
                    derivedData.Columns.Remove("TempMACD2");
                }
            }
        }


        public void GenerateMACDHistogramData(DataTable derivedData, string feildResult1)
        {
            
            try
            {
                DataColumn tmpcolumn;

                tmpcolumn = derivedData.Columns.Add("TempHist_MACD1", typeof(float));

                tmpcolumn = derivedData.Columns.Add("TempHist_MACD2", typeof(float));

                GenerateMACDData(derivedData, "TempHist_MACD1", "TempHist_MACD2");


                if (!derivedData.Columns.Contains(feildResult1))
                {
                    DataColumn tmpcolumn1 = derivedData.Columns.Add(feildResult1, typeof(float));
                }

                int iLongestPeriod = base.iPeriod1 == 0 ? 1 : base.iPeriod1;
                int iShortestPeriod = base.iPeriod2 == 0 ? 1 : base.iPeriod2;
                int iStartIndexPeriod = iLongestPeriod >= iShortestPeriod ? iLongestPeriod : iShortestPeriod;


                if (derivedData.Rows.Count < iStartIndexPeriod)
                {
                    for (int i = 0; i < derivedData.Rows.Count; i++)
                    {
                        derivedData.Rows[i][feildResult1] = -9999;
                    }
                    return;
                }

                for (int i = 0; i < (iStartIndexPeriod - 1); i++)
                {
                    derivedData.Rows[i][feildResult1] = -9999;
                }

                for (int i = (iStartIndexPeriod - 1); i < derivedData.Rows.Count; i++)
                {
                    if ((float)Convert.ToSingle(derivedData.Rows[i]["TempHist_MACD2"]) == -9999f)
                    {
                        derivedData.Rows[i][feildResult1] = 0.0;
                    }
                    else
                    {
                        derivedData.Rows[i][feildResult1] =
                        (float)((float)Convert.ToSingle(derivedData.Rows[i]["TempHist_MACD1"])
                        - (float)Convert.ToSingle(derivedData.Rows[i]["TempHist_MACD2"]));
                    }

                    
                }
            }
            catch (Exception X)
            {
            }

            finally
            {
                if (derivedData.Columns.Contains("TempHist_MACD1"))
                {
                    derivedData.Columns.Remove("TempHist_MACD1");
                }

                if (derivedData.Columns.Contains("TempHist_MACD2"))
                {
                    derivedData.Columns.Remove("TempHist_MACD2");
                }
            }
            
        }

    }
}
