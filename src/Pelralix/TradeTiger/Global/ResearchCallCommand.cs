/*
 * Holds one research call message as a string-to-string map with twenty fixed keys, each exposed
 * by a property of the same name. The array constructor takes an already split message, skips
 * element 0 and copies trimmed elements 1 to 20 into the keys in a fixed order, setting IsParsed
 * only when all twenty are copied. ToString emits the Header text followed by every entry as
 * key=value|, so Header must be assigned before it is called. Unlike the default constructor, the
 * array constructor does not seed the map, so the map exists only when the array is long enough.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public class ResearchCallCommand
    {
        /// <summary>
        /// Null until a constructor fills it; the properties index it directly, so they throw
        /// NullReferenceException while it is null and KeyNotFoundException for an unseeded key.
        /// </summary>
        private Dictionary<string, string> data = null;
        private bool isParsed = false;

        /// <summary>
        /// Seeds all twenty keys with empty strings so that every property can be read or set
        /// without a parse step.
        /// </summary>
        public ResearchCallCommand()
        {
            //LOG FORMAT  : | Sender | Exchange | InstType | ScripCode | ScripName | OrdType | BuyRange | BuyPrice | 
            //SellRange | SellPrice | CMP | Target1 | Target2 | StopLoss | RecomBy | RecChannel | RecType | CallValidity | 
            //TimeFrame | Msg 
            data = new Dictionary<string, string>();
            data["Sender"] = string.Empty; //1
            data["Exchange"] = string.Empty; //2
            data["InstType"] = string.Empty; //3
            data["ScripCode"] = string.Empty; //4
            data["ScripName"] = string.Empty; //5
            data["OrdType"] = string.Empty; //6
            data["BuyRange"] = string.Empty; //7
            data["BuyPrice"] = string.Empty; //8
            data["SellRange"] = string.Empty; //9
            data["SellPrice"] = string.Empty; //10
            data["CMP"] = string.Empty; //11
            data["Target1"] = string.Empty; //12
            data["Target2"] = string.Empty; //13
            data["StopLoss"] = string.Empty; //14
            data["RecomBy"] = string.Empty; //15 
            data["RecChannel"] = string.Empty; //16 
            data["RecType"] = string.Empty; //17
            data["CallValidity"] = string.Empty; //18
            data["TimeFrame"] = string.Empty;//19
            data["Msg"] = string.Empty;//20
        }

        /// <summary>
        /// Maps a split message by position, from element 1 to Sender through element 20 to Msg, so
        /// the array needs at least 21 elements; with exactly 20 the check fails, no map is created
        /// and IsParsed stays false.
        /// </summary>
        public ResearchCallCommand(string[] param)
        {
            // Cleared first so that any early exit, including the catch, reports the message as
            // unparsed.
            this.IsParsed = false;
            try
            {
                // A length above 20 guarantees that index 20 exists, so the assignments below stay
                // in range; elements past index 20 are ignored.
                if (param.Length > 20) //20
                {
                    //LOG FORMAT  : [1] Sender | [2] Exchange | [3] InstType | [4] ScripCode | [5]ScripName | [6]OrdType |
                    //[7] BuyRange | [8] BuyPrice | [9] SellRange | [10] SellPrice | [11] CMP | [12]Target1 | [13] Target2 | [14] StopLoss |
                    //[15] RecomBy | [16] RecChannel | [17] RecType | [18] CallValidity | [19] TimeFrame | [20] Msg

                    if (this.data == null)
                    {
                        // This constructor does not chain to the default one, so the map is
                        // created here, and it holds only the twenty keys assigned below.
                        this.data = new Dictionary<string, string>();
                    }

                    // [0]--> this is identifer FUNDAMENTAL~R kind of log, if required we can check;
                    this.data["Sender"] = param[1].Trim();
                    this.data["Exchange"] = param[2].Trim();
                    this.data["InstType"] = param[3].Trim();
                    this.data["ScripCode"] = param[4].Trim();
                    this.data["ScripName"] = param[5].Trim();
                    this.data["OrdType"] = param[6].Trim();
                    this.data["BuyRange"] = param[7].Trim();
                    this.data["BuyPrice"] = param[8].Trim();
                    this.data["SellRange"] = param[9].Trim();
                    this.data["SellPrice"] = param[10].Trim();
                    this.data["CMP"] = param[11].Trim();
                    this.data["Target1"] = param[12].Trim();
                    this.data["Target2"] = param[13].Trim();
                    this.data["StopLoss"] = param[14].Trim();
                    this.data["RecomBy"] = param[15].Trim();
                    this.data["RecChannel"] = param[16].Trim();
                    this.data["RecType"] = param[17].Trim();
                    this.data["CallValidity"] = param[18].Trim();
                    this.data["TimeFrame"] = param[19].Trim();
                    this.data["Msg"] = param[20].Trim();

                    // Reached only after all twenty assignments succeed.
                    this.IsParsed = true;
                }
            }
            catch (Exception)
            {
                // A null array or a null element makes Length or Trim throw; the flag stays false,
                // nothing is logged, and assignments made before the failing one remain in the
                // map.
                this.IsParsed = false;
            }
        }

        #region Public Properties

        /// <summary>
        /// Callers check this before reading the field properties, because after a short array the
        /// map is null and every such property throws.
        /// </summary>
        public bool IsParsed
        {
            get { return this.isParsed; }
            set { this.isParsed = value; }
        }

        /// <summary>
        /// Neither constructor sets it; callers must assign it before ToString, which writes its
        /// text first.
        /// </summary>
        private MessengerHeader header = null;
        public MessengerHeader Header
        {
            get { return this.header; }
            set { this.header = value; }
        }

        /// <summary>
        /// Filled from element 1 by the array constructor, the first element after the skipped one.
        /// </summary>
        public string Sender
        {
            get
            {
                return this.data["Sender"];
            }
            set
            {
                this.data["Sender"] = value;
            }
        }

        public string Exchange
        {
            get
            {
                return this.data["Exchange"];
            }
            set
            {
                this.data["Exchange"] = value;
            }
        }

        public string InstType
        {
            get
            {
                return this.data["InstType"];
            }
            set
            {
                this.data["InstType"] = value;
            }
        }
        public string ScripCode
        {
            get
            {
                return this.data["ScripCode"];
            }
            set
            {
                this.data["ScripCode"] = value;
            }
        }
        public string ScripName
        {
            get
            {
                return this.data["ScripName"];
            }
            set
            {
                this.data["ScripName"] = value;
            }
        }
        public string OrdType
        {
            get
            {
                return this.data["OrdType"];
            }
            set
            {
                this.data["OrdType"] = value;
            }
        }
        public string BuyRange
        {
            get
            {
                return this.data["BuyRange"];
            }
            set
            {
                this.data["BuyRange"] = value;
            }
        }
        public string BuyPrice
        {
            get
            {
                return this.data["BuyPrice"];
            }
            set
            {
                this.data["BuyPrice"] = value;
            }
        }
        public string SellRange
        {
            get
            {
                return this.data["SellRange"];
            }
            set
            {
                this.data["SellRange"] = value;
            }
        }
        public string SellPrice
        {
            get
            {
                return this.data["SellPrice"];
            }
            set
            {
                this.data["SellPrice"] = value;
            }
        }
        public string CMP
        {
            get
            {
                return this.data["CMP"];
            }
            set
            {
                this.data["CMP"] = value;
            }
        }
        public string Target1
        {
            get
            {
                return this.data["Target1"];
            }
            set
            {
                this.data["Target1"] = value;
            }
        }
        public string Target2
        {
            get
            {
                return this.data["Target2"];
            }
            set
            {
                this.data["Target2"] = value;
            }
        }
        public string StopLoss
        {
            get
            {
                return this.data["StopLoss"];
            }
            set
            {
                this.data["StopLoss"] = value;
            }
        }
        public string RecomBy
        {
            get
            {
                return this.data["RecomBy"];
            }
            set
            {
                this.data["RecomBy"] = value;
            }
        }
        public string RecChannel
        {
            get
            {
                return this.data["RecChannel"];
            }
            set
            {
                this.data["RecChannel"] = value;
            }
        }
        public string RecType
        {
            get
            {
                return this.data["RecType"];
            }
            set
            {
                this.data["RecType"] = value;
            }
        }
        public string CallValidity
        {
            get
            {
                return this.data["CallValidity"];
            }
            set
            {
                this.data["CallValidity"] = value;
            }
        }
        public string TimeFrame
        {
            get
            {
                return this.data["TimeFrame"];
            }
            set
            {
                this.data["TimeFrame"] = value;
            }
        }
        /// <summary>
        /// Filled from element 20, the last index the array constructor reads.
        /// </summary>
        public string Msg
        {
            get
            {
                return this.data["Msg"];
            }
            set
            {
                this.data["Msg"] = value;
            }
        }
        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Builds the header text followed by key=value| for each map entry, with no separator
        /// between the header and the first key; an entry Sender "X" adds "Sender=X|".
        /// </summary>
        public override string ToString()
        {
            StringBuilder logvar = new StringBuilder();
            string str = String.Empty;
            try
            {
                // A null Header throws here and sends control to the catch, so the whole result
                // becomes empty, not just the header part.
                logvar.Append(this.Header.ToString());
                foreach (KeyValuePair<string, string> item in data)
                    logvar.Append(item.Key).Append("=").Append(item.Value).Append("|");
                logvar.Append("");
                str = logvar.ToString();
                logvar.Remove(0, logvar.Length);
            }
            catch (Exception ex)
            {
                // Unlike ResData, this passes the instance to the logger; the result is an empty
                // string, also when the map is null after a failed array parse.
                GeneralFunctions.TTWriteLog(GeneralEvents.Reference, this, ex.ToString());
                str = string.Empty;
            }
            return str;
        }

        #endregion Public Methods
    }
}
