/*
 * Keeps a per-exchange cache of maximum per-order quantities, saved to a text file under
 * Constants.AllUsersPath, and uses it to split large orders into smaller ones.
 * AddUpdateQtyFreezOrderDetails collects incoming packet rows in static fields until the running
 * count reaches the expected total, then regroups the rows by exchange into SplitOrders and writes
 * them to disk. RequestSplitOrderDetails reloads the cache from that file through Get and builds a
 * request message ending with the largest stored limit. GetMaxAllowedQty turns a scrip's stored
 * limit into a lot-size multiple, and FetchSplitOrders breaks an order into chunks no larger than
 * a given limit. All state lives in static fields shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using System.Xml.Serialization;
using System.Text;
namespace Pelralix.TradeTiger.OrderServices
{
    public static class SplitOrderLimit
    {
        /// <summary>
        /// Running sum of the per-packet counts received so far; it is reset to zero only once a
        /// full set of packets has been merged.
        /// </summary>
        static int TotalMQty = 0;
        /// <summary>
        /// Limits keyed by exchange name. Get replaces this dictionary from the file, and a
        /// completed packet set clears and rebuilds it.
        /// </summary>
        static Dictionary<string, List<MaxOrderLimit>> SplitOrders = new Dictionary<string, List<MaxOrderLimit>>();
        /// <summary>
        /// Holds rows parsed from packets that have not yet formed a complete set; it is cleared
        /// after they are merged into SplitOrders.
        /// </summary>
        static List<MaxOrderLimit> SplitOrdersList = new List<MaxOrderLimit>();
        static string GetFilePath()
        {
            return System.IO.Path.Combine(Constants.AllUsersPath, "FreezQtyOrderDetails.txt");
        }
        /// <summary>
        /// Deletes the separate log file if it exists, reloads SplitOrders from the saved file, and
        /// returns the largest FreezQty found in any exchange. It returns 0 when the file yields no
        /// entries or when loading fails.
        /// </summary>
        static int Get()
        {
            try
            {
                int max = 0;
                try
                {
                    if (System.IO.File.Exists(System.IO.Path.Combine(Constants.AllUsersPath, "FreezQtyOrderDetailsLOG.txt")))
                        System.IO.File.Delete(System.IO.Path.Combine(Constants.AllUsersPath, "FreezQtyOrderDetailsLOG.txt"));
                }
                catch (Exception ex)
                { GeneralEvents.Reference.WriteError("---GetData For FreezeQty Log Del Error ---", ex.ToString()); }
                // A null result from deserialization becomes an empty dictionary, so later lookups
                // and Count never see null.
                SplitOrders = Serializer.Deserialize<Dictionary<string, List<MaxOrderLimit>>>(GetFilePath()) ?? new Dictionary<string, List<MaxOrderLimit>>();
                if (SplitOrders.Count > 0)
                {
                    // Takes the outer Max over each exchange's own Max. An exchange mapped to an
                    // empty list would make the inner Max throw, and the catch would then return
                    // 0.
                    max = SplitOrders.Values.Max(i => i.Max(a => Convert.ToInt32(a.FreezQty)));
                }
                return max;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError("---GetData For FreezeQty Error ---", ex.ToString());
                return 0;
            }
        }
        static void Save()
        {
            try
            {
                Serializer.Serialize(SplitOrders, GetFilePath());
            }
            catch (Exception ex)
            { GeneralEvents.Reference.WriteError("---Save For FreezeQty Error ---", ex.ToString()); }
        }
        /// <summary>
        /// Returns 0 when the exchange has no cached list, the scrip cannot be resolved, or its
        /// code has no entry. Otherwise the limit is rounded down to a whole number of lots. For
        /// example, a limit of 1000 with lot size 75 leaves remainder 25, so 975 is returned, while
        /// a limit of 1800 with lot size 75 is returned unchanged.
        /// </summary>
        public static int GetMaxAllowedQty(string exchName, string scripName)
        {
            try
            {
                int qty = 0;
                string scripTicker = null;
                string strNSECode = null;
                List<MaxOrderLimit> FreezeQtyList;
                if (SplitOrders.TryGetValue(exchName, out FreezeQtyList))
                {
                    // Also fills scripTicker and strNSECode from the scrip master. The ticker is
                    // the value matched against MaxOrderLimit.Code.
                    int lotSize = Convert.ToInt32(ExecGetLotSize(exchName, scripName, out scripTicker, out strNSECode));
                    if (!String.IsNullOrEmpty(scripTicker))
                    {
                        var FreezeObj = FreezeQtyList.FirstOrDefault(x => x.Code == scripTicker);
                        if (FreezeObj != null)
                        {
                            int MaxQty = (strNSECode.ToLower() == "26001" || strNSECode.ToLower() == "26000" || strNSECode.ToLower() == "50022" || strNSECode.ToLower() == "50002") ? Convert.ToInt32(FreezeObj.FreezQty) : Convert.ToInt32(FreezeObj.FreezQty);
                            // A lot size of 0 would throw here, and the catch below would then
                            // return 0.
                            int reminder = MaxQty % lotSize;
                            if (reminder > 0)
                                qty = Convert.ToInt32(MaxQty) - reminder;
                            else
                                qty = Convert.ToInt32(MaxQty);
                        }
                    }
                }
                return qty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError("GetMaxAllowedQty", ex.ToString());
                return 0;
            }
        }


        /// <summary>
        /// Looks up the scrip for the exchange and returns its lot size, with its name and token or
        /// code passed back as out values. When the name is empty, the exchange is not listed, the
        /// scrip is not found, or any step throws, it returns 1 and both out values stay empty.
        /// </summary>
        static long ExecGetLotSize(string exchange, string scripName, out string scripTicker, out string Code)
        {
            long result = 1;
            object o = null;
            scripTicker = string.Empty;
            Code = string.Empty;
            try
            {

                switch (exchange)
                {
                    case "CMC":
                    case "NC":
                        if (!string.IsNullOrEmpty(scripName))
                            o = DataAccess.GetScrip(exchange, scripName);
                        // A null object casts to a null reference without error. An object of a
                        // different type throws InvalidCastException, which the outer catch logs
                        // before returning 1.
                        DerScripMaster derScm = (DerScripMaster)o;
                        if (derScm != null)
                        {
                            scripTicker = derScm.Name;
                            Code = derScm.Token;
                            return derScm.LOT;
                        }
                        return result;

                    case "BC":
                    case "NFI":
                    case "NFO":
                    case "BFO":
                        if (!string.IsNullOrEmpty(scripName))
                            o = DataAccess.GetScrip(exchange, scripName);
                        CommScripMaster comm = (CommScripMaster)o;
                        if (comm != null)
                        {
                            scripTicker = comm.Name;
                            Code = comm.Code;
                            return comm.LOT;
                        }
                        return result;

                    case "NF":
                    case "BF":
                        if (!string.IsNullOrEmpty(scripName))
                            o = DataAccess.GetScrip(exchange, scripName);
                        CurrencyScripMaster cur = (CurrencyScripMaster)o;
                        if (cur != null)
                        {
                            scripTicker = cur.Name;
                            Code = cur.Token;
                            return cur.LOT;
                        }
                        return result;

                    case "CDX":
                        if (!string.IsNullOrEmpty(scripName))
                            o = DataAccess.GetScrip(exchange, scripName);
                        CurrencyScripMaster curdev = (CurrencyScripMaster)o;

                        if (curdev != null)
                        {
                            scripTicker = curdev.Name;
                            Code = curdev.Token;
                            // For CDX, the lot size comes from CDEXLotSize rather than LOT.
                            return curdev.CDEXLotSize;
                        }
                        return result;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError("---Applicaion-ExecGetLotSize-Error", ex.ToString());
            }
            return result;

        }



        /// <summary>
        /// Builds a '$'-separated request string. Calling it reloads the cache from disk as a side
        /// effect of Get, and it returns null if building the string throws.
        /// </summary>
        public static string RequestSplitOrderDetails()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // The value placed after the '~' separator is the largest stored limit returned by
                // Get, or 0 when nothing is cached.
                long TimeStamp = Get();
                int BodyLength = 3084;
                string strBodyLength = BodyLength.ToString();
                string LoginID = Constants.SessionID.ToString();
                string MessageType = "20018";
                // This joins the two strings as text and does not add them: "3084" followed by
                // "20018" gives "308420018".
                string strLen = strBodyLength + MessageType;
                string AdCode = "|";
                sb.Append(MessageType + "$");
                sb.Append(LoginID + "$");
                sb.Append(strBodyLength + "$");
                sb.Append(strLen + "$");
                sb.Append(AdCode + "$");
                sb.Append(MessageType + "~");
                sb.Append(TimeStamp.ToString());
                sb.Append("$");
                // The message ends with two consecutive '$' characters.
                sb.Append("$");
                return sb.ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError("---GetData For SplitOrders Error ---", ex.ToString());
            }
            return null;
        }


        /// <summary>
        /// Merges a list of limits into the exchange's cached list, or stores the list as-is when
        /// the exchange is new. It then saves the whole dictionary, so a merge of several exchanges
        /// writes the file once per exchange.
        /// </summary>
        static void AddUpadateFreezeQty(string exch, List<MaxOrderLimit> orderDetails)
        {
            try
            {
                List<MaxOrderLimit> lstMaxOrderLimit = null;
                if (SplitOrders.TryGetValue(exch, out lstMaxOrderLimit))
                {
                    foreach (var order in orderDetails)
                    {
                        MaxOrderLimit freezeOrder = lstMaxOrderLimit.FirstOrDefault(x => x.Code == order.Code);
                        if (freezeOrder == null)//This freeze qty is not exist already ;add new 
                            lstMaxOrderLimit.Add(order);
                        else //Update existing FreezeQty
                            lstMaxOrderLimit.Insert(lstMaxOrderLimit.IndexOf(freezeOrder), order);
                    }
                    SplitOrders[exch] = lstMaxOrderLimit;
                }
                else
                    SplitOrders.Add(exch, orderDetails); //new FreezeQty

                Save();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError("AddUpadateFreezeQty", ex.ToString());
            }
        }

        /// <summary>
        /// Handles one incoming packet split into fields. Field 8 is the expected total count,
        /// field 9 is this packet's count, field 12 is the part number stamped on every row, and
        /// field 13 holds the rows. Packets must arrive in sequence, because their rows and counts
        /// build up in static fields between calls.
        /// </summary>
        public static void AddUpdateQtyFreezOrderDetails(string[] data)
        {
            try
            {
                // A packet whose row field is "fin" is ignored completely and does not count
                // toward the total.
                if (data[13] == "fin")
                    return;
                int IsLastPacket = Convert.ToInt32(Convert.ToInt32(data[8]));//non zero means this is last packet
                int currentPacket = Convert.ToInt32(Convert.ToInt32(data[9]));
                int part = Convert.ToInt32(data[12]);
                if (IsLastPacket > 0 && currentPacket > 0)
                {
                    // After skipping the first 13 fields, data[0] is the row payload. Rows are
                    // separated by '$' and fields by ','.
                    data = data.Skip(13).ToArray();
                    TotalMQty += currentPacket;

                    foreach (var item in data[0].Split('$'))
                    {
                        var dataRow = item.Split(',');
                        // Rows with fewer than four fields are dropped; any fields after the
                        // fourth are ignored.
                        if (dataRow.Length > 3)
                        {
                            SplitOrdersList.Add(new MaxOrderLimit()
                            {
                                Exchange = dataRow[0],
                                Code = dataRow[1],
                                LotSize = Convert.ToInt32(dataRow[2].ToInt()),
                                FreezQty = Convert.ToInt32(dataRow[3].ToInt()),
                                Part = part,
                            });
                        }
                    }
                }

                // Once the summed counts reach the expected total, the cache is replaced rather
                // than merged. For example, with field 8 equal to 300 and packets of 100, 100 and
                // 100, the third packet triggers the rebuild.
                if (IsLastPacket > 0 && TotalMQty >= IsLastPacket)
                {
                    TotalMQty = 0;
                    var result = SplitOrdersList.GroupBy(p => p.Exchange).Select(g => new { Exchange = g.Key, FreezeQty = g.ToList() });
                    // Clearing first means AddUpadateFreezeQty takes its new-exchange branch for
                    // each group, so only exchanges present in this packet set remain.
                    SplitOrders.Clear();
                    foreach (var item in result)
                    {
                        AddUpadateFreezeQty(item.Exchange, item.FreezeQty);
                    }
                    SplitOrdersList.Clear();
                }
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError("AddUpdateQtyFreezOrderDetails", ex.ToString());
            }
        }

        /// <summary>
        /// Returns the cloned orders (when isOrder is true) or the request strings (when it is
        /// false), plus a summary string. Orders that fit the limit, market and market-protection
        /// orders, and a limit of 0 or less pass through unsplit with the plain quantity as the
        /// summary.
        /// </summary>
        public static Tuple<List<IOrder>, List<string>, string> FetchSplitOrders(IOrder Order, int maxAllowedQty, OrderInvoke orderInvoke, bool isOrder)
        {
            string mqty = null;
            List<IOrder> ordercol = new List<IOrder>();
            List<string> values = new List<string> { };
            mqty = Order.Quantity.ToString();
            try
            {
                if (maxAllowedQty > 0)
                {
                    if (Order.Quantity > maxAllowedQty && (Order.OrderType != Pelralix.TradeTiger.Global.OrderType.MarketProtection && Order.OrderType != Pelralix.TradeTiger.Global.OrderType.MarketOrder))
                    {
                        int originalqty = Order.Quantity;
                        int r = 0;
                        // For example, quantity 2500 with limit 1000 gives q = 2 and r = 500,
                        // producing the summary "2500-2|1000,500->" and three pieces tagged s0, s1
                        // and s2.
                        int q = Math.DivRem(Order.Quantity, maxAllowedQty, out r);

                        if (r > 0)
                        {
                            mqty = Order.Quantity.ToString() + "-" + q.ToString() + "|" + maxAllowedQty + "," + r + "->";
                        }
                        else
                        {
                            mqty = Order.Quantity.ToString() + "-" + q.ToString() + "|" + maxAllowedQty + "->";
                        }
                        for (int i = 0; i < q; i++)
                        {
                            // The caller's order is changed in place before each clone or request
                            // string, so every piece captures the quantity set at that moment.
                            Order.Quantity = maxAllowedQty;
                            if (isOrder)
                            {
                                IOrder ord = Order.Clone() as IOrder;
                                ordercol.Add(ord);
                            }
                            else
                                values.Add(OrderServiceUtility.GetOrderReqStringNew(Order, orderInvoke, "s" + i.ToString(), false));
                        }
                        if (r > 0)
                        {
                            Order.Quantity = r;
                            if (isOrder)
                            {
                                IOrder ord = Order.Clone() as IOrder;
                                ordercol.Add(ord);
                            }
                            else
                                values.Add(OrderServiceUtility.GetOrderReqStringNew(Order, orderInvoke, "s" + q.ToString(), false));
                        }
                        // Restores the caller's original quantity after all pieces have been
                        // produced.
                        Order.Quantity = originalqty;
                    }
                    else
                    {
                        if (isOrder)
                            ordercol.Add(Order);
                        else
                            values.Add(OrderServiceUtility.GetOrderReqString(Order, orderInvoke, false));
                    }
                }
                else
                {
                    if (isOrder)
                        ordercol.Add(Order);
                    else
                        values.Add(OrderServiceUtility.GetOrderReqString(Order, orderInvoke, false));
                }
            }
            catch (Exception ex)
            { GeneralEvents.Reference.WriteError("---GetData on in Application ---", ex.ToString()); }
            return new Tuple<List<IOrder>, List<string>, string>(ordercol, values, mqty);
        }
    }


}
