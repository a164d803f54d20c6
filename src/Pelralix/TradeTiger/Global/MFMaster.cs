/*
 * Builds a mutual-fund scheme record from a scheme code and a positional string array, copying
 * entries by index and deriving Category from Status, CloseDate and NFOFlag. Any exception during
 * this, such as a short array or an unparseable close date, is caught and logged. When that
 * happens, properties assigned before the failure keep their values and the rest stay at their
 * defaults.
 */
using System;
using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public partial class MFMaster : ScripMaster
    {
        #region Constructors

        /// <summary>
        /// Expects scripInfo to hold at least nine entries in this order: name, fund, type, scheme
        /// type, nature, issue date, close date, flag, status.
        /// </summary>
        public MFMaster(string schemCode, string[] scripInfo)
            :base()
        {
            try
            {
                SchemeCode = schemCode;
             
                // A name containing '|' keeps only the segment after the first '|', e.g.
                // "A|Growth|X" gives "Growth" and "A|" gives an empty name.
                if (scripInfo[0].Contains('|'))
                {
                    SchemeName = scripInfo[0].Split('|')[1];
                }
                else
                {
                    SchemeName = scripInfo[0];
                }

                MFName = scripInfo[1];
                MFCode = scripInfo[1];
                Type = scripInfo[2];
                SchemeType = scripInfo[3];
                Nature = scripInfo[4];
                IssuseDate = scripInfo[5];
                CloseDate = scripInfo[6];
                NFOFlag = scripInfo[7];
                Status = scripInfo[8];

                // Convert.ToDateTime parses with the current culture; a string it cannot parse
                // throws FormatException, which the catch below logs.
                DateTime closeDate = Convert.ToDateTime(CloseDate);

                // An open scheme counts only while its close date is later than
                // Constants.ExchangeTime. Flag "Y" gives FMP and any other flag gives NFO.
                if (Status == "O" && closeDate > Constants.ExchangeTime)
                {
                    if (NFOFlag == "Y")
                    {
                        Category = Constants.MFCategory.FMP;
                    }
                    else
                    {
                        Category = Constants.MFCategory.NFO;
                    }
                }
                else if (Status == "N" && NFOFlag.ToUpper().Contains("TAX")) // status "N" is equal to Tex sqaving and For sector
                {
                    Category = Constants.MFCategory.TaxSavingSchem;
                }
                else if (Status == "N" && NFOFlag.ToUpper().Contains("SECTOR"))
                {
                    Category = Constants.MFCategory.Sector;
                }
                else
                {
                    Category = Constants.MFCategory.None;
                }
            }
            catch (Exception ex)
            {
                // Logged with no source object.
                Logger.Logger.LogError(GeneralEvents.Reference, null, ex.ToString());
            }
        }



        #endregion

        #region Properties

        public string SchemeCode { get; set; }
        public string MFCode { get; set; }
        public string SchemeName { get; set; }
        public string MFName { get; set; }
        public string Status { get; set; }
        public string Type { get; set; }
        public string SchemeType { get; set; }
        public string Nature { get; set; }
        public string IssuseDate { get; set; }
        public string CloseDate { get; set; }
        public string NFOFlag { get; set; }
        public Constants.MFCategory Category { get; set; }

        #endregion
    }
}
