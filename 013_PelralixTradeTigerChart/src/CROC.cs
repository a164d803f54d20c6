using System;
using System.Windows;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable()]
    public class CROC : CBaseParam
    {
        #region DataMember
        private int iROCPeriod;
        #endregion

        #region Constructor
        public CROC(string sInput, string sAvgType, int iAvgPeriod, int iROCPeriod)
            : base(sInput, sAvgType, iAvgPeriod)
        {
            this.setLagTime(((iROCPeriod == 0) ? 1 : iROCPeriod));

            switch (sAvgType)
            {
                case CConstants.SMA:
                case CConstants.EMA:
                case CConstants.WILDER:
                    setLagTime(getLagTime() + (((iROCPeriod == 0) ? 1 : iROCPeriod) - 1));
                    break;

                case CConstants.TMA:
                    //TMA Average has Lagtime of (n/2)
                    int n = (int)Math.Ceiling((((iROCPeriod == 0) ? 1 : iROCPeriod) + 1) / 2.0);
                    setLagTime(getLagTime() + (n * 2) - 1 - 1);
                    break;

                case CConstants.WMA:
                    setLagTime(getLagTime() + (iAvgPeriod * 2));
                    break;
            }

            this.iROCPeriod = iROCPeriod;
        }

        #endregion
        #region  Property
        #region ROCPeriod

        public int ROCPeriod
        {
            get
            {
                return iROCPeriod;
            }
            set
            {
                iROCPeriod = value;
            }
        }
        #endregion
        #endregion

        #region "Generate Indi Output"
        public void GenerateROCData(System.Data.DataTable derivedData, string feildResult1, string feildResult2)
        {
            try
            {
                int localiROCPeriod = (iROCPeriod == 0) ? 1 : iROCPeriod;
                int localiAvgPeriod = (iAvgPeriod == 0) ? 1 : iAvgPeriod;

                //Result Feild exists or not
                if (!derivedData.Columns.Contains(feildResult1))
                    derivedData.Columns.Add(feildResult1, typeof(float));
                if (!derivedData.Columns.Contains(feildResult2))
                    derivedData.Columns.Add(feildResult2, typeof(float));

                //Lag Validation
                if (derivedData.Rows.Count < localiROCPeriod)
                {
                    for (int i = 0; i < derivedData.Rows.Count; i++)
                    {
                        derivedData.Rows[i][feildResult1] = -9999;
                        derivedData.Rows[i][feildResult2] = -9999;
                    }
                    return;
                }

                for (int i = 0; i < localiROCPeriod; i++)
                {
                    derivedData.Rows[i][feildResult1] = -9999;
                    derivedData.Rows[i][feildResult2] = -9999;
                }

                for (int i = localiROCPeriod; i < derivedData.Rows.Count; i++)
                {
                    float res1Data = (((Convert.ToSingle(derivedData.Rows[i][getSrcDataLabel()]) - Convert.ToSingle(derivedData.Rows[i - localiROCPeriod][getSrcDataLabel()])) / Convert.ToSingle(derivedData.Rows[i - localiROCPeriod][getSrcDataLabel()])) * 100);
                    derivedData.Rows[i][feildResult1] = res1Data;
                }

                //==Average Calc
                switch (sAvgType)
                {
                    case CConstants.SMA:
                        CAV.GenerateSMAOutput(derivedData, localiAvgPeriod, feildResult1, feildResult2, getLagTime());
                        break;

                    case CConstants.WILDER:
                        CAV.GenerateWILDEROutput(derivedData, localiAvgPeriod, feildResult1, feildResult2, getLagTime());
                        break;

                    case CConstants.EMA:
                        CAV.GenerateEMAOutput(derivedData, localiAvgPeriod, feildResult1, feildResult2, getLagTime());
                        break;

                    case CConstants.TMA:
                        CAV.GenerateTMAOutput(derivedData, localiAvgPeriod, feildResult1, feildResult2, getLagTime());
                        break;

                    case CConstants.WMA:
                        CAV.GenerateLWMAOutput(derivedData, localiAvgPeriod, feildResult1, feildResult2, getLagTime());
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
