/*
 * Translates a single-leg order into an OrderInfo request by copying session identity from Global,
 * setting placeholder fields to "NA", and deriving trade side, price type, symbol and instrument
 * details from the leg. The three builders run the same steps in the same order. They differ only
 * in the order type they stamp and in how they read instrument name and expiry. PlaceNormalOrder
 * and PlaceStoplossMarket parse "key=value" text only when the exchange is "EXCHANGE", while
 * PlaceStoplossOrB always parses it. PlaceStoplossMarket stamps SL and the other two stamp N. Each
 * one catches and logs any exception and still returns the object it was filling, so a failure
 * yields a partly populated OrderInfo instead of a throw.
 */
using System;
using System.Diagnostics;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StrategySetting
{
  public partial class ProcessOrder
    {
       /// <summary>
       /// Builds an N-type order from the leg, choosing market or limit pricing from the leg's
       /// price and parsing instrument text only for the "EXCHANGE" exchange.
       /// </summary>
       private OrderInfo PlaceNormalOrder(Order1Leg _order)
        {
            OrderInfo oinfo = new OrderInfo();

            // Anything thrown below stops filling at that point, and fields assigned before it
            // keep their values in the returned object.
            try
            {
                // Identity fields are read from process-wide Global state, so they reflect
                // whatever session is current at the moment of the call.
                oinfo.UserId = Global.UserId;
                oinfo.CustID = Global.CustID;
                oinfo.BranchCode = Global.BranchCode;
                oinfo.BranchName = Global.BranchName;
                oinfo.UserProcID = "";
                oinfo.SubProduct = Constants.SubProduct.AO;
                oinfo.MaxQty = "NA";
                oinfo.Disclosed = "NA";
                oinfo.ValidDate = "NA";
                oinfo.OrderID = "NA";
                oinfo.LastActivityId = "NA";
                oinfo.OriginalOrderID = "NA";
                oinfo.ClientID = "NA";
                oinfo.Show = Constants.ClientType.Y;
                oinfo.Exchange = _order.Exchange;
                // Only a TradeType of 1 maps to B; every other value, such as 0 or 2, maps to S.
                oinfo.Trade = (_order.TradeType == 1 ? Constants.OrderTradeType.B : Constants.OrderTradeType.S);

                // Exact comparison with zero: a price of 0 gives MKT, while any nonzero price such
                // as 101.5 gives LMT.
                if (_order.Price == 0f)
                {
                    oinfo.PriceType = Constants.OrderPriceType.MKT;
                }
                else
                {
                    oinfo.PriceType = Constants.OrderPriceType.LMT;
                }

                // The switch reads Product from the object being built; a value matching none of
                // the cases leaves Symbol, Series and InsType as the object already holds them.
                switch (oinfo.Product)
                {
                    case "NSEFO":
                    case "FF1":
                        oinfo.Symbol = _order.Symbol;
                        oinfo.Series = "-";
                        oinfo.InsType = "FUTIDX";
                        break;

                    case "NSECD":
                    case "CF1":
                        // The lookup is keyed by the upper-cased exchange and the expiry date
                        // text. The cast throws if the returned object is of another type, and a
                        // null result fails at .Symbol; both end in the catch. Series is not set
                        // in this branch.
                        DerScripMaster scrip = (DerScripMaster)Global.GetScripMasterInfo(_order.Exchange.ToUpper(), _order.ExpiryDate.ToString());

                        oinfo.Symbol = scrip.Symbol;
                        oinfo.InsType = "FUTIDX";
                        break;

                    case "NSECM":
                    case "MF1":
                        // Same lookup as the branch above, but the result must be a
                        // CommScripMaster; Series and InsType are both set to "-".
                        CommScripMaster commScripMaster = (CommScripMaster)Global.GetScripMasterInfo(_order.Exchange.ToUpper(), _order.ExpiryDate.ToString());
                        oinfo.Symbol = commScripMaster.Symbol;
                        oinfo.Series = "-";
                        oinfo.InsType = "-";
                        break;

                    case "NSEFUT":
                    case "NSEOPT":
                        DerScripMaster byTokenInfo = (DerScripMaster)Global.GetScripMasterInfo(_order.Exchange.ToUpper(), _order.ExpiryDate.ToString());

                        oinfo.Symbol = byTokenInfo.Symbol;

                        oinfo.InsType = "FUTIDX";

                        break;
                }

                // StrikePrice takes the text of ExpiryDate, the same value used as the scrip
                // lookup key above.
                oinfo.StrikePrice = _order.ExpiryDate.ToString();
                
                oinfo.Qty = _order.Quantity;
                oinfo.Price = _order.Price.ToString();
                oinfo.TriggerPrice = "NA";
                oinfo.Validity = 0;

                // Upper-casing makes the match case-insensitive, so "exchange" also takes this
                // branch. A null Exchange would already have thrown at an earlier ToUpper call in
                // the switch branches.
                if (_order.Exchange.ToUpper() == "EXCHANGE")
                {
                    // Each field is filled only when the object does not already hold a value. The
                    // text after the first '=' is kept: "NAME=NIFTY" gives "NIFTY", and "a=b=c"
                    // gives "b". Text with no '=' leaves no index 1, which throws into the catch.
                    if (string.IsNullOrEmpty(oinfo.InstrumentName)) oinfo.InstrumentName = _order.InstrumentName.Split(new char[] { '=' })[1];
                    if (string.IsNullOrEmpty(oinfo.OptType)) oinfo.OptType = "NA";
                    if (string.IsNullOrEmpty(oinfo.LotSize)) oinfo.LotSize = _order.LotSize.ToString();
                    if (string.IsNullOrEmpty(oinfo.Expiry)) oinfo.Expiry = _order.Expiry.Split(new char[] { '=' })[1];
                }
                else
                {
                    // For any other exchange, instrument name and expiry are copied unchanged, so
                    // "NAME=NIFTY" stays "NAME=NIFTY".
                    if (string.IsNullOrEmpty(oinfo.InstrumentName)) oinfo.InstrumentName = _order.InstrumentName;
                    if (string.IsNullOrEmpty(oinfo.OptType)) oinfo.OptType = "NA";
                    if (string.IsNullOrEmpty(oinfo.LotSize)) oinfo.LotSize = _order.LotSize.ToString();
                    if (string.IsNullOrEmpty(oinfo.Expiry)) oinfo.Expiry = _order.Expiry;
                }

                long limitPrice;
               
                // N is the order type stamped here and in PlaceStoplossOrB; PlaceStoplossMarket
                // stamps SL at this step instead.
                oinfo.OrderType = Constants.OrderType.N;
                limitPrice = _order.LimitPrice;
               
                oinfo.LimitPrice = limitPrice.ToString();
                // The caller's reference number is carried through so the request can be matched
                // back to the leg.
                oinfo.OrderRefNumber = _order.OrderRefNumber;
                oinfo.OrderRefType = Constants.OrderRefType.INTERNET;
            }
            catch (Exception ex)
            {
                // The failure is logged with the method name and stack trace and is not rethrown,
                // so callers cannot tell a failed build from a complete one by the return alone.
                Global.LogError(Global.GetCurrentMethod(), Global.WriteProgramFlowInfo(new StackTrace()), ex);
            }

            // Always a non-null object once construction succeeds, even after a logged failure.
            return oinfo;
        }

       /// <summary>
       /// Builds an N-type order like PlaceNormalOrder. The one difference is that it always parses
       /// instrument name and expiry as "key=value", whatever the exchange.
       /// </summary>
       private OrderInfo PlaceStoplossOrB(Order1Leg _order)
        {
            // Filled through the same steps as PlaceNormalOrder, so the pricing, symbol and
            // failure rules described there apply here too.
            OrderInfo oinfo = new OrderInfo();

            try
            {
                oinfo.UserId = Global.UserId;
                oinfo.CustID = Global.CustID;
                oinfo.BranchCode = Global.BranchCode;
                oinfo.BranchName = Global.BranchName;
                oinfo.UserProcID = "";
                oinfo.SubProduct = Constants.SubProduct.AO;
                oinfo.MaxQty = "NA";
                oinfo.Disclosed = "NA";
                oinfo.ValidDate = "NA";
                oinfo.OrderID = "NA";
                oinfo.LastActivityId = "NA";
                oinfo.OriginalOrderID = "NA";
                oinfo.ClientID = "NA";
                oinfo.Show = Constants.ClientType.Y;
                oinfo.Exchange = _order.Exchange;
                oinfo.Trade = (_order.TradeType == 1 ? Constants.OrderTradeType.B : Constants.OrderTradeType.S);

                if (_order.Price == 0f)
                {
                    oinfo.PriceType = Constants.OrderPriceType.MKT;
                }
                else
                {
                    oinfo.PriceType = Constants.OrderPriceType.LMT;
                }

                switch (oinfo.Product)
                {
                    case "NSEFO":
                    case "FF1":
                        oinfo.Symbol = _order.Symbol;
                        oinfo.Series = "-";
                        oinfo.InsType = "FUTIDX";
                        break;

                    case "NSECD":
                    case "CF1":
                        DerScripMaster scrip = (DerScripMaster)Global.GetScripMasterInfo(_order.Exchange.ToUpper(), _order.ExpiryDate.ToString());

                        oinfo.Symbol = scrip.Symbol;
                        oinfo.InsType = "FUTIDX";
                        break;

                    case "NSECM":
                    case "MF1":
                        CommScripMaster commScripMaster = (CommScripMaster)Global.GetScripMasterInfo(_order.Exchange.ToUpper(), _order.ExpiryDate.ToString());
                        oinfo.Symbol = commScripMaster.Symbol;
                        oinfo.Series = "-";
                        oinfo.InsType = "-";
                        break;

                    case "NSEFUT":
                    case "NSEOPT":
                        DerScripMaster byTokenInfo = (DerScripMaster)Global.GetScripMasterInfo(_order.Exchange.ToUpper(), _order.ExpiryDate.ToString());

                        oinfo.Symbol = byTokenInfo.Symbol;

                        oinfo.InsType = "FUTIDX";

                        break;
                }

                oinfo.StrikePrice = _order.ExpiryDate.ToString();
              
                oinfo.Qty = _order.Quantity;
                oinfo.Price = _order.Price.ToString();
                oinfo.TriggerPrice = "NA";
                oinfo.Validity = 0;

                // There is no exchange check here, so every leg passed in needs '=' in both
                // InstrumentName and Expiry. Text without '=' throws at index 1, and the object is
                // returned without InstrumentName, OptType, LotSize, Expiry and the fields after
                // them.
                if (string.IsNullOrEmpty(oinfo.InstrumentName)) oinfo.InstrumentName = _order.InstrumentName.Split(new char[] { '=' })[1];
                if (string.IsNullOrEmpty(oinfo.OptType)) oinfo.OptType = "NA";
                if (string.IsNullOrEmpty(oinfo.LotSize)) oinfo.LotSize = _order.LotSize.ToString();
                if (string.IsNullOrEmpty(oinfo.Expiry)) oinfo.Expiry = _order.Expiry.Split(new char[] { '=' })[1];

                long limitPrice;
              
                // The stamped type is N, the same as PlaceNormalOrder, not SL.
                oinfo.OrderType = Constants.OrderType.N;
                limitPrice = _order.LimitPrice;
                
                oinfo.LimitPrice = limitPrice.ToString();

                // Reference number and reference type are set last, so any failure earlier in the
                // try leaves them unset.
                oinfo.OrderRefNumber = _order.OrderRefNumber;
                oinfo.OrderRefType = Constants.OrderRefType.INTERNET;
            }
            catch (Exception ex)
            {
                Global.LogError(Global.GetCurrentMethod(), Global.WriteProgramFlowInfo(new StackTrace()), ex);
            }

            return oinfo;
        }
       
       /// <summary>
       /// Builds an SL-type order. It uses the same exchange-dependent parsing as PlaceNormalOrder
       /// and differs from it only in the order type.
       /// </summary>
       private OrderInfo PlaceStoplossMarket(Order1Leg _order)
        {
            OrderInfo Oinfo = new OrderInfo();

            try
            {
                Oinfo.UserId = Global.UserId;
                Oinfo.CustID = Global.CustID;
                Oinfo.BranchCode = Global.BranchCode;
                Oinfo.BranchName = Global.BranchName;
                Oinfo.UserProcID = "";
                Oinfo.SubProduct = Constants.SubProduct.AO;
                Oinfo.MaxQty = "NA";
                Oinfo.Disclosed = "NA";
                Oinfo.ValidDate = "NA";
                Oinfo.OrderID = "NA";
                Oinfo.LastActivityId = "NA";
                Oinfo.OriginalOrderID = "NA";
                Oinfo.ClientID = "NA";
                Oinfo.Show = Constants.ClientType.Y;
                Oinfo.Exchange = _order.Exchange;
                Oinfo.Trade = (_order.TradeType == 1 ? Constants.OrderTradeType.B : Constants.OrderTradeType.S);

                // Price type is still chosen from the leg's price, so an SL order with price 0
                // goes out as MKT and one with a nonzero price goes out as LMT.
                if (_order.Price == 0f)
                {
                    Oinfo.PriceType = Constants.OrderPriceType.MKT;
                }
                else
                {
                    Oinfo.PriceType = Constants.OrderPriceType.LMT;
                }

                switch (Oinfo.Product)
                {
                    case "NSEFO":
                    case "FF1":
                        Oinfo.Symbol = _order.Symbol;
                        Oinfo.Series = "-";
                        Oinfo.InsType = "FUTIDX";
                        break;

                    case "NSECD":
                    case "CF1":
                        // The same casts and lookup keys as the other builders, with the same
                        // outcome when the result is null or of the wrong type.
                        DerScripMaster scrip = (DerScripMaster)Global.GetScripMasterInfo(_order.Exchange.ToUpper(), _order.ExpiryDate.ToString());

                        Oinfo.Symbol = scrip.Symbol;
                        Oinfo.InsType = "FUTIDX";
                        break;

                    case "NSECM":
                    case "MF1":
                        CommScripMaster commScripMaster = (CommScripMaster)Global.GetScripMasterInfo(_order.Exchange.ToUpper(), _order.ExpiryDate.ToString());
                        Oinfo.Symbol = commScripMaster.Symbol;
                        Oinfo.Series = "-";
                        Oinfo.InsType = "-";

                        break;

                    case "NSEFUT":
                    case "NSEOPT":
                        DerScripMaster byTokenInfo = (DerScripMaster)Global.GetScripMasterInfo(_order.Exchange.ToUpper(), _order.ExpiryDate.ToString());

                        Oinfo.Symbol = byTokenInfo.Symbol;

                        Oinfo.InsType = "FUTIDX";

                        break;
                }
                
                Oinfo.StrikePrice = _order.ExpiryDate.ToString();
               
                Oinfo.Qty = _order.Quantity;
                Oinfo.Price = _order.Price.ToString();
                // TriggerPrice is set to "NA" here as well; nothing from the leg feeds a trigger
                // value.
                Oinfo.TriggerPrice = "NA";
                Oinfo.Validity = 0;

                // Only the "EXCHANGE" exchange, compared after upper-casing, has its instrument
                // name and expiry split on '='.
                if (_order.Exchange.ToUpper() == "EXCHANGE")
                {
                    if (string.IsNullOrEmpty(Oinfo.InstrumentName)) Oinfo.InstrumentName = _order.InstrumentName.Split(new char[] { '=' })[1];
                    if (string.IsNullOrEmpty(Oinfo.OptType)) Oinfo.OptType = "NA";
                    if (string.IsNullOrEmpty(Oinfo.LotSize)) Oinfo.LotSize = _order.LotSize.ToString();
                    if (string.IsNullOrEmpty(Oinfo.Expiry)) Oinfo.Expiry = _order.Expiry.Split(new char[] { '=' })[1];
                }
                else
                {
                    if (string.IsNullOrEmpty(Oinfo.InstrumentName)) Oinfo.InstrumentName = _order.InstrumentName;
                    if (string.IsNullOrEmpty(Oinfo.OptType)) Oinfo.OptType = "NA";
                    if (string.IsNullOrEmpty(Oinfo.LotSize)) Oinfo.LotSize = _order.LotSize.ToString();
                    if (string.IsNullOrEmpty(Oinfo.Expiry)) Oinfo.Expiry = _order.Expiry;
                }

                long limitPrice;

                // SL is the only value that sets this builder apart from PlaceNormalOrder. The
                // limit price is copied from the leg unchanged, as in the other builders.
                Oinfo.OrderType = Constants.OrderType.SL;
                limitPrice = _order.LimitPrice;
                
                Oinfo.LimitPrice = limitPrice.ToString();
                
                Oinfo.OrderRefNumber = _order.OrderRefNumber;
                Oinfo.OrderRefType = Constants.OrderRefType.INTERNET;
            }
            catch (Exception ex)
            {
                // Logged and swallowed as in the other builders.
                Global.LogError(Global.GetCurrentMethod(), Global.WriteProgramFlowInfo(new StackTrace()), ex);
            }

            // Returned filled up to the point of any failure.
            return Oinfo;
        }
        
    }
}
