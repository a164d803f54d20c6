using Pelralix.TradeTiger.Global;
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// The Ignite plan store of IgniteUtility: its reference, the plan rows and masters it keeps and
    /// their save to the user's _Ignite.dat, which the risk analyser's save (CmdIgnite.Save) writes.
    /// </summary>
    [Serializable]
    public partial class IgniteUtility
    {
        static IgniteUtility RefIgniteUtility;

        public bool controlEnvironMent;
        #region Ignite Masers Data
        public List<IgniteUserPlanMaster> lstIgniteMasterPlan = new List<IgniteUserPlanMaster>();
        public List<IgniteExchange> lstExchanges = new List<IgniteExchange>();
        public Dictionary<string, RiskData> DicOrderDetails = new Dictionary<string, RiskData>();

        #endregion

        #region Ignite Open & Remaining Values
        public Dictionary<string, List<RiskData>> DicIgniteValues = new Dictionary<string, List<RiskData>>();

        #endregion

        /// <summary>
        /// Property to get reference of IgniteUtility
        /// </summary>
        public static IgniteUtility Reference
        {
            get
            {
                if (RefIgniteUtility == null)
                {
                    RefIgniteUtility = new IgniteUtility();
                }
                return RefIgniteUtility;
            }
        }

        public void Serialize()
        {
            Revised(RefIgniteUtility.DicIgniteValues);
            FileStream file = null;
            try
            {
                string filepath = Constants.ApplicationDataPath + "/TradeTiger/Data/";

                if (!Directory.Exists(filepath))
                {
                    DirectoryInfo di = Directory.CreateDirectory(filepath);
                }

                file = File.Open(filepath + Constants.ServerName + "_" + Constants.ClientCode + "_Ignite.dat", System.IO.FileMode.Create);
                BinaryFormatter bf = new BinaryFormatter();
                object[] obj = new object[5];
                obj[0] = controlEnvironMent;
                foreach (var pair in DicIgniteValues)
                {
                    pair.Value.RemoveAll(x => x.TradingStyle == null);
                }
                obj[1] = DicIgniteValues;
                obj[2] = lstExchanges;
                obj[3] = lstIgniteMasterPlan;
                obj[4] = DicOrderDetails;
                bf.Serialize(file, obj);
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(GeneralEvents.Reference, null, ex.ToString());
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                }
            }
        }

        private static void Revised(Dictionary<string, List<RiskData>> DicIgniteValues)
        {
            try
            {
                foreach (var pair in DicIgniteValues.Keys)
                {
                    switch (pair)
                    {
                        case "CAS_INST_IN":
                            {
                                bool FOUND = DicIgniteValues.Remove(pair);
                                return;
                            }
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(GeneralEvents.Reference, null, "Revised : " + ex.ToString());
            }
        }
    }
}
