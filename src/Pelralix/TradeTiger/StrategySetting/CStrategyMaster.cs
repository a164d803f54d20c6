/*
 * A serializable settings and state record for a strategy over two scrips, identified per
 * customer. Each scrip has its own quantity, price, tolerance, lot and exchange fields. Separate
 * flags and value pairs cover new orders, square-off and stoploss, and bookkeeping fields track
 * activity, tries and M2M. The only behaviour is ToString, which flattens most fields into one
 * string joined by the shared static separator.
 */
using System;
using System.Text;


namespace Pelralix.TradeTiger.StrategySetting
{

    /// <summary>
    /// Serialization covers the instance fields only. The static sep is not part of a serialized
    /// object.
    /// </summary>
    [Serializable]
    public class CStrategyMaster
    {

        #region fields

        public int customerid;
        public string customer;

        // master data

        public long StgyMasterId;
        public string StgyName;

        public int Token1;
        public int Token2;

        public string ScripName1;
        public string ScripName2;

        public int Scrip1Depth;
        public int Scrip2Depth;

        public int Scrip1Maxqty;
        public int Scrip2Maxqty;

        public int Scrip1ExistingQty;
        public int Scrip1BlockedQty;
        public int Scrip1BlockedSqOffQty;

        public int Scrip2ExistingQty;
        public int Scrip2BlockedQty;
        public int Scrip2BlockedSqOffQty;

        public double Scrip1AvgPrice;
        public double Scrip2AvgPrice;

        public double Scrip1OrderTol;
        public double Scrip2OrderTol;
        public int Scrip1LotSize;
        public int Scrip2LotSize;

        public string Scrip1Exchange;
        public string Scrip2Exchange;

        public int Scrip1MinQty;
        public int Scrip2MinQty;

        public int Price1Ratio;
        public int Price2Ratio;
        public bool IsDiffByRatio;

        /// <summary>
        /// The other string fields start as null. StringBuilder.Append writes nothing for a null
        /// string, so null and empty look the same in ToString output.
        /// </summary>
        public string Scrip1Remarks = String.Empty;
        public string Scrip2Remarks = String.Empty;

        public string OrderType;

        public int ExecutionType;
        public bool isNewOrderAllowed;
        public bool isSqOffAllowed;
        public bool isStoplossAllowed;

        public bool IsRMSRejection; // whether strategy was stopped because of RMS Rejection
        public bool IsStoplossHit;

        public int NewOrderby;
        public double NewOrdervalue;

        public int Sqoffby;
        public double SqOffValue;

        public int Stoplossby;
        public double StoplossValue;

        public double AvgExistingDiff;
        public double CurrDiff;
       
        public double PL;

        // book keeping

        public bool isActive;
        public bool isDeleted;

        public int Nooftries;

        public double M2M;

        #endregion

        #region methods

        /// <summary>
        /// Leaves every field at its default (0, false or null) except the two remarks strings, so
        /// callers must fill in the settings themselves.
        /// </summary>
        public CStrategyMaster()
        {
        }
        /// <summary>
        /// This is public, static and writable, so changing it alters the ToString output of every
        /// instance at once.
        /// </summary>
        public static string sep = "~|";

        /// <summary>
        /// The output starts and ends with sep, and the label and StgyMasterId share the first
        /// slot. For example, StgyMasterId 7 and customerid 3 give "~|StrategyMaster: 7~|3~|…". The
        /// order differs from the declaration order, and Scrip1MinQty, Scrip2MinQty, Price1Ratio,
        /// Price2Ratio, IsDiffByRatio, IsRMSRejection and IsStoplossHit are not written. Numbers
        /// use the current culture's ToString, so decimal separators depend on the machine, and
        /// booleans appear as "True" or "False". Any code that splits this string on sep depends on
        /// this exact field order.
        /// </summary>
        public override string ToString()
        {
            var buffer = new StringBuilder();
            buffer.Append(sep).Append("StrategyMaster: ")
                   .Append(StgyMasterId.ToString())
                   .Append(sep).Append(customerid.ToString())
                   .Append(sep).Append(customer)
                   .Append(sep).Append(StgyName)
                   .Append(sep).Append(Token1.ToString())
                   .Append(sep).Append(Token2.ToString())
                   .Append(sep).Append(ScripName1)
                   .Append(sep).Append(ScripName2)
                   .Append(sep).Append(Scrip1Depth.ToString())
                   .Append(sep).Append(Scrip2Depth.ToString())
                   .Append(sep).Append(Scrip1Maxqty.ToString())
                   .Append(sep).Append(Scrip2Maxqty.ToString())
                   .Append(sep).Append(Scrip1ExistingQty.ToString())
                   .Append(sep).Append(Scrip1BlockedQty.ToString())
                   .Append(sep).Append(Scrip1BlockedSqOffQty.ToString())
                   .Append(sep).Append(Scrip2ExistingQty.ToString())
                   .Append(sep).Append(Scrip2BlockedQty.ToString())
                   .Append(sep).Append(Scrip2BlockedSqOffQty.ToString())
                   .Append(sep).Append(Scrip1AvgPrice.ToString())
                   .Append(sep).Append(Scrip2AvgPrice.ToString())
                   .Append(sep).Append(Scrip1OrderTol.ToString())
                   .Append(sep).Append(Scrip2OrderTol.ToString())
                   .Append(sep).Append(Scrip1LotSize.ToString())
                   .Append(sep).Append(Scrip2LotSize.ToString())
                   .Append(sep).Append(Scrip1Exchange)
                   .Append(sep).Append(Scrip2Exchange)
                   .Append(sep).Append(OrderType)
                   .Append(sep).Append(ExecutionType.ToString())
                   .Append(sep).Append(isNewOrderAllowed.ToString())
                   .Append(sep).Append(isSqOffAllowed.ToString())
                   .Append(sep).Append(isStoplossAllowed.ToString())
                   .Append(sep).Append(NewOrderby.ToString())
                   .Append(sep).Append(NewOrdervalue.ToString())
                   .Append(sep).Append(Sqoffby.ToString())
                   .Append(sep).Append(SqOffValue.ToString())
                   .Append(sep).Append(Stoplossby.ToString())
                   .Append(sep).Append(StoplossValue.ToString())
                   .Append(sep).Append(AvgExistingDiff.ToString())
                   .Append(sep).Append(CurrDiff.ToString())
                   .Append(sep).Append(PL.ToString())
                   .Append(sep).Append(isActive.ToString())
                   .Append(sep).Append(isDeleted.ToString())
                   .Append(sep).Append(Nooftries.ToString())
                   .Append(sep).Append(M2M.ToString())
                   .Append(sep).Append(Scrip1Remarks)
                   .Append(sep).Append(Scrip2Remarks)
                   .Append(sep);
            // Two separators are added per field, one before and one trailing at the end, so
            // splitting on sep yields empty first and last pieces.
            return buffer.ToString();
        }

        #endregion

    }


}
