/*
 * Holds one strategy order record and converts it to and from "||"-delimited text. The constructor
 * reads a 21-slot string array whose positions match what GetOrderData writes, so that output,
 * split on "||", lines up with the constructor's indices. ToString writes a wider 28-value layout
 * that adds login, good-till, channel and remarks fields, which shifts every position from slot 4
 * on. Fields the constructor never sets, such as LoginId, Remarks and Token, keep their defaults
 * when the object is built from an array.
 */
namespace Pelralix.TradeTiger.StrategyRepository.Models
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderServices;

    [Serializable]
    public partial class StrategyOrderInfo
    {
        public long StrategyCallId;

        public int ProductId;

        public int StrategyId;

        public int CustomerId;

        public string LoginId;

        public string Exchange;

        public string ScripCode;

        public string ScripName;

        public byte OrderType;

        public int OrderQty;

        public int ExecQty;
        public decimal ExecPrice;

        public string SkOrderId;

        public string OrderStatus;

        public int SKOrderDate;

        public DateTime SKOrderDateTime;

        public string GoodTill;

        public int GoodTillDate;

        public string ChannelUser;

        public string ChannelCode;

        public int SqOffQty;

        public int SqOffExecQty;

        /// <summary>
        /// Nullable, so an empty slot 16 leaves it null. GetOrderData then writes nothing for it,
        /// producing an empty slot that the constructor skips again.
        /// </summary>
        public decimal? SqOffPrice;

        public string SqOffOrderId;

        public string SqOffOrderStatus;

        public int SqOffDate;

        public DateTime SqOffOrderDateTime;

        public string SqOffChannelUser;

        public string Remarks;

        public byte FinalStatus;


        /// <summary>
        /// Reads data[0] through data[20] by position. Slots 0–13 are required; slots 14–20 may be
        /// empty strings, which leave the field at its default (0, null or DateTime.MinValue).
        /// Parsing stops at the first failure: "abc" in data[8] leaves fields 0–7 set and
        /// everything after at its default. The exception is logged rather than thrown, so
        /// construction still completes; a short or null array fails the same way.
        /// </summary>
        public StrategyOrderInfo(string[] data)
        {
            try
            {
                this.StrategyCallId = long.Parse(data[0]);
                this.ProductId = int.Parse(data[1]);
                this.StrategyId = int.Parse(data[2]);
                this.CustomerId = int.Parse(data[3]);
                this.Exchange = data[4];
                this.ScripCode = data[5];
                this.ScripName = data[6];
                // byte.Parse accepts only 0–255; a larger number throws OverflowException, and
                // parsing ends here.
                this.OrderType = byte.Parse(data[7]);
                this.OrderQty = int.Parse(data[8]);
                this.ExecQty = int.Parse(data[9]);
                this.ExecPrice = decimal.Parse(data[10]);
                this.SkOrderId = data[11];
                this.OrderStatus = data[12];
                // Slot 13 must match the fixed pattern exactly, with two-digit day, month, hour,
                // minute and second and a four-digit year. Under the invariant culture the slashes
                // and colons must appear literally.
                this.SKOrderDateTime = DateTime.ParseExact(data[13], "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                // Only an empty string is skipped; a null slot still reaches int.Parse and throws,
                // which ends parsing.
                if (data[14] != string.Empty)
                {
                    this.SqOffQty = int.Parse(data[14]);
                }

                if (data[15] != string.Empty)
                {
                    this.SqOffExecQty = int.Parse(data[15]);
                }

                if (data[16] != string.Empty)
                {
                    this.SqOffPrice = decimal.Parse(data[16]);
                }

                if (data[17] != string.Empty)
                {
                    this.SqOffOrderId = data[17];
                }

                if (data[18] != string.Empty)
                {
                    this.SqOffOrderStatus = data[18];
                }

                if (data[19] != string.Empty)
                {
                    // Slot 19 goes through DateTime.Parse with the current culture, not the fixed
                    // pattern used for slot 13. This matches GetOrderData, which writes
                    // SqOffOrderDateTime with the default DateTime formatting.
                    this.SqOffOrderDateTime = DateTime.Parse(data[19]);
                }

                if (data[20] != string.Empty)
                {
                    this.FinalStatus = byte.Parse(data[20]);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(null, "Exception in adding orde history :: " + ex.Message + " StackTrace:: " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Writes 28 values, each followed by "||", so the text ends in a separator. LoginId sits
        /// at slot 4, and GoodTill, GoodTillDate, ChannelUser, ChannelCode, SqOffChannelUser and
        /// Remarks are included too, so this layout is not the one the constructor reads. A null
        /// string or a null SqOffPrice appends nothing and leaves an empty slot.
        /// </summary>
        public override string ToString()
        {
            StringBuilder data = new StringBuilder();
            // Append returns the same builder, so every named local in this chain refers to data;
            // the names only label each step.
            StringBuilder sData = data.Append(this.StrategyCallId).Append("||");
            StringBuilder prodData = sData.Append(this.ProductId).Append("||");
            StringBuilder strategyData = prodData.Append(this.StrategyId).Append("||");
            StringBuilder customerData = strategyData.Append(this.CustomerId).Append("||");
            StringBuilder loginData = customerData.Append(this.LoginId).Append("||");
            StringBuilder exchangedata = loginData.Append(this.Exchange).Append("||");
            StringBuilder scripCodedata = exchangedata.Append(this.ScripCode).Append("||");
            StringBuilder scripdata = scripCodedata.Append(this.ScripName).Append("||");
            StringBuilder ordertype = scripdata.Append(this.OrderType).Append("||");
            StringBuilder orderQty = ordertype.Append(this.OrderQty).Append("||");
            StringBuilder execqty = orderQty.Append(this.ExecQty).Append("||");
            StringBuilder execprc = execqty.Append(this.ExecPrice).Append("||");
            StringBuilder skOrderId = execprc.Append(this.SkOrderId).Append("||");
            StringBuilder orderStatus = skOrderId.Append(this.OrderStatus).Append("||");
            StringBuilder skOrderDateTime = orderStatus.Append(this.SKOrderDateTime.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture)).Append("||");
            StringBuilder goodTill = skOrderDateTime.Append(this.GoodTill).Append("||");
            StringBuilder goodTillDate = goodTill.Append(this.GoodTillDate).Append("||");
            StringBuilder cuser = goodTillDate.Append(this.ChannelUser).Append("||");
            StringBuilder chCode = cuser.Append(this.ChannelCode).Append("||");
            StringBuilder sqoffQty = chCode.Append(this.SqOffQty).Append("||");
            StringBuilder sqoffExecqty = sqoffQty.Append(this.SqOffExecQty).Append("||");
            StringBuilder sqOffPrice = sqoffExecqty.Append(this.SqOffPrice).Append("||");
            StringBuilder sqOffOrderId = sqOffPrice.Append(this.SqOffOrderId).Append("||");
            StringBuilder sqoffOrderStatus = sqOffOrderId.Append(this.SqOffOrderStatus).Append("||");
            StringBuilder sqOffDateTime = sqoffOrderStatus.Append(this.SqOffOrderDateTime).Append("||");
            StringBuilder sqOffchUser = sqOffDateTime.Append(this.SqOffChannelUser).Append("||");
            StringBuilder remarks = sqOffchUser.Append(this.Remarks).Append("||");
            StringBuilder finalStatus = remarks.Append(this.FinalStatus).Append("||");

            // Appending string.Empty adds nothing, so the result is the accumulated text with its
            // trailing "||".
            return data.Append(string.Empty).ToString();
        }

        /// <summary>
        /// Writes 21 values in exactly the constructor's slot order. Splitting the result on "||"
        /// gives 22 pieces, the last one empty, and pieces 0–20 feed the constructor. ExecPrice and
        /// the quantities are formatted with the current culture and parsed back the same way, so a
        /// round trip holds under one culture. A value that itself contains "||" would shift every
        /// later slot.
        /// </summary>
        public string GetOrderData()
        {
            StringBuilder data = new StringBuilder();
            StringBuilder sData = data.Append(this.StrategyCallId).Append("||");
            StringBuilder prodData = sData.Append(this.ProductId).Append("||");
            StringBuilder strategyData = prodData.Append(this.StrategyId).Append("||");
            StringBuilder customerData = strategyData.Append(this.CustomerId).Append("||");
            StringBuilder exchangedata = customerData.Append(this.Exchange).Append("||");
            StringBuilder scripCodedata = exchangedata.Append(this.ScripCode).Append("||");
            StringBuilder scripdata = scripCodedata.Append(this.ScripName).Append("||");
            StringBuilder ordertype = scripdata.Append(this.OrderType).Append("||");
            StringBuilder orderQty = ordertype.Append(this.OrderQty).Append("||");
            StringBuilder execqty = orderQty.Append(this.ExecQty).Append("||");
            StringBuilder execprc = execqty.Append(this.ExecPrice).Append("||");
            StringBuilder skOrderId = execprc.Append(this.SkOrderId).Append("||");
            StringBuilder orderStatus = skOrderId.Append(this.OrderStatus).Append("||");
            StringBuilder skOrderDateTime = orderStatus.Append(this.SKOrderDateTime.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture)).Append("||");
            StringBuilder sqoffQty = skOrderDateTime.Append(this.SqOffQty).Append("||");
            StringBuilder sqoffExecqty = sqoffQty.Append(this.SqOffExecQty).Append("||");
            StringBuilder sqOffPrice = sqoffExecqty.Append(this.SqOffPrice).Append("||");
            StringBuilder sqOffOrderId = sqOffPrice.Append(this.SqOffOrderId).Append("||");
            StringBuilder sqoffOrderStatus = sqOffOrderId.Append(this.SqOffOrderStatus).Append("||");
            // Even when unset, SqOffOrderDateTime writes the text of DateTime.MinValue. That slot
            // is not empty, so the constructor parses it back.
            StringBuilder sqOffDateTime = sqoffOrderStatus.Append(this.SqOffOrderDateTime).Append("||");
            StringBuilder finalStatus = sqOffDateTime.Append(this.FinalStatus).Append("||");

            return data.Append(string.Empty).ToString();
        }

        /// <summary>
        /// Not read by the constructor and not written by either text method.
        /// </summary>
        public int Token;
        public int Order;
        public int TradeId;
    }
}
