/*
 * Holds one process-wide set of order-quantity settings: one per segment (equity cash, equity
 * futures, equity options, commodities, currency futures and currency options), plus a
 * quantity-increment object. It turns a price and an order side into a default order quantity.
 * DeSerializeOrderSetting loads the settings from a per-environment binary file and fills any
 * missing segment with defaults; SerializeOrderSetting writes them back using the same seven-slot
 * array layout. Each quantity method picks one mode from the segment's flags: a preset quantity, a
 * trade value divided by price, or a lookup in price bands. Derivative results are scaled or
 * rounded to the lot size and fall back to minimumLotSize, cash results fall back to 0, and the
 * currency overloads that take a scrip object fall back to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Windows;
using System.ComponentModel;
using Pelralix.PridaNia.Global;
namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The private constructor and the static instance mean every caller shares the same fields, so
    /// a setting replaced through one caller is seen by every later quantity calculation and by the
    /// next save.
    /// </summary>
    public class OrderSettingRef
    {
        /// <summary>
        /// These slots start null. A quantity method that finds its slot null returns its fallback
        /// instead of calculating. One of DeSerializeOrderSetting, CreateNewObjToExchanges,
        /// SetDefaultService or InitializeOrderSettings must run before real quantities can come
        /// back.
        /// </summary>
        private IOrderSetting equityOrderSetting;
        private IOrderSetting equityFutOrderSetting;
        private IOrderSetting equityOptOrderSetting;
        private IOrderSetting commOrderSetting;
        private IOrderSetting currFutOrderSetting;
        private IOrderSetting currOptOrderSetting;
        /// <summary>
        /// Persisted in slot 6 of the settings file, next to the six segment settings in slots 0 to
        /// 5.
        /// </summary>
        private IOrderQtyIncreValue orderQtyIncrValue;
        /// <summary>
        /// Public and mutable, so callers add edited objects directly. Within this class it is only
        /// emptied, by ClearUnwantedParams, and it is not part of the serialized array.
        /// </summary>
        public List<IEditableObject> lstEditable = new List<IEditableObject>();

        /// <summary>Empties the edit list once the order settings screen has committed it.</summary>
        public void ClearUnwantedParams() { lstEditable.Clear(); }

        #region Constructor

        /// <summary>
        /// Private, so the static instance below is the only one that exists.
        /// </summary>
        private OrderSettingRef()
        {
        }

        #endregion

        #region Singleton

        /// <summary>
        /// Created by the static field initializer when the type is first used, with every setting
        /// still null until something loads or creates them.
        /// </summary>
        private static OrderSettingRef orderReference = new OrderSettingRef();

        public static OrderSettingRef OrderSettingReference
        {
            get
            {
                // Returns the same instance on every call; the getter neither creates nor reloads
                // any settings.
                return orderReference;
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// The setter swaps the reference with no null check. Assigning null makes GetCashQuantity
        /// return 0 and makes SerializeOrderSetting write null into slot 0, which the next load
        /// replaces with a default.
        /// </summary>
        public IOrderSetting EquityOrderSetting
        {
            get
            {
                return equityOrderSetting;
            }

            set
            {
                equityOrderSetting = value;
            }
        }

        /// <summary>
        /// Read by both GetEquityFutQuantity overloads and persisted in slot 1; assigning null
        /// makes them return their lot-size fallback.
        /// </summary>
        public IOrderSetting EquityFutOrderSetting
        {
            get
            {
                return equityFutOrderSetting;
            }

            set
            {
                equityFutOrderSetting = value;
            }
        }

        /// <summary>
        /// Read by both GetEquityOptQuantity overloads and persisted in slot 2.
        /// </summary>
        public IOrderSetting EquityOptOrderSetting
        {
            get
            {
                return equityOptOrderSetting;
            }

            set
            {
                equityOptOrderSetting = value;
            }
        }

        /// <summary>
        /// Read by both GetCommQuantity overloads and persisted in slot 3.
        /// </summary>
        public IOrderSetting CommOrderSetting
        {
            get
            {
                return commOrderSetting;
            }

            set
            {
                commOrderSetting = value;
            }
        }

        /// <summary>
        /// Read by the GetCurrFutQuantity overloads and persisted in slot 4.
        /// </summary>
        public IOrderSetting CurrFutOrderSetting
        {
            get
            {
                return currFutOrderSetting;
            }

            set
            {
                currFutOrderSetting = value;
            }
        }

        /// <summary>
        /// Read by the GetCurrOptionQuantity overloads and persisted in slot 5.
        /// </summary>
        public IOrderSetting CurrOptOrderSetting
        {
            get
            {
                return currOptOrderSetting;
            }

            set
            {
                currOptOrderSetting = value;
            }
        }

        /// <summary>
        /// Persisted in slot 6; the quantity methods here do not consult it.
        /// </summary>
        public IOrderQtyIncreValue OrderQtyIncrVal
        {
            get
            {
                return orderQtyIncrValue;
            }

            set
            {
                orderQtyIncrValue = value;
            }
        }

        #endregion

        #region Serialize Order Setting

        /// <summary>
        /// Writes the current settings to a file whose name joins the data path, data folder, base
        /// file name, RMS environment and extension, so each environment keeps its own file.
        /// DeSerializeOrderSetting builds the identical path and reads back the same seven-slot
        /// array.
        /// </summary>
        public void SerializeOrderSetting()
        {
            String profilePath = Constants.GetPelralixDataPath();
            // FileMode.Create creates the file or truncates an existing one. The stream is opened
            // outside the try, so an error while opening it reaches the caller; once it is open,
            // the finally block closes it.
            FileStream logSerializationStream = new FileStream(profilePath + Constants.PELRALIX_DATA_FOLDER + Constants.orderSettingfileName + CommunicationConstants.RmsEnv + Constants.OrderSettingsExtension, FileMode.Create);
            BinaryFormatter loggerSerializer = new BinaryFormatter();
            try
            {
                // The slot positions are the file format. DeSerializeOrderSetting reads index 0 as
                // equity, 1 and 2 as equity futures and options, 3 as commodities, 4 and 5 as
                // currency futures and options, and 6 as the increment value, so the two methods
                // must change together.
                object[] objectLogList = new object[7];
                // Only segments whose exchange appears in Constants.lstExchange are written; slots
                // for other segments stay null, and the next load replaces them with fresh
                // defaults. Example: a list holding only NSE and NSEFO fills slots 0, 1, 2 and 6
                // and leaves 3, 4 and 5 null.
                foreach (Exchange item in Constants.lstExchange)
                {
                    switch (item)
                    {
                        // Either cash exchange maps to slot 0; if both are listed, the same
                        // reference is written twice, which changes nothing.
                        case Exchange.NSE:
                        case Exchange.BSE:
                            objectLogList[0] = equityOrderSetting;
                            break;
                        case Exchange.NSEFO:
                        case Exchange.BSEFO:
                            objectLogList[1] = equityFutOrderSetting;
                            objectLogList[2] = equityOptOrderSetting;
                            break;
                        case Exchange.MCX:
                        case Exchange.NCDEX:
                            objectLogList[3] = commOrderSetting;
                            break;
                        case Exchange.NSECURR:
                        case Exchange.MCXCURR:
                            objectLogList[4] = currFutOrderSetting;
                            objectLogList[5] = currOptOrderSetting;
                            break;
                        default:
                            break;
                    }
                }

                // Written whatever exchanges are listed, so the increment object is saved even
                // when no segment slot is filled.
                objectLogList[6] = orderQtyIncrValue;
                // BinaryFormatter needs every object reachable from the array to be serializable;
                // otherwise it throws SerializationException, which the catch below logs.
                loggerSerializer.Serialize(logSerializationStream, objectLogList);
                // After a successful write, logs whether equity selling and buying are enabled.
                if (equityOrderSetting != null)
                    GeneralEvents.Reference.Log(null, "EquityOrderSetting.IsSellOrder ::" + equityOrderSetting.IsSellOrder.ToString() + " |" + "EquityOrderSetting.IsBuyOrder ::" + equityOrderSetting.IsBuyOrder.ToString());

            }
            catch (SerializationException e)
            {
                // Only SerializationException is handled here. Any other exception propagates to
                // the caller after the finally block has closed the stream.
                ExceptionUtility.LogError(GeneralEvents.Reference, "Failed to serialize. Reason: ", e);
            }
            finally
            {
                logSerializationStream.Close();
            }
        }

        #endregion

        #region Getting Order Quantity Orders

        /// <summary>
        /// For Equity - Used to calculate quantity based on the slice settings and price.
        /// If OrderType = Buy then refers to the buy settings else the sell settings.
        /// </summary>
        public long GetCashQuantity(decimal ltp, OrderTradeType orderType)
        {
            // The result is a raw share count with no lot scaling. Every path that finds no
            // quantity ends at the return 0 at the end of the method.
            try
            {
                // Without equity settings no quantity can be derived, so the method returns 0
                // rather than a lot-based fallback.
                if (equityOrderSetting == null)
                    return 0;

                // Order types outside the listed buy and sell variants match no case and reach the
                // final return 0.
                switch (orderType)
                {
                    case OrderTradeType.B:
                    case OrderTradeType.BM:
                    case OrderTradeType.BMP: // BMP
                        {
                            // The buy modes are checked in a fixed priority: preset quantity, then
                            // trade value, then price bands. Only the first enabled mode is
                            // evaluated, even when it yields nothing, so a trade-value setting
                            // with a zero price returns 0 without trying the bands.
                            if (equityOrderSetting.IsBuyOrder)
                            {
                                if (equityOrderSetting.IsBuyPreQty)
                                {
                                    // The preset is returned as is, independent of price.
                                    return equityOrderSetting.BuyPreQty;
                                }
                                else if (equityOrderSetting.IsBuyQtyonTradeValue)
                                {
                                    // A zero or negative price skips the division and leads to 0.
                                    if (ltp > 0)
                                    {
                                        // Convert.ToInt64 rounds to the nearest integer, with ties
                                        // to even. Example: 100000 / 333 = 300.3 gives 300, and
                                        // 1000 / 80 = 12.5 gives 12.
                                        return System.Convert.ToInt64(equityOrderSetting.BuyQtyonTradeValue / ltp);
                                    }
                                }
                                else if (equityOrderSetting.IsBuyStockPrice)
                                {
                                    if (ltp > 0)
                                    {
                                        // Bands are scanned in list order and the first match
                                        // wins, so overlapping bands resolve to the earlier one. A
                                        // price outside every band yields 0.
                                        foreach (OrderStockPrice orderStockPrice in equityOrderSetting.LstBuyStockPrice)
                                        {
                                            // The lower bound is inclusive and the upper bound
                                            // exclusive. Example: with bands 0 to 100 and 100 to
                                            // 500, a price of 100 matches the second band. The
                                            // derivative methods use the opposite ends.
                                            if (ltp >= orderStockPrice.LowerPrice && ltp < orderStockPrice.UpperPrice)
                                            {
                                                return orderStockPrice.Qty;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Reached when buying is disabled or the enabled mode produced no
                        // quantity; break leads to the final return 0.
                        break;
                    case OrderTradeType.S:
                    case OrderTradeType.SM:
                    case OrderTradeType.SS:
                    case OrderTradeType.SMP: // SMP
                        {
                            // The sell branch goes straight to the sell modes, in the same
                            // priority as the buy side; IsSellOrder does not gate it.
                            if (equityOrderSetting.IsSellPreQty)
                            {
                                return equityOrderSetting.SellPreQty;
                            }
                            else if (equityOrderSetting.IsSellQtyonTradeValue)
                            {
                                if (ltp > 0)
                                {
                                    // Same rounding as the buy side. Example: 50000 / 120 = 416.67
                                    // gives 417.
                                    return System.Convert.ToInt64(equityOrderSetting.SellQtyonTradeValue / ltp);
                                }
                            }
                            else if (equityOrderSetting.IsSellStockPrice)
                            {
                                if (ltp > 0)
                                {
                                    foreach (OrderStockPrice orderStockPrice in equityOrderSetting.LstSellStockPrice)
                                    {
                                        // Same half-open band test as the buy side, applied to the
                                        // sell band list.
                                        if (ltp >= orderStockPrice.LowerPrice && ltp < orderStockPrice.UpperPrice)
                                        {
                                            return orderStockPrice.Qty;
                                        }
                                    }
                                }
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example a null band list making foreach throw, is logged, and
                // the method then returns 0.
                ExceptionUtility.LogError(GeneralEvents.Reference, "Error while calculating quantity. Function :GetCashQuantity(). Reason: ", ex);
            }

            return 0;
        }

        /// <summary>
        /// For Commodity
        /// </summary>
        public long GetCommQuantity(decimal ltp, long minimumLotSize, OrderTradeType orderType, decimal multiplier)
        {
            // Without commodity settings the result is one lot, minimumLotSize, rather than 0 as
            // in the cash method.
            if (commOrderSetting == null) return minimumLotSize;

            // Order types other than B, BM, S, SM and SS, including BMP and SMP, match no case and
            // return minimumLotSize.
            switch (orderType)
            {
                case OrderTradeType.B:
                case OrderTradeType.BM:
                {
                    try
                    {
                        if (commOrderSetting.IsBuyOrder)
                        {
                            // Here the preset counts lots. Example: BuyPreQty 3 with a lot size of
                            // 100 returns 300.
                            if (commOrderSetting.IsBuyPreQty)
                                return commOrderSetting.BuyPreQty*minimumLotSize;
                            else if (commOrderSetting.IsBuyQtyonTradeValue && minimumLotSize > 0)
                            {
                                if (ltp > 0)
                                {
                                    // The trade value is divided by the value per unit, multiplier
                                    // times price. Example: value 500000, multiplier 10 and price
                                    // 2000 give 25 units.
                                    var quantity = System.Convert.ToInt64(commOrderSetting.BuyQtyonTradeValue/(multiplier*ltp));
                                    // A result not above one lot falls through to the one-lot
                                    // return at the end of this case. A larger one is cut down to
                                    // whole lots. Example: 25 units with a lot of 10 return 20.
                                    if (quantity > minimumLotSize)
                                    {
                                        return quantity - quantity%minimumLotSize;
                                    }
                                }
                            }
                            else if (commOrderSetting.IsBuyStockPrice && minimumLotSize > 0)
                            {
                                if (ltp > 0)
                                {
                                    // These bands are lower-exclusive and upper-inclusive, the
                                    // reverse of the cash method, and the first containing band
                                    // wins. Example: a band from 100 to 200 matches a price of 200
                                    // but not a price of 100.
                                    IOrderStockPrice orderQty = commOrderSetting.LstBuyStockPrice.FirstOrDefault(
                                                                    e =>
                                                                    e.LowerPrice < ltp &&
                                                                    e.UpperPrice >= ltp);

                                    // A price outside every band gives one lot.
                                    if (orderQty == null)
                                        return minimumLotSize;

                                    // The band quantity counts lots, so it is multiplied by the
                                    // lot size. Example: Qty 4 with a lot of 10 returns 40.
                                    return orderQty.Qty*minimumLotSize;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception is logged, and the case still returns one lot.
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetCommQuantity(). Reason: ",
                                                  ex);
                    }

                    return minimumLotSize;
                }
                case OrderTradeType.S:
                case OrderTradeType.SM:
                case OrderTradeType.SS:
                {
                    try
                    {
                        // Selling requires IsSellOrder, just as the buy side requires IsBuyOrder;
                        // a disabled side returns one lot.
                        if (commOrderSetting.IsSellOrder)
                        {
                            if (commOrderSetting.IsSellPreQty)
                                return commOrderSetting.SellPreQty*minimumLotSize;
                            else if (commOrderSetting.IsSellQtyonTradeValue)
                            {
                                // If multiplier or price is zero, this division throws
                                // DivideByZeroException, and the catch logs it before the case
                                // returns one lot. With a lot size of zero and a positive
                                // quantity, the modulo below throws the same way.
                                var quantity = System.Convert.ToInt64(commOrderSetting.SellQtyonTradeValue/(multiplier*ltp));
                                if (quantity > minimumLotSize)
                                {
                                    return quantity - quantity%minimumLotSize;
                                }
                            }
                            else if (commOrderSetting.IsSellStockPrice)
                            {
                                // This band lookup runs for any price, so a zero or negative price
                                // can only match a band whose lower bound is below it.
                                IOrderStockPrice orderQty = commOrderSetting.LstSellStockPrice.FirstOrDefault(
                                                                e =>
                                                                e.LowerPrice < ltp &&
                                                                e.UpperPrice >= ltp);

                                if (orderQty == null)
                                    return minimumLotSize;

                                return orderQty.Qty*minimumLotSize;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetCommQuantity(). Reason: ",
                                                  ex);
                    }

                    // Every unresolved sell path, including a logged exception, ends with one lot.
                    return minimumLotSize;
                }
            }

            return minimumLotSize;
        }

        /// <summary>
        /// Returns a unit quantity for an equity futures order in multiples of minimumLotSize,
        /// using the same modes as GetCommQuantity but dividing the trade value by price alone.
        /// Whenever the settings, mode or price give no quantity, it returns minimumLotSize.
        /// </summary>
        public long GetEquityFutQuantity(decimal ltp, long minimumLotSize, OrderTradeType orderType)
        {
            // Without settings the result is one lot.
            if (equityFutOrderSetting == null)
                return minimumLotSize;

            switch (orderType)
            {
                case OrderTradeType.B:
                case OrderTradeType.BM:
                // BMP and SMP are handled together with the plain buy and sell types, unlike the
                // commodity method.
                case OrderTradeType.BMP: // BMP
                    {
                        try
                        {
                            if (equityFutOrderSetting.IsBuyOrder)
                            {
                                // The preset counts lots. Example: BuyPreQty 2 with a lot of 75
                                // returns 150.
                                if (equityFutOrderSetting.IsBuyPreQty)
                                    return equityFutOrderSetting.BuyPreQty * minimumLotSize;
                                else if (equityFutOrderSetting.IsBuyQtyonTradeValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        // Example: a trade value of 100000 at price 250 gives 400
                                        // units.
                                        long quantity = Convert.ToInt64(equityFutOrderSetting.BuyQtyonTradeValue / ltp);

                                        // This break leaves the switch, not just the if, so
                                        // control skips the return below and reaches the one-lot
                                        // return at the end of the method. Example: 40 units
                                        // against a lot of 75 return 75.
                                        if (quantity <= minimumLotSize)
                                            break;
                                        // Rounds down to whole lots. Example: 400 units with a lot
                                        // of 75 give 400 - 25 = 375.
                                        return quantity - (quantity % minimumLotSize);
                                    }
                                }
                                else if (equityFutOrderSetting.IsBuyStockPrice && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        // Lower-exclusive, upper-inclusive bands; the first band
                                        // in list order that contains the price wins.
                                        IOrderStockPrice orderQty =
                                            equityFutOrderSetting.LstBuyStockPrice.FirstOrDefault(
                                                e =>
                                                e.LowerPrice < ltp &&
                                                e.UpperPrice >= ltp);

                                        // A price outside every band returns one lot.
                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Qty * minimumLotSize;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Logged; control then reaches the one-lot return after the block.
                            ExceptionUtility.LogError(GeneralEvents.Reference,
                                                      "Error while calculating quantity. Function :GetEquityFutQuantity(). Reason: ",
                                                      ex);
                        }
                    }

                    // Also reached when buying is disabled, when the enabled mode has a
                    // non-positive price or lot size, or when no mode flag is set.
                    return minimumLotSize;
                case OrderTradeType.S:
                case OrderTradeType.SM:
                case OrderTradeType.SS:
                case OrderTradeType.SMP: // SMP
                    {
                        try
                        {
                            // The sell side mirrors the buy side using the sell flags, preset,
                            // trade value and band list.
                            if (equityFutOrderSetting.IsSellOrder)
                            {
                                if (equityFutOrderSetting.IsSellPreQty)
                                    return equityFutOrderSetting.SellPreQty * minimumLotSize;
                                else if (equityFutOrderSetting.IsSellQtyonTradeValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        long quantity = Convert.ToInt64(equityFutOrderSetting.SellQtyonTradeValue / ltp);
                                        // As on the buy side, break exits the switch and the
                                        // method returns one lot.
                                        if (quantity <= minimumLotSize)
                                            break;
                                        return quantity - (quantity % minimumLotSize);
                                    }
                                }
                                else if (equityFutOrderSetting.IsSellStockPrice && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        IOrderStockPrice orderQty =
                                            equityFutOrderSetting.LstSellStockPrice.FirstOrDefault(
                                                e =>
                                                e.LowerPrice < ltp &&
                                                e.UpperPrice >= ltp);

                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Qty * minimumLotSize;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionUtility.LogError(GeneralEvents.Reference,
                                                      "Error while calculating quantity. Function :GetEquityFutQuantity(). Reason: ",
                                                      ex);
                        }
                    }

                    return minimumLotSize;
            }

            // Reached by the break statements above and by order types that match neither case.
            return minimumLotSize;
        }

        /// <summary>
        /// Applies the GetEquityFutQuantity calculation to the equity options settings, with the
        /// same lot rounding, band ends and one-lot fallbacks.
        /// </summary>
        public long GetEquityOptQuantity(decimal ltp, long minimumLotSize, OrderTradeType orderType)
        {
            // Without options settings the result is one lot.
            if (equityOptOrderSetting == null)
                return minimumLotSize;

            switch (orderType)
            {
                case OrderTradeType.B:
                case OrderTradeType.BM:
                case OrderTradeType.BMP: // BMP
                    {
                        try
                        {
                            if (equityOptOrderSetting.IsBuyOrder)
                            {
                                if (equityOptOrderSetting.IsBuyPreQty)
                                    return equityOptOrderSetting.BuyPreQty * minimumLotSize;
                                else if (equityOptOrderSetting.IsBuyQtyonTradeValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        // Example: a trade value of 20000 at a price of 12.5 gives
                                        // 1600 units; with a lot of 50 that is already whole lots,
                                        // so 1600 is returned.
                                        long quantity = Convert.ToInt64(equityOptOrderSetting.BuyQtyonTradeValue / ltp);


                                        // Leaves the switch, so a quantity of one lot or less ends
                                        // at the method's final one-lot return.
                                        if (quantity <= minimumLotSize)
                                            break;
                                        return quantity - (quantity % minimumLotSize);
                                    }
                                }
                                else if (equityOptOrderSetting.IsBuyStockPrice && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        // The first band with a lower bound below the price and an
                                        // upper bound at or above it supplies the lot count.
                                        IOrderStockPrice orderQty =
                                            equityOptOrderSetting.LstBuyStockPrice.FirstOrDefault(
                                                e =>
                                                e.LowerPrice < ltp &&
                                                e.UpperPrice >= ltp);

                                        // No matching band gives one lot.
                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Qty * minimumLotSize;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionUtility.LogError(GeneralEvents.Reference,
                                                      "Error while calculating quantity. Function :GetEquityFutQuantity(). Reason: ",
                                                      ex);
                        }
                    }

                    return minimumLotSize;

                case OrderTradeType.S:
                case OrderTradeType.SM:
                case OrderTradeType.SS:
                case OrderTradeType.SMP: // SMP
                    {
                        try
                        {
                            // The sell side is gated by IsSellOrder and follows the same priority
                            // as the buy side.
                            if (equityOptOrderSetting.IsSellOrder)
                            {
                                if (equityOptOrderSetting.IsSellPreQty)
                                    return equityOptOrderSetting.SellPreQty * minimumLotSize;
                                else if (equityOptOrderSetting.IsSellQtyonTradeValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        long quantity = Convert.ToInt64(equityOptOrderSetting.SellQtyonTradeValue / ltp);

                                        if (quantity <= minimumLotSize)
                                            break;
                                        // Example: 1630 units with a lot of 50 leave a remainder
                                        // of 30, so 1600 is returned.
                                        return quantity - (quantity % minimumLotSize);
                                    }
                                }
                                else if (equityOptOrderSetting.IsSellStockPrice && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        IOrderStockPrice orderQty =
                                            equityOptOrderSetting.LstSellStockPrice.FirstOrDefault(
                                                e =>
                                                e.LowerPrice < ltp &&
                                                e.UpperPrice >= ltp);

                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Qty * minimumLotSize;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionUtility.LogError(GeneralEvents.Reference,
                                                      "Error while calculating quantity. Function :GetEquityFutQuantity(). Reason: ",
                                                      ex);
                        }
                    }

                    return minimumLotSize;
            }

            // The fallback for break exits and for order types that match neither case.
            return minimumLotSize;
        }

        /// <summary>
        /// Follows the equity futures method for the currency futures settings, except that BMP and
        /// SMP are not handled and so return one lot.
        /// </summary>
        public long GetCurrFutQuantity(decimal ltp, long minimumLotSize, OrderTradeType orderType)
        {
            // Without currency futures settings the result is one lot.
            if (currFutOrderSetting == null)
                return minimumLotSize;

            switch (orderType)
            {
                case OrderTradeType.B:
                case OrderTradeType.BM:
                    {
                        try
                        {
                            if (currFutOrderSetting.IsBuyOrder)
                            {
                                // The preset counts lots. Example: BuyPreQty 4 with a lot of 1000
                                // returns 4000.
                                if (currFutOrderSetting.IsBuyPreQty)
                                    return currFutOrderSetting.BuyPreQty * minimumLotSize;
                                else if (currFutOrderSetting.IsBuyQtyonTradeValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        // Example: a trade value of 1000000 at price 83.25 gives
                                        // 12012.01, rounded to 12012.
                                        long quantity = Convert.ToInt64((currFutOrderSetting.BuyQtyonTradeValue / ltp));
                                        // A quantity not above one lot leaves the if chain and
                                        // reaches this case's one-lot return. Otherwise 12012 with
                                        // a lot of 1000 becomes 12000.
                                        if (quantity > minimumLotSize)
                                        {
                                            return quantity - (quantity % minimumLotSize);
                                        }
                                    }
                                }
                                else if (currFutOrderSetting.IsBuyStockPrice && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        // The band match is lower-exclusive and upper-inclusive,
                                        // with the first match in list order winning.
                                        IOrderStockPrice orderQty =
                                            currFutOrderSetting.LstBuyStockPrice.FirstOrDefault(
                                                e =>
                                                e.LowerPrice < ltp &&
                                                e.UpperPrice >= ltp);

                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Qty * minimumLotSize;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionUtility.LogError(GeneralEvents.Reference,
                                                      "Error while calculating quantity. Function :GetEquityFutQuantity(). Reason: ",
                                                      ex);
                        }
                    }

                    // Covers disabled buying, failed modes and logged exceptions.
                    return minimumLotSize;

                case OrderTradeType.S:
                case OrderTradeType.SM:
                case OrderTradeType.SS:
                    {
                        try
                        {
                            // The sell side uses the sell flags, preset, trade value and band list
                            // in the same priority.
                            if (currFutOrderSetting.IsSellOrder)
                            {
                                if (currFutOrderSetting.IsSellPreQty)
                                    return currFutOrderSetting.SellPreQty * minimumLotSize;
                                else if (currFutOrderSetting.IsSellQtyonTradeValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        // Same rounding and lot rules as the buy side. Example:
                                        // 250000 at 83.4 gives 2997.6, rounded to 2998, which is
                                        // cut to 2000 with a lot of 1000.
                                        var quantity =
                                            System.Convert.ToInt64(
                                                (currFutOrderSetting.SellQtyonTradeValue / ltp));
                                        if (quantity > minimumLotSize)
                                        {
                                            return quantity - (quantity % minimumLotSize);
                                        }
                                    }
                                }
                                else if (currFutOrderSetting.IsSellStockPrice && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        IOrderStockPrice orderQty =
                                            currFutOrderSetting.LstSellStockPrice.FirstOrDefault(
                                                e =>
                                                e.LowerPrice < ltp &&
                                                e.UpperPrice >= ltp);

                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Qty * minimumLotSize;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionUtility.LogError(GeneralEvents.Reference,
                                                      "Error while calculating quantity. Function :GetEquityFutQuantity(). Reason: ",
                                                      ex);
                        }
                    }

                    return minimumLotSize;
            }

            // Order types outside B, BM, S, SM and SS end here with one lot.
            return minimumLotSize;
        }

        /// <summary>
        /// Applies the GetCurrFutQuantity calculation to the currency options settings.
        /// </summary>
        public long GetCurrOptionQuantity(decimal ltp, long minimumLotSize, OrderTradeType orderType)
        {
            // Without currency options settings the result is one lot.
            if (currOptOrderSetting == null)
                return minimumLotSize;

            switch (orderType)
            {
                case OrderTradeType.B:
                case OrderTradeType.BM:
                    {
                        try
                        {
                            if (currOptOrderSetting.IsBuyOrder)
                            {
                                if (currOptOrderSetting.IsBuyPreQty)
                                    return currOptOrderSetting.BuyPreQty * minimumLotSize;
                                else if (currOptOrderSetting.IsBuyQtyonTradeValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        // Example: 50000 at a price of 0.75 gives 66666.67,
                                        // rounded to 66667.
                                        long quantity =
                                            Convert.ToInt64((currOptOrderSetting.BuyQtyonTradeValue / ltp));
                                        // With a lot of 1000, 66667 becomes 66000; a quantity of
                                        // one lot or less reaches the one-lot return instead.
                                        if (quantity > minimumLotSize)
                                        {
                                            return quantity - (quantity % minimumLotSize);
                                        }
                                    }
                                }
                                else if (currOptOrderSetting.IsBuyStockPrice && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        // The first lower-exclusive, upper-inclusive band
                                        // containing the price supplies the lot count.
                                        IOrderStockPrice orderQty =
                                            currOptOrderSetting.LstBuyStockPrice.FirstOrDefault(
                                                e =>
                                                e.LowerPrice < ltp &&
                                                e.UpperPrice >= ltp);

                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Qty * minimumLotSize;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionUtility.LogError(GeneralEvents.Reference,
                                                      "Error while calculating quantity. Function :GetCurrOptionQuantity(). Reason: ",
                                                      ex);
                        }
                    }

                    // Fallback for this buy case.
                    return minimumLotSize;

                case OrderTradeType.S:
                case OrderTradeType.SM:
                case OrderTradeType.SS:
                    {
                        try
                        {
                            // The sell side mirrors the buy side using the sell flags.
                            if (currOptOrderSetting.IsSellOrder)
                            {
                                if (currOptOrderSetting.IsSellPreQty)
                                    return currOptOrderSetting.SellPreQty * minimumLotSize;
                                else if (currOptOrderSetting.IsSellQtyonTradeValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        // Same rounding to nearest as the buy side, before the cut
                                        // to whole lots.
                                        long quantity =
                                            Convert.ToInt64((currOptOrderSetting.SellQtyonTradeValue / ltp));
                                        if (quantity > minimumLotSize)
                                        {
                                            return quantity - (quantity % minimumLotSize);
                                        }
                                    }
                                }
                                else if (currOptOrderSetting.IsSellStockPrice && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        // No matching band gives one lot below.
                                        IOrderStockPrice orderQty =
                                            currOptOrderSetting.LstSellStockPrice.FirstOrDefault(
                                                e =>
                                                e.LowerPrice < ltp &&
                                                e.UpperPrice >= ltp);

                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Qty * minimumLotSize;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionUtility.LogError(GeneralEvents.Reference,
                                                      "Error while calculating quantity. Function :GetCurrOptionQuantity(). Reason: ",
                                                      ex);
                        }
                    }

                    return minimumLotSize;
            }


            // Order types outside both cases return one lot.
            return minimumLotSize;
        }

        #region Quantity Order

        /// <summary>
        /// Overload for the Constants.OrderTradeType enum, handling only B, BM, S, SS and SM. It
        /// follows the first cash overload, but the price test is folded into the trade-value
        /// condition, which changes which mode runs when the price is not positive.
        /// </summary>
        public long GetCashQuantity(decimal ltp, Constants.OrderTradeType orderType)
        {
            // Without equity settings the result is 0.
            if (equityOrderSetting == null)
                return 0;

            switch (orderType)
            {
                case Constants.OrderTradeType.B:
                case Constants.OrderTradeType.BM:
                {
                    try
                    {
                        if (equityOrderSetting.IsBuyOrder)
                        {
                            if (equityOrderSetting.IsBuyPreQty)
                            {
                                return equityOrderSetting.BuyPreQty;
                            }
                            else if (equityOrderSetting.IsBuyQtyonTradeValue && ltp > 0)
                            {
                                return
                                    System.Convert.ToInt64(equityOrderSetting.BuyQtyonTradeValue /
                                                           ltp);
                            }
                            else if (equityOrderSetting.IsBuyStockPrice)
                            {
                                // The band scan runs for any price, including zero, and returns
                                // the first band that contains it.
                                foreach (OrderStockPrice orderStockPrice in equityOrderSetting
                                                                                   .LstBuyStockPrice)
                                {
                                    // Lower bound inclusive, upper bound exclusive, as in the
                                    // other cash overload.
                                    if (ltp >= orderStockPrice.LowerPrice && ltp < orderStockPrice.UpperPrice)
                                    {
                                        return
                                            orderStockPrice.Qty;
                                    }
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged; break then leads to the final return 0.
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetCashQuantity(). Reason: ",
                                                  ex);
                    }
                }
                    break;
                case Constants.OrderTradeType.S:
                case Constants.OrderTradeType.SS:
                case Constants.OrderTradeType.SM:
                {
                    try
                    {
                        // As in the other overload, the sell modes are read without an IsSellOrder
                        // gate.
                        if (equityOrderSetting.IsSellPreQty)
                        {
                            return equityOrderSetting.SellPreQty;
                        }
                        else if (equityOrderSetting.IsSellQtyonTradeValue && ltp > 0)
                        {
                            return
                                System.Convert.ToInt64(equityOrderSetting.SellQtyonTradeValue /
                                                       ltp);
                        }
                        else if (equityOrderSetting.IsSellStockPrice)
                        {
                            foreach (
                                OrderStockPrice orderStockPrice in equityOrderSetting.LstSellStockPrice
                                )
                            {
                                // The first band containing the price wins; none matching leads to
                                // 0.
                                if (ltp >= orderStockPrice.LowerPrice && ltp < orderStockPrice.UpperPrice)
                                {
                                    return
                                        orderStockPrice.Qty;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetCashQuantity(). Reason: ",
                                                  ex);
                    }


                }
                    break;
            }

            // The result for disabled buying, unmatched bands, logged exceptions and unlisted
            // order types.
            return 0;
        }

        /// <summary>
        /// Commodity overload for Constants.OrderTradeType. It uses the same lot rules as the other
        /// commodity method, but the price test is folded into the buy trade-value condition, and
        /// the band lookups have no positive-price check.
        /// </summary>
        public long GetCommQuantity(decimal ltp, long minimumLotSize, Constants.OrderTradeType orderType, decimal multiplier)
        {
            // Without commodity settings the result is one lot.
            if (commOrderSetting == null) return minimumLotSize;

            switch (orderType)
            {
                case Constants.OrderTradeType.B:
                case Constants.OrderTradeType.BM:
                {
                    try
                    {
                        if (commOrderSetting.IsBuyOrder)
                        {
                            if (commOrderSetting.IsBuyPreQty)
                                return commOrderSetting.BuyPreQty*minimumLotSize;
                            else if (commOrderSetting.IsBuyQtyonTradeValue && minimumLotSize > 0 && ltp > 0)
                            {
                                // Example: value 300000, multiplier 100 and price 55 give 300000 /
                                // 5500 = 54.55, rounded to 55; with a lot of 5 that stays 55.
                                var quantity = System.Convert.ToInt64(
                                    commOrderSetting.BuyQtyonTradeValue/(multiplier*ltp));
                                if (quantity > minimumLotSize)
                                {
                                    return quantity - (quantity%minimumLotSize);
                                }
                            }
                            else if (commOrderSetting.IsBuyStockPrice && minimumLotSize > 0)
                            {
                                // Lower-exclusive, upper-inclusive bands, first match in list
                                // order.
                                IOrderStockPrice orderQty =
                                    commOrderSetting.LstBuyStockPrice.FirstOrDefault(
                                        e =>
                                        e.LowerPrice < ltp &&
                                        e.UpperPrice >= ltp);

                                if (orderQty == null)
                                    return minimumLotSize;

                                // The band quantity counts lots. Example: Qty 4 with a lot of 10
                                // returns 40.
                                return minimumLotSize*orderQty.Qty;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetCommQuantity(). Reason: ",
                                                  ex);
                    }


                    // Disabled buying, a quantity not above one lot, and logged exceptions all end
                    // here.
                    return minimumLotSize;
                }
                case Constants.OrderTradeType.S:
                case Constants.OrderTradeType.SS:
                case Constants.OrderTradeType.SM:
                {
                    try
                    {
                        // The sell side requires IsSellOrder.
                        if (commOrderSetting.IsSellOrder)
                        {
                            if (commOrderSetting.IsSellPreQty)
                                return commOrderSetting.SellPreQty*minimumLotSize;
                            else if (commOrderSetting.IsSellQtyonTradeValue)
                            {
                                // A zero multiplier or price makes this division throw
                                // DivideByZeroException; the catch logs it and the case returns
                                // one lot.
                                var quantity = System.Convert.ToInt64(
                                    commOrderSetting.SellQtyonTradeValue/(multiplier*ltp));
                                if (quantity > minimumLotSize)
                                {
                                    return quantity - (quantity%minimumLotSize);
                                }
                            }
                            else if (commOrderSetting.IsSellStockPrice)
                            {
                                // The sell band lookup runs for any price and lot size.
                                IOrderStockPrice orderQty =
                                    commOrderSetting.LstSellStockPrice.FirstOrDefault(
                                        e =>
                                        e.LowerPrice < ltp &&
                                        e.UpperPrice >= ltp);

                                if (orderQty == null)
                                    return minimumLotSize;

                                return minimumLotSize*orderQty.Qty;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetCommQuantity(). Reason: ",
                                                  ex);
                    }


                    // Fallback for the sell case.
                    return minimumLotSize;
                }
            }

            // Order types outside both cases return one lot.
            return minimumLotSize;
        }

        /// <summary>
        /// Equity futures overload for Constants.OrderTradeType. A trade-value quantity not above
        /// one lot leaves the if chain instead of using break, but still ends at the case's one-lot
        /// return.
        /// </summary>
        public long GetEquityFutQuantity(decimal ltp, long minimumLotSize, Constants.OrderTradeType orderType)
        {
            // Without settings the result is one lot.
            if (equityFutOrderSetting == null)
                return minimumLotSize;

            switch (orderType)
            {
                case Constants.OrderTradeType.B:
                case Constants.OrderTradeType.BM:
                {
                    try
                    {
                        if (equityFutOrderSetting.IsBuyOrder)
                        {
                            // The preset counts lots.
                            if (equityFutOrderSetting.IsBuyPreQty)
                                return equityFutOrderSetting.BuyPreQty*minimumLotSize;
                            else if (equityFutOrderSetting.IsBuyQtyonTradeValue && minimumLotSize > 0 && ltp > 0)
                            {
                                // Example: 150000 at a price of 1200 gives 125 units; with a lot
                                // of 50 that becomes 100.
                                var quantity =
                                    System.Convert.ToInt64((equityFutOrderSetting.BuyQtyonTradeValue/ltp));
                                if (quantity > minimumLotSize)
                                {
                                    return quantity - (quantity%minimumLotSize);
                                }
                            }
                            else if (equityFutOrderSetting.IsBuyStockPrice && minimumLotSize > 0)
                            {
                                // First lower-exclusive, upper-inclusive band containing the
                                // price.
                                IOrderStockPrice orderQty =
                                    equityFutOrderSetting.LstBuyStockPrice.FirstOrDefault(
                                        e =>
                                        e.LowerPrice < ltp &&
                                        e.UpperPrice >= ltp);

                                if (orderQty == null)
                                    return minimumLotSize;

                                // The band quantity counts lots.
                                return minimumLotSize*orderQty.Qty;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged; the case then returns one lot.
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetEquityFutQuantity(). Reason: ",
                                                  ex);
                    }
                }

                    return minimumLotSize;
                case Constants.OrderTradeType.S:
                case Constants.OrderTradeType.SS:
                case Constants.OrderTradeType.SM:
                {
                    try
                    {
                        // The sell side requires IsSellOrder and mirrors the buy side.
                        if (equityFutOrderSetting.IsSellOrder)
                        {
                            if (equityFutOrderSetting.IsSellPreQty)
                                return equityFutOrderSetting.SellPreQty*minimumLotSize;
                            else if (equityFutOrderSetting.IsSellQtyonTradeValue && minimumLotSize > 0 && ltp > 0)
                            {
                                // Same rounding and whole-lot cut as the buy side.
                                var quantity =
                                    System.Convert.ToInt64(
                                        (equityFutOrderSetting.SellQtyonTradeValue/ltp));
                                if (quantity > minimumLotSize)
                                {
                                    return quantity - (quantity%minimumLotSize);
                                }
                            }
                            else if (equityFutOrderSetting.IsSellStockPrice && minimumLotSize > 0)
                            {
                                // No matching band yields one lot.
                                IOrderStockPrice orderQty =
                                    equityFutOrderSetting.LstSellStockPrice.FirstOrDefault(
                                        e =>
                                        e.LowerPrice < ltp &&
                                        e.UpperPrice >= ltp);

                                if (orderQty == null)
                                    return minimumLotSize;

                                return minimumLotSize*orderQty.Qty;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetEquityFutQuantity(). Reason: ",
                                                  ex);
                    }
                }

                    return minimumLotSize;
            }

            // Order types outside both cases return one lot.
            return minimumLotSize;
        }

        /// <summary>
        /// The overload above, applied to the equity options settings.
        /// </summary>
        public long GetEquityOptQuantity(decimal ltp, long minimumLotSize, Constants.OrderTradeType orderType)
        {
            // Without options settings the result is one lot.
            if (equityOptOrderSetting == null)
                return minimumLotSize;

            switch (orderType)
            {
                case Constants.OrderTradeType.B:
                case Constants.OrderTradeType.BM:
                {
                    try
                    {
                        if (equityOptOrderSetting.IsBuyOrder)
                        {
                            if (equityOptOrderSetting.IsBuyPreQty)
                                return equityOptOrderSetting.BuyPreQty*minimumLotSize;
                            else if (equityOptOrderSetting.IsBuyQtyonTradeValue && minimumLotSize > 0 && ltp > 0)
                            {
                                // Example: 9000 at a premium of 4.5 gives 2000 units; with a lot
                                // of 75 that becomes 1950.
                                var quantity =
                                    System.Convert.ToInt64(
                                        (equityOptOrderSetting.BuyQtyonTradeValue/ltp));
                                if (quantity > minimumLotSize)
                                {
                                    return quantity - (quantity%minimumLotSize);
                                }
                            }
                            else if (equityOptOrderSetting.IsBuyStockPrice && minimumLotSize > 0)
                            {
                                // First lower-exclusive, upper-inclusive band containing the
                                // price.
                                IOrderStockPrice orderQty =
                                    equityOptOrderSetting.LstBuyStockPrice.FirstOrDefault(
                                        e =>
                                        e.LowerPrice < ltp &&
                                        e.UpperPrice >= ltp);

                                if (orderQty == null)
                                    return minimumLotSize;

                                return minimumLotSize*orderQty.Qty;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetEquityFutQuantity(). Reason: ",
                                                  ex);
                    }
                }

                    // Fallback for the buy case.
                    return minimumLotSize;

                case Constants.OrderTradeType.S:
                case Constants.OrderTradeType.SS:
                case Constants.OrderTradeType.SM:
                {
                    try
                    {
                        // The sell side requires IsSellOrder.
                        if (equityOptOrderSetting.IsSellOrder)
                        {
                            if (equityOptOrderSetting.IsSellPreQty)
                                return equityOptOrderSetting.SellPreQty*minimumLotSize;
                            else if (equityOptOrderSetting.IsSellQtyonTradeValue && minimumLotSize > 0 && ltp > 0)
                            {
                                // Same rounding and whole-lot cut as the buy side.
                                var quantity =
                                    System.Convert.ToInt64(
                                        (equityOptOrderSetting.SellQtyonTradeValue/ltp));
                                if (quantity > minimumLotSize)
                                {
                                    return quantity - (quantity%minimumLotSize);
                                }
                            }
                            else if (equityOptOrderSetting.IsSellStockPrice && minimumLotSize > 0)
                            {
                                // No matching band yields one lot.
                                IOrderStockPrice orderQty =
                                    equityOptOrderSetting.LstSellStockPrice.FirstOrDefault(
                                        e =>
                                        e.LowerPrice < ltp &&
                                        e.UpperPrice >= ltp);

                                if (orderQty == null)
                                    return minimumLotSize;

                                return minimumLotSize*orderQty.Qty;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetEquityFutQuantity(). Reason: ",
                                                  ex);
                    }
                }

                    return minimumLotSize;
            }

            // Order types outside both cases return one lot.
            return minimumLotSize;
        }

        /// <summary>
        /// Currency futures overload that returns plain quantities with no lot scaling and uses 1,
        /// not a lot size, as its fallback.
        /// </summary>
        public long GetCurrFutQuantity(decimal ltp, object scripMaster, Constants.OrderTradeType orderType)
        {
            // Without settings the result is 1.
            if (currFutOrderSetting == null)
                return 1;

            // Anything that is not a CurrencyScripMaster, including null, returns 1 before any
            // setting is read; the object is used only for this type test.
            if (!(scripMaster is CurrencyScripMaster))
            {
                return 1;
            }


            switch (orderType)
            {
                case Constants.OrderTradeType.B:
                case Constants.OrderTradeType.BM:
                {
                    try
                    {
                        if (currFutOrderSetting.IsBuyOrder)
                        {
                            // The preset is returned unscaled. Example: BuyPreQty 5 returns 5.
                            if (currFutOrderSetting.IsBuyPreQty)
                                return currFutOrderSetting.BuyPreQty;
                            else if (!(currFutOrderSetting.IsBuyQtyonTradeValue && ltp > 0) && currFutOrderSetting.IsBuyStockPrice)
                            {
                                // Lower-exclusive, upper-inclusive bands, first match in list
                                // order.
                                IOrderStockPrice orderQty =
                                    currFutOrderSetting.LstBuyStockPrice.FirstOrDefault(
                                        e =>
                                        e.LowerPrice < ltp &&
                                        e.UpperPrice >= ltp);

                                // No matching band gives 1.
                                if (orderQty == null)
                                    return 1;

                                // The band quantity is returned unscaled.
                                return orderQty.Qty;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetEquityFutQuantity(). Reason: ",
                                                  ex);
                    }
                }

                    // Disabled buying, trade-value mode and logged exceptions all end with 1.
                    return 1;
                case Constants.OrderTradeType.S:
                case Constants.OrderTradeType.SS:
                case Constants.OrderTradeType.SM:
                {
                    try
                    {
                        // The sell side requires IsSellOrder.
                        if (currFutOrderSetting.IsSellOrder)
                        {
                            if (currFutOrderSetting.IsSellPreQty)
                                return currFutOrderSetting.SellPreQty;
                            else if (!(currFutOrderSetting.IsSellQtyonTradeValue && ltp > 0) && currFutOrderSetting.IsSellStockPrice)
                            {
                                IOrderStockPrice orderQty =
                                    currFutOrderSetting.LstSellStockPrice.FirstOrDefault(
                                        e =>
                                        e.LowerPrice < ltp &&
                                        e.UpperPrice >= ltp);

                                // No matching band gives 1.
                                if (orderQty == null)
                                    return 1;

                                return orderQty.Qty;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetEquityFutQuantity(). Reason: ",
                                                  ex);
                    }
                }

                    return 1;
            }

            // Order types outside both cases return 1.
            return 1;
        }

        /// <summary>
        /// The overload above, applied to the currency options settings.
        /// </summary>
        public long GetCurrOptionQuantity(decimal ltp, object scripMaster, Constants.OrderTradeType orderType)
        {
            // Without settings the result is 1.
            if (currOptOrderSetting == null)
                return 1;

            // A null or non-currency scrip object returns 1.
            if (!(scripMaster is CurrencyScripMaster))
            {
                return 1;
            }

            switch (orderType)
            {
                case Constants.OrderTradeType.B:
                case Constants.OrderTradeType.BM:
                {
                    try
                    {
                        if (currOptOrderSetting.IsBuyOrder)
                        {
                            // The preset is returned unscaled.
                            if (currOptOrderSetting.IsBuyPreQty)
                                return currOptOrderSetting.BuyPreQty;
                            else if (!(currOptOrderSetting.IsBuyQtyonTradeValue && ltp > 0) && currOptOrderSetting.IsBuyStockPrice)
                            {
                                // The first band containing the price supplies the quantity,
                                // unscaled.
                                IOrderStockPrice orderQty =
                                    currOptOrderSetting.LstBuyStockPrice.FirstOrDefault(
                                        e =>
                                        e.LowerPrice < ltp &&
                                        e.UpperPrice >= ltp);

                                if (orderQty == null)
                                    return 1;

                                return orderQty.Qty;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetCurrOptionQuantity(). Reason: ",
                                                  ex);
                    }
                }

                    // Fallback for the buy case.
                    return 1;

                case Constants.OrderTradeType.S:
                case Constants.OrderTradeType.SS:
                case Constants.OrderTradeType.SM:
                {
                    try
                    {
                        // The sell side requires IsSellOrder.
                        if (currOptOrderSetting.IsSellOrder)
                        {
                            if (currOptOrderSetting.IsSellPreQty)
                                return currOptOrderSetting.SellPreQty;
                            else if (!(currOptOrderSetting.IsSellQtyonTradeValue && ltp > 0) && currOptOrderSetting.IsSellStockPrice)
                            {
                                IOrderStockPrice orderQty =
                                    currOptOrderSetting.LstSellStockPrice.FirstOrDefault(
                                        e =>
                                        e.LowerPrice < ltp &&
                                        e.UpperPrice >= ltp);

                                // No matching band gives 1.
                                if (orderQty == null)
                                    return 1;

                                return orderQty.Qty;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetCurrOptionQuantity(). Reason: ",
                                                  ex);
                    }
                }

                    return 1;
            }


            // Order types outside both cases return 1.
            return 1;
        }

        #endregion

        #endregion

        #region UnSerialize Order Setting

        /// <summary>
        /// Loads the segment settings from the per-environment file written by
        /// SerializeOrderSetting. A missing, read or unreadable file each ends with
        /// SetDefaultService filling any field still null.
        /// </summary>
        public void DeSerializeOrderSetting()
        {
            try
            {
                String profilePath = Constants.GetPelralixDataPath();
                // When the file is absent, current values are kept and only null fields receive
                // defaults.
                if (!File.Exists(profilePath + Constants.PELRALIX_DATA_FOLDER + Constants.orderSettingfileName + CommunicationConstants.RmsEnv + Constants.OrderSettingsExtension))
                {
                    SetDefaultService();
                    return;
                }

                // Starts null so the finally block can tell whether the open succeeded.
                FileStream org = null;
                try
                {
                    org = new FileStream(profilePath + Constants.PELRALIX_DATA_FOLDER + Constants.orderSettingfileName + CommunicationConstants.RmsEnv + Constants.OrderSettingsExtension, FileMode.Open);
                    // The cast requires the file's root object to be an object array; any other
                    // type throws InvalidCastException, which the inner catch handles.
                    object[] orderSettingObject = (object[])(new BinaryFormatter().Deserialize(org));

                    // Each slot overwrites its field even when the slot is null, so a segment not
                    // saved last time loses any in-memory value and is re-created by
                    // SetDefaultService. An array shorter than seven throws
                    // IndexOutOfRangeException partway, leaving earlier fields updated and later
                    // ones as they were.
                    equityOrderSetting = orderSettingObject[0] as IOrderSetting;
                    equityFutOrderSetting = orderSettingObject[1] as IOrderSetting;
                    equityOptOrderSetting = orderSettingObject[2] as IOrderSetting;
                    commOrderSetting = orderSettingObject[3] as IOrderSetting;
                    currFutOrderSetting = orderSettingObject[4] as IOrderSetting;
                    currOptOrderSetting = orderSettingObject[5] as IOrderSetting;
                    orderQtyIncrValue = orderSettingObject[6] as IOrderQtyIncreValue;

                    // Printing runs before defaults are created, so only settings actually read
                    // from the file are printed.
                    DisPlayOrderSettingLogger();
                    SetDefaultService();
                }
                catch (Exception ex)
                {
                    // Fields already loaded before the failure are kept; only those still null are
                    // replaced.
                    SetDefaultService();
                    ExceptionUtility.LogError(GeneralEvents.Reference, "Failed serialize Order Setting because of ", ex);
                }
                finally
                {
                    // Closes the file only if the open succeeded.
                    if (org != null)
                        org.Close();
                }
            }
            catch (Exception ex)
            {
                // Reached for errors outside the inner try, such as building the path or checking
                // for the file; in that case no defaults are applied.
                ExceptionUtility.LogError(GeneralEvents.Reference, "Failed serialize Order Setting because of ", ex);
            }
            finally
            {
                try
                {
                    // Logs the equity buy and sell flags on every exit. Its own try keeps a
                    // logging failure from escaping the method.
                    if (equityOrderSetting != null)
                        GeneralEvents.Reference.Log(null, "EquityOrderSetting.IsSellOrder ::" + equityOrderSetting.IsSellOrder.ToString() + " |" + "EquityOrderSetting.IsBuyOrder ::" + equityOrderSetting.IsBuyOrder.ToString());
                }
                catch (Exception ex)
                {
                    ExceptionUtility.LogError(GeneralEvents.Reference, "Order Setting Edited is not object is null :: ", ex);
                }

            }


        }

        /// <summary>
        /// SetDefaultService
        /// </summary>
        private void SetDefaultService()
        {
            // Fills only null fields, so loaded settings are never replaced. Each segment gets a
            // new OrderSetting tagged with its SettingsExchanges value.
            try
            {
                if (equityOrderSetting == null) InitializeOrderSettings(Constants.SettingsExchanges.Equity);
                if (equityFutOrderSetting == null) InitializeOrderSettings(Constants.SettingsExchanges.EquityFutures);
                if (equityOptOrderSetting == null) InitializeOrderSettings(Constants.SettingsExchanges.EquityOptions);
                if (commOrderSetting == null) InitializeOrderSettings(Constants.SettingsExchanges.Commodities);
                if (currFutOrderSetting == null) InitializeOrderSettings(Constants.SettingsExchanges.CurrencyFutures);
                if (currOptOrderSetting == null) InitializeOrderSettings(Constants.SettingsExchanges.CurrencyOptions);
                // InitializeIncrValue creates the increment object without setting SettingExchang;
                // only CreateNewObjToExchanges assigns that tag.
                if (orderQtyIncrValue == null) InitializeIncrValue();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(GeneralEvents.Reference, "Failed in order setting to deserialize", ex);
            }
        }

        #endregion

        #region Initialize Order Settings

        /// <summary>
        /// Replaces any existing increment object with a new one.
        /// </summary>
        public void InitializeIncrValue()
        {
            orderQtyIncrValue = new OrderQtyIncreValue();
        }

        /// <summary>
        /// Default Order Setting
        /// </summary>
        public void InitializeOrderSettings(Constants.SettingsExchanges settingsExchanges)
        {
            // Unconditionally replaces the chosen segment's settings with a new OrderSetting,
            // discarding any loaded values; SetDefaultService calls it only for null fields.
            try
            {
                switch (settingsExchanges)
                {
                    case Constants.SettingsExchanges.Equity:
                        equityOrderSetting = new OrderSetting();
                        // The tag records which segment this object belongs to.
                        equityOrderSetting.SettingExchang = settingsExchanges;
                        break;
                    case Constants.SettingsExchanges.EquityFutures:
                        equityFutOrderSetting = new OrderSetting();
                        equityFutOrderSetting.SettingExchang = settingsExchanges;
                        break;
                    case Constants.SettingsExchanges.EquityOptions:
                        equityOptOrderSetting = new OrderSetting();
                        equityOptOrderSetting.SettingExchang = settingsExchanges;
                        break;
                    case Constants.SettingsExchanges.Commodities:
                        commOrderSetting = new OrderSetting();
                        commOrderSetting.SettingExchang = settingsExchanges;
                        break;
                    case Constants.SettingsExchanges.CurrencyFutures:
                        currFutOrderSetting = new OrderSetting();
                        currFutOrderSetting.SettingExchang = settingsExchanges;
                        break;
                    case Constants.SettingsExchanges.CurrencyOptions:
                        currOptOrderSetting = new OrderSetting();
                        currOptOrderSetting.SettingExchang = settingsExchanges;
                        break;
                    // Other values, such as IncrementValue, change nothing.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(GeneralEvents.Reference, "Failed in order setting to initialize", ex);
            }
        }

        #endregion

        #region SetToNullAllObject

        /// <summary>
        /// Clears every setting. Afterwards the quantity methods return their fallbacks (0,
        /// minimumLotSize or 1) until settings are loaded or created again, and
        /// SerializeOrderSetting would write null in all seven slots.
        /// </summary>
        public void SetToNullAllObject()
        {
            try
            {
                equityOrderSetting = null;
                equityFutOrderSetting = null;
                equityOptOrderSetting = null;
                commOrderSetting = null;
                currFutOrderSetting = null;
                currOptOrderSetting = null;
                orderQtyIncrValue = null;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(GeneralEvents.Reference,
                                          "Error while newing objects at order setting. Function :SetToNullAllObject(). Reason: ",
                                          ex);
            }
        }

        #endregion

        #region CreateNewObjToExchanges

        /// <summary>
        /// CreateNewObjToExchanges
        /// </summary>
        public void CreateNewObjToExchanges()
        {
            // Replaces all seven objects with fresh defaults regardless of what was loaded,
            // tagging each segment and the increment object with their SettingsExchanges values.
            try
            {
                equityOrderSetting = new OrderSetting();
                equityOrderSetting.SettingExchang = Constants.SettingsExchanges.Equity;

                equityFutOrderSetting = new OrderSetting();
                equityFutOrderSetting.SettingExchang = Constants.SettingsExchanges.EquityFutures;

                equityOptOrderSetting = new OrderSetting();
                equityOptOrderSetting.SettingExchang = Constants.SettingsExchanges.EquityOptions;

                commOrderSetting = new OrderSetting();
                commOrderSetting.SettingExchang = Constants.SettingsExchanges.Commodities;

                currFutOrderSetting = new OrderSetting();
                currFutOrderSetting.SettingExchang = Constants.SettingsExchanges.CurrencyFutures;

                currOptOrderSetting = new OrderSetting();
                currOptOrderSetting.SettingExchang = Constants.SettingsExchanges.CurrencyOptions;

                orderQtyIncrValue = new OrderQtyIncreValue();
                orderQtyIncrValue.SettingExchang = Constants.SettingsExchanges.IncrementValue;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(GeneralEvents.Reference,
                                          "Error while newing objects at order setting. Function :CreateNewObjToExchanges(). Reason: ",
                                          ex);
            }
        }

        #endregion

        #region DisPlayOrderSettingLogger

        /// <summary>
        /// Prints each non-null setting that is a concrete OrderSetting; other IOrderSetting
        /// implementations are skipped by the as-cast.
        /// </summary>
        private void DisPlayOrderSettingLogger()
        {
            try
            {
                if (equityOrderSetting != null)
                {
                    OrderSetting equity = equityOrderSetting as OrderSetting;
                    if (equity != null) equity.Print();
                }
                if (equityFutOrderSetting != null)
                {
                    OrderSetting equityFut = equityFutOrderSetting as OrderSetting;
                    if (equityFut != null) equityFut.Print();
                }
                if (equityOptOrderSetting != null)
                {
                    OrderSetting equityOpt = equityOptOrderSetting as OrderSetting;
                    if (equityOpt != null) equityOpt.Print();
                }
                if (commOrderSetting != null)
                {
                    OrderSetting comm = commOrderSetting as OrderSetting;
                    if (comm != null) comm.Print();
                }
                if (currFutOrderSetting != null)
                {
                    OrderSetting currFut = currFutOrderSetting as OrderSetting;
                    if (currFut != null) currFut.Print();
                }
                if (currOptOrderSetting != null)
                {
                    OrderSetting currOpt = currOptOrderSetting as OrderSetting;
                    if (currOpt != null) currOpt.Print();
                }
            }
            catch (Exception ex)
            {
                // A failure while printing is logged and does not stop the load that called this
                // method.
                ExceptionUtility.LogError(GeneralEvents.Reference,
                                          "Error while Displaying OrderSetting Logger. Function :DisPlayOrderSettingLogger(). Reason: ",
                                          ex);
            }
        }

        #endregion
    }
}
