/*
 * Holds one bulk order request as named string fields. All the fields that ToString reports live
 * in a single dictionary keyed by field name. The constructor seeds every key, and each
 * dictionary-backed property reads or writes its own entry. The alias properties Symbol, ScripCode
 * and Exchange reach the same entries under other names. ToString writes the whole dictionary as
 * one comma-separated Key="Value" string. Series, ExchangeOrderID, RowIndex and OrderType1 are
 * ordinary auto-properties outside the dictionary, so they never reach that string.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace Pelralix.TradeTiger.Global
{
   public class BulkorderItemComm
    {
       /// <summary>The order's series, copied onto the basket an API push splits off (TTAPIBulkOrder); not in ToString.</summary>
       public string Series { get; set; }

       /// <summary>The exchange's id of the order the request changes, empty for a new order (BulkOrderComposer.DispalyCashBulkOrder); not in ToString.</summary>
       public string ExchangeOrderID { get; set; }

       public BulkorderItemComm()
       {
          
           // Every key must be added here before any property is read, because the getters index
           // the dictionary directly and throw KeyNotFoundException for a missing key. A setter on
           // a missing key would add that key silently instead. A new field therefore needs both a
           // key here and a property, and once added it also appears in ToString.
           dicBulkOrderParams = new Dictionary<string, string>();

           // Add throws ArgumentException on a duplicate key, so each name can appear only once in
           // this list.
           dicBulkOrderParams.Add("OrderID"           ,string.Empty);
           dicBulkOrderParams.Add("CustomerID"        ,string.Empty);
           dicBulkOrderParams.Add("S2KID"             ,string.Empty);
           dicBulkOrderParams.Add("Token"             ,string.Empty);
           dicBulkOrderParams.Add("ScripSymbol"       ,string.Empty);
           dicBulkOrderParams.Add("ExchangeCode"      ,string.Empty);
           dicBulkOrderParams.Add("BuySell"           ,string.Empty);
           dicBulkOrderParams.Add("OrderQty"          ,string.Empty);
           dicBulkOrderParams.Add("OrderPrice"        ,string.Empty);
           // These four entries start as "0.0" rather than empty. A request that never sets them
           // still emits TriggerPrice="0.0", while an untouched field such as OrderID emits
           // OrderID="".
           dicBulkOrderParams.Add("TriggerPrice"      ,"0.0");
           dicBulkOrderParams.Add("DisclosedQty"      ,"0.0");
           dicBulkOrderParams.Add("ExecutedQty"       ,"0.0");
           dicBulkOrderParams.Add("ExecutedPrice"     ,"0.0");
           dicBulkOrderParams.Add("RMSCode"           ,string.Empty);
           dicBulkOrderParams.Add("CTCLCode"          ,string.Empty);
           dicBulkOrderParams.Add("AfterHour"         ,string.Empty);
           dicBulkOrderParams.Add("OrderType"         ,string.Empty);
           dicBulkOrderParams.Add("ExpiryDate"        ,string.Empty);
           dicBulkOrderParams.Add("InstrumentType"    ,string.Empty);
           dicBulkOrderParams.Add("OptionType"        ,string.Empty);
           dicBulkOrderParams.Add("StrikePrice"       ,string.Empty);
           dicBulkOrderParams.Add("ChannelCode"       ,string.Empty);
           dicBulkOrderParams.Add("ChannelUser"       ,string.Empty);
           dicBulkOrderParams.Add("AdminType"         ,string.Empty);
           dicBulkOrderParams.Add("ProductId"         ,string.Empty);
           dicBulkOrderParams.Add("GTD"               ,string.Empty);
           dicBulkOrderParams.Add("GTDD"              ,string.Empty);
           dicBulkOrderParams.Add("DPClientId"        ,string.Empty);

       }

        #region Properites
        /// <summary>
        /// This is the only store behind the dictionary-backed properties and is not exposed
        /// directly. It is assigned in the constructor, so it is never null once an instance
        /// exists.
        /// </summary>
        private Dictionary<string, string> dicBulkOrderParams;

       /// <summary>
       /// The getter reads the "OrderID" entry and the setter replaces it. Assigning null stores
       /// null, and ToString then writes OrderID="" because string concatenation treats null as
       /// empty.
       /// </summary>
       public string OrderID
       {
           get
           {
               return dicBulkOrderParams["OrderID"];
           }
           set 
           {
               dicBulkOrderParams["OrderID"] = value;
           }
       }

       public string CustomerID
       {
           get
           {
               return dicBulkOrderParams["CustomerID"];
           }
           set
           {
               dicBulkOrderParams["CustomerID"] = value;
           }
       }

       public string S2KID
       {
           get
           {
               return dicBulkOrderParams["S2KID"];
           }
           set
           {
               dicBulkOrderParams["S2KID"] = value;
           }
       }


       /// <summary>
       /// These three are aliases with no key of their own: setting Symbol changes ScripSymbol,
       /// ScripCode maps to Token, and Exchange maps to ExchangeCode. ToString therefore lists only
       /// the ScripSymbol, Token and ExchangeCode names.
       /// </summary>
       public string Symbol { get { return ScripSymbol; } set { ScripSymbol = value; } }
       public string ScripCode { get { return Token; } set { Token = value; } }
       public string Exchange { get { return ExchangeCode; } set { ExchangeCode = value; } }
       public string Token
       {
           get
           {
               return dicBulkOrderParams["Token"];
           }
           set
           {
               dicBulkOrderParams["Token"] = value;
           }
       }


       public string ScripSymbol
       {
           get
           {
               return dicBulkOrderParams["ScripSymbol"];
           }
           set
           {
               dicBulkOrderParams["ScripSymbol"] = value;
           }
       }

       public string ExchangeCode
       {
           get
           {
               return dicBulkOrderParams["ExchangeCode"];
           }
           set
           {
               dicBulkOrderParams["ExchangeCode"] = value;
           }
       }

       public string BuySell
       {
           get
           {
               return dicBulkOrderParams["BuySell"];
           }
           set
           {
               dicBulkOrderParams["BuySell"] = value;
           }
       }
       public string OrderQty
       {
           get
           {
               return dicBulkOrderParams["OrderQty"];
           }
           set
           {
               dicBulkOrderParams["OrderQty"] = value;
           }
       }

       public string OrderPrice
       {
           get
           {
               return dicBulkOrderParams["OrderPrice"];
           }
           set
           {
               dicBulkOrderParams["OrderPrice"] = value;
           }
       }

       public string TriggerPrice
       {
           get
           {
               return dicBulkOrderParams["TriggerPrice"];
           }
           set
           {
               dicBulkOrderParams["TriggerPrice"] = value;
           }
       }

       public string DisclosedQty
       {
           get
           {
               return dicBulkOrderParams["DisclosedQty"];
           }
           set
           {
               dicBulkOrderParams["DisclosedQty"] = value;
           }
       }

       public string ExecutedQty
       {
           get
           {
               return dicBulkOrderParams["ExecutedQty"];
           }
           set
           {
               dicBulkOrderParams["ExecutedQty"] = value;
           }
       }

       public string RMSCode
       {
           get
           {
               return dicBulkOrderParams["RMSCode"];
           }
           set
           {
               dicBulkOrderParams["RMSCode"] = value;
           }
       }

       public string ExecutedPrice
       {
           get
           {
               return dicBulkOrderParams["ExecutedPrice"];
           }
           set
           {
               dicBulkOrderParams["ExecutedPrice"] = value;
           }
       }

       public string CTCLCode
       {
           get
           {
               return dicBulkOrderParams["CTCLCode"];
           }
           set
           {
               dicBulkOrderParams["CTCLCode"] = value;
           }
       }

       public string AfterHour
       {
           get
           {
               return dicBulkOrderParams["AfterHour"];
           }
           set
           {
               dicBulkOrderParams["AfterHour"] = value;
           }
       }

       public string OrderType
       {
           get
           {
               return dicBulkOrderParams["OrderType"];
           }
           set
           {
               dicBulkOrderParams["OrderType"] = value;
           }
       }

       public string ExpiryDate
       {
           get
           {
               return dicBulkOrderParams["ExpiryDate"];
           }
           set
           {
               dicBulkOrderParams["ExpiryDate"] = value;
           }
       }

       public string InstrumentType
       {
           get
           {
               return dicBulkOrderParams["InstrumentType"];
           }
           set
           {
               dicBulkOrderParams["InstrumentType"] = value;
           }
       }

       public string OptionType
       {
           get
           {
               return dicBulkOrderParams["OptionType"];
           }
           set
           {
               dicBulkOrderParams["OptionType"] = value;
           }
       }

       public string StrikePrice
       {
           get
           {
               return dicBulkOrderParams["StrikePrice"];
           }
           set
           {
               dicBulkOrderParams["StrikePrice"] = value;
           }
       }

       public string ChannelCode
       {
           get
           {
               return dicBulkOrderParams["ChannelCode"];
           }
           set
           {
               dicBulkOrderParams["ChannelCode"] = value;
           }
       }

       public string ChannelUser
       {
           get
           {
               return dicBulkOrderParams["ChannelUser"];
           }
           set
           {
               dicBulkOrderParams["ChannelUser"] = value;
           }
       }

       public string AdminType
       {
           get
           {
               return dicBulkOrderParams["AdminType"];
           }
           set
           {
               dicBulkOrderParams["AdminType"] = value;
           }
       }

       public string ProductId
       {
           get
           {
               return dicBulkOrderParams["ProductId"];
           }
           set
           {
               dicBulkOrderParams["ProductId"] = value;
           }
       }

       public string GTD
       {
           get
           {
               return dicBulkOrderParams["GTD"];
           }
           set
           {
               dicBulkOrderParams["GTD"] = value;
           }
       }

       public string GTDD
       {
           get
           {
               return dicBulkOrderParams["GTDD"];
           }
           set
           {
               dicBulkOrderParams["GTDD"] = value;
           }
       }

       public string DPClientId
       {
           get
           {
               return dicBulkOrderParams["DPClientId"];
           }
           set
           {
               dicBulkOrderParams["DPClientId"] = value;
           }
       }

       /// <summary>
       /// RowIndex and OrderType1 are auto-properties outside the dictionary. The constructor
       /// leaves them null, and they never appear in ToString.
       /// </summary>
       public string RowIndex
       {
           get;
           set;
       }

       public string OrderType1
       {
           get;
           set;
       }

       
        #endregion

        #region To String Implemantation
        /// <summary>
        /// Builds one line in the dictionary's enumeration order, with each entry formatted as
        /// key="value" and followed by a comma, then drops the last comma. For example, with
        /// OrderID set to "12" and everything else at its default, the output contains
        /// OrderID="12",CustomerID="" and TriggerPrice="0.0", and it ends with DPClientId="" and no
        /// trailing comma.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strbld = new StringBuilder();

            string strTagName = string.Empty;

            try
            {

                foreach (KeyValuePair<string, string> item in dicBulkOrderParams)
                {
                    // Values are placed between the quotes verbatim, with no escaping. A value
                    // that contains a quote or a comma appears unchanged inside the output.
                    strbld.Append(item.Key + "=\"" + item.Value + "\"" + ",");
                }

                // Strips the single trailing comma left by the loop. The builder is never empty at
                // this point, because the constructor adds 28 entries and nothing in the class
                // removes any.
                strbld.Remove(strbld.Length-1, 1);
                return strbld.ToString();
            }
            catch (Exception ex)
            {
                // If anything in the try block throws, the exception text and this instance are
                // handed to GlobalCommon.fnWriteErrors. The caller then receives an empty string
                // instead of an exception.
                GlobalCommon.fnWriteErrors(GeneralEvents.Reference, this, ex.ToString());
                return "";
            }
           
        }
        #endregion

    }
}
