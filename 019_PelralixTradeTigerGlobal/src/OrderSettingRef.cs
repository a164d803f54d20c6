using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Windows;
using System.ComponentModel;
namespace Pelralix.TradeTiger.Global
{
    public class OrderSettingRef
    {
        private IOrderSetting equityOrderSetting;
        private IOrderSetting equityFutOrderSetting;
        private IOrderSetting equityOptOrderSetting;
        private IOrderSetting commOrderSetting;
        private IOrderSetting currFutOrderSetting;
        private IOrderSetting currOptOrderSetting;
        private IOrderQtyIncreValue orderQtyIncrValue;
        public List<IEditableObject> lstEditable = new List<IEditableObject>();

        #region Constructor

        private OrderSettingRef()
        {
        }

        #endregion

        #region Singleton

        private static OrderSettingRef orderReference = new OrderSettingRef();

        public static OrderSettingRef OrderSettingReference
        {
            get
            {
                return orderReference;
            }
        }

        #endregion

        #region Properties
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

        public void SerializeOrderSetting()
        {
            String profilePath = Constants.GetPelralixDataPath();
            FileStream logSerializationStream = new FileStream(profilePath + Constants.PELRALIX_DATA_FOLDER + Constants.orderSettingfileName + CommunicationConstants.RmsEnv + Constants.OrderSettingsExtension, FileMode.Create);
            BinaryFormatter loggerSerializer = new BinaryFormatter();
            try
            {
                object[] objectLogList = new object[7];
                foreach (Exchange item in Constants.lstExchange)
                {
                    switch (item)
                    {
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

                objectLogList[6] = orderQtyIncrValue;
                loggerSerializer.Serialize(logSerializationStream, objectLogList);
                if (equityOrderSetting != null)
                    GeneralEvents.Reference.Log(null, "EquityOrderSetting.MarketSlice.IsActive ::" + equityOrderSetting.MarketSlice.IsActive.ToString() + " |" + "EquityOrderSetting.LimitSlice.IsActive ::" + equityOrderSetting.LimitSlice.IsActive.ToString());

            }
            catch (SerializationException e)
            {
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
        /// If OrderType = Buy then refers to LimitSlice else SellLimitSlice.
        /// </summary>
        public long GetCashQuantity(decimal ltp, OrderTradeType orderType)
        {
            try
            {
                if (equityOrderSetting == null)
                    return 0;

                switch (orderType)
                {
                    case OrderTradeType.B:
                    case OrderTradeType.BM:
                    case OrderTradeType.BMP: // BMP
                        {
                            if (equityOrderSetting.LimitSlice.IsActive)
                            {
                                if (equityOrderSetting.LimitSlice.IsManual)
                                {
                                    return equityOrderSetting.LimitSlice.Quantity;
                                }
                                else if (equityOrderSetting.LimitSlice.IsValue)
                                {
                                    if (ltp > 0)
                                    {
                                        return System.Convert.ToInt64(equityOrderSetting.LimitSlice.Amount / ltp);
                                    }
                                }
                                else if (equityOrderSetting.LimitSlice.IsMultiple)
                                {
                                    if (ltp > 0)
                                    {
                                        foreach (OrderStockPrice orderStockPrice in equityOrderSetting.LimitSlice.OrderPriceCollection)
                                        {
                                            if (ltp >= orderStockPrice.HighPrice && ltp < orderStockPrice.LowPrice)
                                            {
                                                return orderStockPrice.Quantity;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    case OrderTradeType.S:
                    case OrderTradeType.SM:
                    case OrderTradeType.SS:
                    case OrderTradeType.SMP: // SMP
                        {
                            if (equityOrderSetting.SellLimitSlice.IsManual)
                            {
                                return equityOrderSetting.SellLimitSlice.Quantity;
                            }
                            else if (equityOrderSetting.SellLimitSlice.IsValue)
                            {
                                if (ltp > 0)
                                {
                                    return System.Convert.ToInt64(equityOrderSetting.SellLimitSlice.Amount / ltp);
                                }
                            }
                            else if (equityOrderSetting.SellLimitSlice.IsMultiple)
                            {
                                if (ltp > 0)
                                {
                                    foreach (OrderStockPrice orderStockPrice in equityOrderSetting.SellLimitSlice.OrderPriceCollection)
                                    {
                                        if (ltp >= orderStockPrice.HighPrice && ltp < orderStockPrice.LowPrice)
                                        {
                                            return orderStockPrice.Quantity;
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
                ExceptionUtility.LogError(GeneralEvents.Reference, "Error while calculating quantity. Function :GetCashQuantity(). Reason: ", ex);
            }

            return 0;
        }

        /// <summary>
        /// For Commodity
        /// </summary>
        public long GetCommQuantity(decimal ltp, long minimumLotSize, OrderTradeType orderType, decimal multiplier)
        {
            if (commOrderSetting == null) return minimumLotSize;

            switch (orderType)
            {
                case OrderTradeType.B:
                case OrderTradeType.BM:
                {
                    try
                    {
                        if (commOrderSetting.LimitSlice.IsActive)
                        {
                            if (commOrderSetting.LimitSlice.IsManual)
                                return commOrderSetting.LimitSlice.Quantity*minimumLotSize;
                            else if (commOrderSetting.LimitSlice.IsValue && minimumLotSize > 0)
                            {
                                if (ltp > 0)
                                {
                                    var quantity = System.Convert.ToInt64(commOrderSetting.LimitSlice.Amount/(multiplier*ltp));
                                    if (quantity > minimumLotSize)
                                    {
                                        return quantity - quantity%minimumLotSize;
                                    }
                                }
                            }
                            else if (commOrderSetting.LimitSlice.IsMultiple && minimumLotSize > 0)
                            {
                                if (ltp > 0)
                                {
                                    IOrderStockPrice orderQty = commOrderSetting.LimitSlice.OrderPriceCollection.FirstOrDefault(
                                                                    e =>
                                                                    e.HighPrice < ltp &&
                                                                    e.LowPrice >= ltp);

                                    if (orderQty == null)
                                        return minimumLotSize;

                                    return orderQty.Quantity*minimumLotSize;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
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
                        if (commOrderSetting.SellLimitSlice.IsActive)
                        {
                            if (commOrderSetting.SellLimitSlice.IsManual)
                                return commOrderSetting.SellLimitSlice.Quantity*minimumLotSize;
                            else if (commOrderSetting.SellLimitSlice.IsValue)
                            {
                                var quantity = System.Convert.ToInt64(commOrderSetting.SellLimitSlice.Amount/(multiplier*ltp));
                                if (quantity > minimumLotSize)
                                {
                                    return quantity - quantity%minimumLotSize;
                                }
                            }
                            else if (commOrderSetting.SellLimitSlice.IsMultiple)
                            {
                                IOrderStockPrice orderQty = commOrderSetting.SellLimitSlice.OrderPriceCollection.FirstOrDefault(
                                                                e =>
                                                                e.HighPrice < ltp &&
                                                                e.LowPrice >= ltp);

                                if (orderQty == null)
                                    return minimumLotSize;

                                return orderQty.Quantity*minimumLotSize;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetCommQuantity(). Reason: ",
                                                  ex);
                    }

                    return minimumLotSize;
                }
            }

            return minimumLotSize;
        }

        public long GetEquityFutQuantity(decimal ltp, long minimumLotSize, OrderTradeType orderType)
        {
            if (equityFutOrderSetting == null)
                return minimumLotSize;

            switch (orderType)
            {
                case OrderTradeType.B:
                case OrderTradeType.BM:
                case OrderTradeType.BMP: // BMP
                    {
                        try
                        {
                            if (equityFutOrderSetting.LimitSlice.IsActive)
                            {
                                if (equityFutOrderSetting.LimitSlice.IsManual)
                                    return equityFutOrderSetting.LimitSlice.Quantity * minimumLotSize;
                                else if (equityFutOrderSetting.LimitSlice.IsValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        long quantity = Convert.ToInt64(equityFutOrderSetting.LimitSlice.Amount / ltp);

                                        if (quantity <= minimumLotSize)
                                            break;
                                        return quantity - (quantity % minimumLotSize);
                                    }
                                }
                                else if (equityFutOrderSetting.LimitSlice.IsMultiple && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        IOrderStockPrice orderQty =
                                            equityFutOrderSetting.LimitSlice.OrderPriceCollection.FirstOrDefault(
                                                e =>
                                                e.HighPrice < ltp &&
                                                e.LowPrice >= ltp);

                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Quantity * minimumLotSize;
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
                            if (equityFutOrderSetting.SellLimitSlice.IsActive)
                            {
                                if (equityFutOrderSetting.SellLimitSlice.IsManual)
                                    return equityFutOrderSetting.SellLimitSlice.Quantity * minimumLotSize;
                                else if (equityFutOrderSetting.SellLimitSlice.IsValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        long quantity = Convert.ToInt64(equityFutOrderSetting.SellLimitSlice.Amount / ltp);
                                        if (quantity <= minimumLotSize)
                                            break;
                                        return quantity - (quantity % minimumLotSize);
                                    }
                                }
                                else if (equityFutOrderSetting.SellLimitSlice.IsMultiple && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        IOrderStockPrice orderQty =
                                            equityFutOrderSetting.SellLimitSlice.OrderPriceCollection.FirstOrDefault(
                                                e =>
                                                e.HighPrice < ltp &&
                                                e.LowPrice >= ltp);

                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Quantity * minimumLotSize;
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

            return minimumLotSize;
        }

        public long GetEquityOptQuantity(decimal ltp, long minimumLotSize, OrderTradeType orderType)
        {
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
                            if (equityOptOrderSetting.LimitSlice.IsActive)
                            {
                                if (equityOptOrderSetting.LimitSlice.IsManual)
                                    return equityOptOrderSetting.LimitSlice.Quantity * minimumLotSize;
                                else if (equityOptOrderSetting.LimitSlice.IsValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        long quantity = Convert.ToInt64(equityOptOrderSetting.LimitSlice.Amount / ltp);


                                        if (quantity <= minimumLotSize)
                                            break;
                                        return quantity - (quantity % minimumLotSize);
                                    }
                                }
                                else if (equityOptOrderSetting.LimitSlice.IsMultiple && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        IOrderStockPrice orderQty =
                                            equityOptOrderSetting.LimitSlice.OrderPriceCollection.FirstOrDefault(
                                                e =>
                                                e.HighPrice < ltp &&
                                                e.LowPrice >= ltp);

                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Quantity * minimumLotSize;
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
                            if (equityOptOrderSetting.SellLimitSlice.IsActive)
                            {
                                if (equityOptOrderSetting.SellLimitSlice.IsManual)
                                    return equityOptOrderSetting.SellLimitSlice.Quantity * minimumLotSize;
                                else if (equityOptOrderSetting.SellLimitSlice.IsValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        long quantity = Convert.ToInt64(equityOptOrderSetting.SellLimitSlice.Amount / ltp);

                                        if (quantity <= minimumLotSize)
                                            break;
                                        return quantity - (quantity % minimumLotSize);
                                    }
                                }
                                else if (equityOptOrderSetting.SellLimitSlice.IsMultiple && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        IOrderStockPrice orderQty =
                                            equityOptOrderSetting.SellLimitSlice.OrderPriceCollection.FirstOrDefault(
                                                e =>
                                                e.HighPrice < ltp &&
                                                e.LowPrice >= ltp);

                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Quantity * minimumLotSize;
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

            return minimumLotSize;
        }

        public long GetCurrFutQuantity(decimal ltp, long minimumLotSize, OrderTradeType orderType)
        {
            if (currFutOrderSetting == null)
                return minimumLotSize;

            switch (orderType)
            {
                case OrderTradeType.B:
                case OrderTradeType.BM:
                    {
                        try
                        {
                            if (currFutOrderSetting.LimitSlice.IsActive)
                            {
                                if (currFutOrderSetting.LimitSlice.IsManual)
                                    return currFutOrderSetting.LimitSlice.Quantity * minimumLotSize;
                                else if (currFutOrderSetting.LimitSlice.IsValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        long quantity = Convert.ToInt64((currFutOrderSetting.LimitSlice.Amount / ltp));
                                        if (quantity > minimumLotSize)
                                        {
                                            return quantity - (quantity % minimumLotSize);
                                        }
                                    }
                                }
                                else if (currFutOrderSetting.LimitSlice.IsMultiple && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        IOrderStockPrice orderQty =
                                            currFutOrderSetting.LimitSlice.OrderPriceCollection.FirstOrDefault(
                                                e =>
                                                e.HighPrice < ltp &&
                                                e.LowPrice >= ltp);

                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Quantity * minimumLotSize;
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
                    {
                        try
                        {
                            if (currFutOrderSetting.SellLimitSlice.IsActive)
                            {
                                if (currFutOrderSetting.SellLimitSlice.IsManual)
                                    return currFutOrderSetting.SellLimitSlice.Quantity * minimumLotSize;
                                else if (currFutOrderSetting.SellLimitSlice.IsValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        var quantity =
                                            System.Convert.ToInt64(
                                                (currFutOrderSetting.SellLimitSlice.Amount / ltp));
                                        if (quantity > minimumLotSize)
                                        {
                                            return quantity - (quantity % minimumLotSize);
                                        }
                                    }
                                }
                                else if (currFutOrderSetting.SellLimitSlice.IsMultiple && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        IOrderStockPrice orderQty =
                                            currFutOrderSetting.SellLimitSlice.OrderPriceCollection.FirstOrDefault(
                                                e =>
                                                e.HighPrice < ltp &&
                                                e.LowPrice >= ltp);

                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Quantity * minimumLotSize;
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

            return minimumLotSize;
        }

        public long GetCurrOptionQuantity(decimal ltp, long minimumLotSize, OrderTradeType orderType)
        {
            if (currOptOrderSetting == null)
                return minimumLotSize;

            switch (orderType)
            {
                case OrderTradeType.B:
                case OrderTradeType.BM:
                    {
                        try
                        {
                            if (currOptOrderSetting.LimitSlice.IsActive)
                            {
                                if (currOptOrderSetting.LimitSlice.IsManual)
                                    return currOptOrderSetting.LimitSlice.Quantity * minimumLotSize;
                                else if (currOptOrderSetting.LimitSlice.IsValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        long quantity =
                                            Convert.ToInt64((currOptOrderSetting.LimitSlice.Amount / ltp));
                                        if (quantity > minimumLotSize)
                                        {
                                            return quantity - (quantity % minimumLotSize);
                                        }
                                    }
                                }
                                else if (currOptOrderSetting.LimitSlice.IsMultiple && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        IOrderStockPrice orderQty =
                                            currOptOrderSetting.LimitSlice.OrderPriceCollection.FirstOrDefault(
                                                e =>
                                                e.HighPrice < ltp &&
                                                e.LowPrice >= ltp);

                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Quantity * minimumLotSize;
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

                case OrderTradeType.S:
                case OrderTradeType.SM:
                case OrderTradeType.SS:
                    {
                        try
                        {
                            if (currOptOrderSetting.SellLimitSlice.IsActive)
                            {
                                if (currOptOrderSetting.SellLimitSlice.IsManual)
                                    return currOptOrderSetting.SellLimitSlice.Quantity * minimumLotSize;
                                else if (currOptOrderSetting.SellLimitSlice.IsValue && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        long quantity =
                                            Convert.ToInt64((currOptOrderSetting.SellLimitSlice.Amount / ltp));
                                        if (quantity > minimumLotSize)
                                        {
                                            return quantity - (quantity % minimumLotSize);
                                        }
                                    }
                                }
                                else if (currOptOrderSetting.SellLimitSlice.IsMultiple && minimumLotSize > 0)
                                {
                                    if (ltp > 0)
                                    {
                                        IOrderStockPrice orderQty =
                                            currOptOrderSetting.SellLimitSlice.OrderPriceCollection.FirstOrDefault(
                                                e =>
                                                e.HighPrice < ltp &&
                                                e.LowPrice >= ltp);

                                        if (orderQty == null)
                                            return minimumLotSize;

                                        return orderQty.Quantity * minimumLotSize;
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


            return minimumLotSize;
        }

        #region Quantity Order

        public long GetCashQuantity(decimal ltp, Constants.OrderTradeType orderType)
        {
            if (equityOrderSetting == null)
                return 0;

            switch (orderType)
            {
                case Constants.OrderTradeType.B:
                case Constants.OrderTradeType.BM:
                {
                    try
                    {
                        if (equityOrderSetting.LimitSlice.IsActive)
                        {
                            if (equityOrderSetting.LimitSlice.IsManual)
                            {
                                return equityOrderSetting.LimitSlice.Quantity;
                            }
                            else if (equityOrderSetting.LimitSlice.IsValue && ltp > 0)
                            {
                                return
                                    System.Convert.ToInt64(equityOrderSetting.LimitSlice.Amount /
                                                           ltp);
                            }
                            else if (equityOrderSetting.LimitSlice.IsMultiple)
                            {
                                foreach (OrderStockPrice orderStockPrice in equityOrderSetting
                                                                                   .LimitSlice
                                                                                   .OrderPriceCollection)
                                {
                                    if (ltp >= orderStockPrice.HighPrice && ltp < orderStockPrice.LowPrice)
                                    {
                                        return
                                            orderStockPrice.Quantity;
                                    }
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
                case Constants.OrderTradeType.S:
                case Constants.OrderTradeType.SS:
                case Constants.OrderTradeType.SM:
                {
                    try
                    {
                        if (equityOrderSetting.SellLimitSlice.IsManual)
                        {
                            return equityOrderSetting.SellLimitSlice.Quantity;
                        }
                        else if (equityOrderSetting.SellLimitSlice.IsValue && ltp > 0)
                        {
                            return
                                System.Convert.ToInt64(equityOrderSetting.SellLimitSlice.Amount /
                                                       ltp);
                        }
                        else if (equityOrderSetting.SellLimitSlice.IsMultiple)
                        {
                            foreach (
                                OrderStockPrice orderStockPrice in equityOrderSetting.SellLimitSlice.OrderPriceCollection
                                )
                            {
                                if (ltp >= orderStockPrice.HighPrice && ltp < orderStockPrice.LowPrice)
                                {
                                    return
                                        orderStockPrice.Quantity;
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

            return 0;
        }

        public long GetCommQuantity(decimal ltp, long minimumLotSize, Constants.OrderTradeType orderType, decimal multiplier)
        {
            if (commOrderSetting == null) return minimumLotSize;

            switch (orderType)
            {
                case Constants.OrderTradeType.B:
                case Constants.OrderTradeType.BM:
                {
                    try
                    {
                        if (commOrderSetting.LimitSlice.IsActive)
                        {
                            if (commOrderSetting.LimitSlice.IsManual)
                                return commOrderSetting.LimitSlice.Quantity*minimumLotSize;
                            else if (commOrderSetting.LimitSlice.IsValue && minimumLotSize > 0 && ltp > 0)
                            {
                                var quantity = System.Convert.ToInt64(
                                    commOrderSetting.LimitSlice.Amount/(multiplier*ltp));
                                if (quantity > minimumLotSize)
                                {
                                    return quantity - (quantity%minimumLotSize);
                                }
                            }
                            else if (commOrderSetting.LimitSlice.IsMultiple && minimumLotSize > 0)
                            {
                                IOrderStockPrice orderQty =
                                    commOrderSetting.LimitSlice.OrderPriceCollection.FirstOrDefault(
                                        e =>
                                        e.HighPrice < ltp &&
                                        e.LowPrice >= ltp);

                                if (orderQty == null)
                                    return minimumLotSize;

                                return minimumLotSize*orderQty.Quantity;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetCommQuantity(). Reason: ",
                                                  ex);
                    }


                    return minimumLotSize;
                }
                case Constants.OrderTradeType.S:
                case Constants.OrderTradeType.SS:
                case Constants.OrderTradeType.SM:
                {
                    try
                    {
                        if (commOrderSetting.SellLimitSlice.IsActive)
                        {
                            if (commOrderSetting.SellLimitSlice.IsManual)
                                return commOrderSetting.SellLimitSlice.Quantity*minimumLotSize;
                            else if (commOrderSetting.SellLimitSlice.IsValue)
                            {
                                var quantity = System.Convert.ToInt64(
                                    commOrderSetting.SellLimitSlice.Amount/(multiplier*ltp));
                                if (quantity > minimumLotSize)
                                {
                                    return quantity - (quantity%minimumLotSize);
                                }
                            }
                            else if (commOrderSetting.SellLimitSlice.IsMultiple)
                            {
                                IOrderStockPrice orderQty =
                                    commOrderSetting.SellLimitSlice.OrderPriceCollection.FirstOrDefault(
                                        e =>
                                        e.HighPrice < ltp &&
                                        e.LowPrice >= ltp);

                                if (orderQty == null)
                                    return minimumLotSize;

                                return minimumLotSize*orderQty.Quantity;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(GeneralEvents.Reference,
                                                  "Error while calculating quantity. Function :GetCommQuantity(). Reason: ",
                                                  ex);
                    }


                    return minimumLotSize;
                }
            }

            return minimumLotSize;
        }

        public long GetEquityFutQuantity(decimal ltp, long minimumLotSize, Constants.OrderTradeType orderType)
        {
            if (equityFutOrderSetting == null)
                return minimumLotSize;

            switch (orderType)
            {
                case Constants.OrderTradeType.B:
                case Constants.OrderTradeType.BM:
                {
                    try
                    {
                        if (equityFutOrderSetting.LimitSlice.IsActive)
                        {
                            if (equityFutOrderSetting.LimitSlice.IsManual)
                                return equityFutOrderSetting.LimitSlice.Quantity*minimumLotSize;
                            else if (equityFutOrderSetting.LimitSlice.IsValue && minimumLotSize > 0 && ltp > 0)
                            {
                                var quantity =
                                    System.Convert.ToInt64((equityFutOrderSetting.LimitSlice.Amount/ltp));
                                if (quantity > minimumLotSize)
                                {
                                    return quantity - (quantity%minimumLotSize);
                                }
                            }
                            else if (equityFutOrderSetting.LimitSlice.IsMultiple && minimumLotSize > 0)
                            {
                                IOrderStockPrice orderQty =
                                    equityFutOrderSetting.LimitSlice.OrderPriceCollection.FirstOrDefault(
                                        e =>
                                        e.HighPrice < ltp &&
                                        e.LowPrice >= ltp);

                                if (orderQty == null)
                                    return minimumLotSize;

                                return minimumLotSize*orderQty.Quantity;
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
                case Constants.OrderTradeType.S:
                case Constants.OrderTradeType.SS:
                case Constants.OrderTradeType.SM:
                {
                    try
                    {
                        if (equityFutOrderSetting.SellLimitSlice.IsActive)
                        {
                            if (equityFutOrderSetting.SellLimitSlice.IsManual)
                                return equityFutOrderSetting.SellLimitSlice.Quantity*minimumLotSize;
                            else if (equityFutOrderSetting.SellLimitSlice.IsValue && minimumLotSize > 0 && ltp > 0)
                            {
                                var quantity =
                                    System.Convert.ToInt64(
                                        (equityFutOrderSetting.SellLimitSlice.Amount/ltp));
                                if (quantity > minimumLotSize)
                                {
                                    return quantity - (quantity%minimumLotSize);
                                }
                            }
                            else if (equityFutOrderSetting.SellLimitSlice.IsMultiple && minimumLotSize > 0)
                            {
                                IOrderStockPrice orderQty =
                                    equityFutOrderSetting.SellLimitSlice.OrderPriceCollection.FirstOrDefault(
                                        e =>
                                        e.HighPrice < ltp &&
                                        e.LowPrice >= ltp);

                                if (orderQty == null)
                                    return minimumLotSize;

                                return minimumLotSize*orderQty.Quantity;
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

            return minimumLotSize;
        }

        public long GetEquityOptQuantity(decimal ltp, long minimumLotSize, Constants.OrderTradeType orderType)
        {
            if (equityOptOrderSetting == null)
                return minimumLotSize;

            switch (orderType)
            {
                case Constants.OrderTradeType.B:
                case Constants.OrderTradeType.BM:
                {
                    try
                    {
                        if (equityOptOrderSetting.LimitSlice.IsActive)
                        {
                            if (equityOptOrderSetting.LimitSlice.IsManual)
                                return equityOptOrderSetting.LimitSlice.Quantity*minimumLotSize;
                            else if (equityOptOrderSetting.LimitSlice.IsValue && minimumLotSize > 0 && ltp > 0)
                            {
                                var quantity =
                                    System.Convert.ToInt64(
                                        (equityOptOrderSetting.LimitSlice.Amount/ltp));
                                if (quantity > minimumLotSize)
                                {
                                    return quantity - (quantity%minimumLotSize);
                                }
                            }
                            else if (equityOptOrderSetting.LimitSlice.IsMultiple && minimumLotSize > 0)
                            {
                                IOrderStockPrice orderQty =
                                    equityOptOrderSetting.LimitSlice.OrderPriceCollection.FirstOrDefault(
                                        e =>
                                        e.HighPrice < ltp &&
                                        e.LowPrice >= ltp);

                                if (orderQty == null)
                                    return minimumLotSize;

                                return minimumLotSize*orderQty.Quantity;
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

                case Constants.OrderTradeType.S:
                case Constants.OrderTradeType.SS:
                case Constants.OrderTradeType.SM:
                {
                    try
                    {
                        if (equityOptOrderSetting.SellLimitSlice.IsActive)
                        {
                            if (equityOptOrderSetting.SellLimitSlice.IsManual)
                                return equityOptOrderSetting.SellLimitSlice.Quantity*minimumLotSize;
                            else if (equityOptOrderSetting.SellLimitSlice.IsValue && minimumLotSize > 0 && ltp > 0)
                            {
                                var quantity =
                                    System.Convert.ToInt64(
                                        (equityOptOrderSetting.SellLimitSlice.Amount/ltp));
                                if (quantity > minimumLotSize)
                                {
                                    return quantity - (quantity%minimumLotSize);
                                }
                            }
                            else if (equityOptOrderSetting.SellLimitSlice.IsMultiple && minimumLotSize > 0)
                            {
                                IOrderStockPrice orderQty =
                                    equityOptOrderSetting.SellLimitSlice.OrderPriceCollection.FirstOrDefault(
                                        e =>
                                        e.HighPrice < ltp &&
                                        e.LowPrice >= ltp);

                                if (orderQty == null)
                                    return minimumLotSize;

                                return minimumLotSize*orderQty.Quantity;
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

            return minimumLotSize;
        }

        public long GetCurrFutQuantity(decimal ltp, object scripMaster, Constants.OrderTradeType orderType)
        {
            if (currFutOrderSetting == null)
                return 1;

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
                        if (currFutOrderSetting.LimitSlice.IsActive)
                        {
                            if (currFutOrderSetting.LimitSlice.IsManual)
                                return currFutOrderSetting.LimitSlice.Quantity;
                            else if (!(currFutOrderSetting.LimitSlice.IsValue && ltp > 0) && currFutOrderSetting.LimitSlice.IsMultiple)
                            {
                                IOrderStockPrice orderQty =
                                    currFutOrderSetting.LimitSlice.OrderPriceCollection.FirstOrDefault(
                                        e =>
                                        e.HighPrice < ltp &&
                                        e.LowPrice >= ltp);

                                if (orderQty == null)
                                    return 1;

                                return orderQty.Quantity;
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
                case Constants.OrderTradeType.S:
                case Constants.OrderTradeType.SS:
                case Constants.OrderTradeType.SM:
                {
                    try
                    {
                        if (currFutOrderSetting.SellLimitSlice.IsActive)
                        {
                            if (currFutOrderSetting.SellLimitSlice.IsManual)
                                return currFutOrderSetting.SellLimitSlice.Quantity;
                            else if (!(currFutOrderSetting.SellLimitSlice.IsValue && ltp > 0) && currFutOrderSetting.SellLimitSlice.IsMultiple)
                            {
                                IOrderStockPrice orderQty =
                                    currFutOrderSetting.SellLimitSlice.OrderPriceCollection.FirstOrDefault(
                                        e =>
                                        e.HighPrice < ltp &&
                                        e.LowPrice >= ltp);

                                if (orderQty == null)
                                    return 1;

                                return orderQty.Quantity;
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

            return 1;
        }

        public long GetCurrOptionQuantity(decimal ltp, object scripMaster, Constants.OrderTradeType orderType)
        {
            if (currOptOrderSetting == null)
                return 1;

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
                        if (currOptOrderSetting.LimitSlice.IsActive)
                        {
                            if (currOptOrderSetting.LimitSlice.IsManual)
                                return currOptOrderSetting.LimitSlice.Quantity;
                            else if (!(currOptOrderSetting.LimitSlice.IsValue && ltp > 0) && currOptOrderSetting.LimitSlice.IsMultiple)
                            {
                                IOrderStockPrice orderQty =
                                    currOptOrderSetting.LimitSlice.OrderPriceCollection.FirstOrDefault(
                                        e =>
                                        e.HighPrice < ltp &&
                                        e.LowPrice >= ltp);

                                if (orderQty == null)
                                    return 1;

                                return orderQty.Quantity;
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

                case Constants.OrderTradeType.S:
                case Constants.OrderTradeType.SS:
                case Constants.OrderTradeType.SM:
                {
                    try
                    {
                        if (currOptOrderSetting.SellLimitSlice.IsActive)
                        {
                            if (currOptOrderSetting.SellLimitSlice.IsManual)
                                return currOptOrderSetting.SellLimitSlice.Quantity;
                            else if (!(currOptOrderSetting.SellLimitSlice.IsValue && ltp > 0) && currOptOrderSetting.SellLimitSlice.IsMultiple)
                            {
                                IOrderStockPrice orderQty =
                                    currOptOrderSetting.SellLimitSlice.OrderPriceCollection.FirstOrDefault(
                                        e =>
                                        e.HighPrice < ltp &&
                                        e.LowPrice >= ltp);

                                if (orderQty == null)
                                    return 1;

                                return orderQty.Quantity;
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


            return 1;
        }

        #endregion

        #endregion

        #region UnSerialize Order Setting

        public void DeSerializeOrderSetting()
        {
            try
            {
                String profilePath = Constants.GetPelralixDataPath();
                if (!File.Exists(profilePath + Constants.PELRALIX_DATA_FOLDER + Constants.orderSettingfileName + CommunicationConstants.RmsEnv + Constants.OrderSettingsExtension))
                {
                    SetDefaultService();
                    return;
                }

                FileStream org = null;
                try
                {
                    org = new FileStream(profilePath + Constants.PELRALIX_DATA_FOLDER + Constants.orderSettingfileName + CommunicationConstants.RmsEnv + Constants.OrderSettingsExtension, FileMode.Open);
                    object[] orderSettingObject = (object[])(new BinaryFormatter().Deserialize(org));

                    equityOrderSetting = orderSettingObject[0] as IOrderSetting;
                    equityFutOrderSetting = orderSettingObject[1] as IOrderSetting;
                    equityOptOrderSetting = orderSettingObject[2] as IOrderSetting;
                    commOrderSetting = orderSettingObject[3] as IOrderSetting;
                    currFutOrderSetting = orderSettingObject[4] as IOrderSetting;
                    currOptOrderSetting = orderSettingObject[5] as IOrderSetting;
                    orderQtyIncrValue = orderSettingObject[6] as IOrderQtyIncreValue;

                    DisPlayOrderSettingLogger();
                    SetDefaultService();
                }
                catch (Exception ex)
                {
                    SetDefaultService();
                    ExceptionUtility.LogError(GeneralEvents.Reference, "Failed serialize Order Setting because of ", ex);
                }
                finally
                {
                    if (org != null)
                        org.Close();
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(GeneralEvents.Reference, "Failed serialize Order Setting because of ", ex);
            }
            finally
            {
                try
                {
                    if (equityOrderSetting != null)
                        GeneralEvents.Reference.Log(null, "EquityOrderSetting.MarketSlice.IsActive ::" + equityOrderSetting.MarketSlice.IsActive.ToString() + " |" + "EquityOrderSetting.LimitSlice.IsActive ::" + equityOrderSetting.LimitSlice.IsActive.ToString());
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
            try
            {
                if (equityOrderSetting == null) InitializeOrderSettings(Constants.SettingsExchanges.Equity);
                if (equityFutOrderSetting == null) InitializeOrderSettings(Constants.SettingsExchanges.EquityFutures);
                if (equityOptOrderSetting == null) InitializeOrderSettings(Constants.SettingsExchanges.EquityOptions);
                if (commOrderSetting == null) InitializeOrderSettings(Constants.SettingsExchanges.Commodities);
                if (currFutOrderSetting == null) InitializeOrderSettings(Constants.SettingsExchanges.CurrencyFutures);
                if (currOptOrderSetting == null) InitializeOrderSettings(Constants.SettingsExchanges.CurrencyOptions);
                if (orderQtyIncrValue == null) InitializeIncrValue();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(GeneralEvents.Reference, "Failed in order setting to deserialize", ex);
            }
        }

        #endregion

        #region Initialize Order Settings

        public void InitializeIncrValue()
        {
            orderQtyIncrValue = new OrderQtyIncrValue();
        }

        /// <summary>
        /// Default Order Setting
        /// </summary>
        public void InitializeOrderSettings(Constants.SettingsExchanges settingsExchanges)
        {
            try
            {
                switch (settingsExchanges)
                {
                    case Constants.SettingsExchanges.Equity:
                        equityOrderSetting = new OrderSetting();
                        equityOrderSetting.SetDefaultOrderSetting(settingsExchanges);
                        break;
                    case Constants.SettingsExchanges.EquityFutures:
                        equityFutOrderSetting = new OrderSetting();
                        equityFutOrderSetting.SetDefaultOrderSetting(settingsExchanges);
                        break;
                    case Constants.SettingsExchanges.EquityOptions:
                        equityOptOrderSetting = new OrderSetting();
                        equityOptOrderSetting.SetDefaultOrderSetting(settingsExchanges);
                        break;
                    case Constants.SettingsExchanges.Commodities:
                        commOrderSetting = new OrderSetting();
                        commOrderSetting.SetDefaultOrderSetting(settingsExchanges);
                        break;
                    case Constants.SettingsExchanges.CurrencyFutures:
                        currFutOrderSetting = new OrderSetting();
                        currFutOrderSetting.SetDefaultOrderSetting(settingsExchanges);
                        break;
                    case Constants.SettingsExchanges.CurrencyOptions:
                        currOptOrderSetting = new OrderSetting();
                        currOptOrderSetting.SetDefaultOrderSetting(settingsExchanges);
                        break;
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
            try
            {
                equityOrderSetting = new OrderSetting();
                equityOrderSetting.SetDefaultOrderSetting(Constants.SettingsExchanges.Equity);

                equityFutOrderSetting = new OrderSetting();
                equityFutOrderSetting.SetDefaultOrderSetting(Constants.SettingsExchanges.EquityFutures);

                equityOptOrderSetting = new OrderSetting();
                equityOptOrderSetting.SetDefaultOrderSetting(Constants.SettingsExchanges.EquityOptions);

                commOrderSetting = new OrderSetting();
                commOrderSetting.SetDefaultOrderSetting(Constants.SettingsExchanges.Commodities);

                currFutOrderSetting = new OrderSetting();
                currFutOrderSetting.SetDefaultOrderSetting(Constants.SettingsExchanges.CurrencyFutures);

                currOptOrderSetting = new OrderSetting();
                currOptOrderSetting.SetDefaultOrderSetting(Constants.SettingsExchanges.CurrencyOptions);

                orderQtyIncrValue = new OrderQtyIncrValue();
                orderQtyIncrValue.SetDefaultOrderSetting(Constants.SettingsExchanges.IncrementValue);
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
                ExceptionUtility.LogError(GeneralEvents.Reference,
                                          "Error while Displaying OrderSetting Logger. Function :DisPlayOrderSettingLogger(). Reason: ",
                                          ex);
            }
        }

        #endregion
    }
}
