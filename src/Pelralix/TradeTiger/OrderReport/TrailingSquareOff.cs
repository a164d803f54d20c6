/*
 * Turns one selected report row into a market order on the side opposite to the row's quantity and
 * passes it to a pop-up handler. Before calling Execute, a caller sets RptName, RowData and Del,
 * and for PositionSummary rows also CustomerID and S2kID. Execute builds the order through
 * CreateOrder and invokes Del with OrderInvoke.Manual only when an order came back. sqOffType,
 * fixed at construction, can override the row's exchange.
 */
namespace Pelralix.TradeTiger.OrderReport
{
  using System;
  using System.Data;
  using System.Linq;
  using Global;
  using OrderServices;
  using Tools;

  public partial class TrailingSquareOff : IExecute
  {
    /// <summary>
    /// Receives a (true, message, null) tuple when CreateOrder rejects an MTF product; if it is
    /// left null, the rejection is silent.
    /// </summary>
    public Action<Tuple<bool, string, IOrder>> OnErrorOrder;

    private OnPopUpOrderHandler onPopUpOrderHandler;

    private ReportOptions sqOffType;

    private ReportsName rptName;

    private DataRow rowData;

    private string customerId;

    private string s2kId;

    public TrailingSquareOff(ReportOptions sqOffType)
    {
      this.sqOffType = sqOffType;
    }

    public OnPopUpOrderHandler Del
    {
      get
      {
        return this.onPopUpOrderHandler;
      }

      set
      {
        this.onPopUpOrderHandler = value;
      }
    }

    public ReportOptions rptCommand
    {
      get
      {
        return this.sqOffType;
      }
    }

    public ReportsName RptName
    {
      get
      {
        return this.rptName;
      }

      set
      {
        this.rptName = value;
      }
    }

    public DataRow RowData
    {
      get
      {
        return this.rowData;
      }

      set
      {
        this.rowData = value;
      }
    }

    public string CustomerID
    {
      get
      {
        return this.customerId;
      }

      set
      {
        this.customerId = value;
      }
    }

    public string S2kID
    {
      get
      {
        return this.s2kId;
      }

      set
      {
        this.s2kId = value;
      }
    }

    public void Execute()
    {
      var order = this.CreateOrder(this.RowData);
      if (order != null)
      {
        // Del is called without a null check, so it must be assigned before Execute whenever
        // CreateOrder can return an order.
        this.Del(order, OrderInvoke.Manual);
      }
    }

    public delegate void OnPopUpOrderHandler(IOrder order, OrderInvoke orderInvoke = OrderInvoke.Manual);

    /// <summary>
    /// Returns null when the row is rejected or when an exception occurs before the order object
    /// exists; an exception after OrderFactory returns yields the partly filled order, since the
    /// catch returns newOrder.
    /// </summary>
    private IOrder CreateOrder(DataRow Row)
    {
      IOrder newOrder = null;

      try
      {
        Exchange exch = Utility.GetExchangeByCode(Row[ReportColumnIndex.Exchange].ToString());
        ProductType productType = ProductType.Cash;

        // For these two reports the option overrides the row's exchange: BackToPOSOL forces BSE,
        // BackToPOSOM forces NSE, and any other option keeps the parsed exchange.
        if (this.RptName == ReportsName.PositionSummary || this.RptName == ReportsName.AtYourBestEquity)
        {
            if (this.sqOffType == ReportOptions.BackToPOSOL)
            {
                exch = Exchange.BSE;
            }
            else if (this.sqOffType == ReportOptions.BackToPOSOM)
            {
                exch = Exchange.NSE;
            }
        }

        // Product type is read from the row only for PositionSummary; other reports keep Cash.
        if (this.RptName == ReportsName.PositionSummary)
        {
            productType = Utility.GetProductType(Row[ReportColumnIndex.Productid].ToString(), exch, false);

            if (productType == ProductType.MTFCNC || productType == ProductType.MTFMIS)
            {
                Tuple<bool, string, IOrder> result = Tuple.Create(true, Strings.Revoke + " " + productType.ToString() + " Orders cant place from here. Use Margin Modified.", (IOrder)null);
                if (this.OnErrorOrder != null)
                {
                    this.OnErrorOrder(result);
                }

                return newOrder;
            }
        }

        newOrder = OrderFactory.GetOrderObject(exch, AdvOrderType.Market, null, productType);
        int qty = 0;

        // Quantity is stored unsigned and its sign picks the side: a row quantity of -25 gives a
        // Buy of 25, 40 gives a Sell of 40, and 0 gives a Buy with quantity 0.
        if (this.RptName == ReportsName.PositionSummary)
        {
            newOrder.SetScripName(Row[ReportColumnIndex.ScripCode].ToString());
            newOrder.CustomerID = this.CustomerID;
            newOrder.S2kID = this.S2kID;
            qty = Utility.ToInteger(Row[ReportColumnIndex.Qty].ToString());
            newOrder.Quantity = Math.Abs(qty);

            if (qty > 0)
            {
                newOrder.BuySell = BuySellType.Sell;
            }
            else
            {
                newOrder.BuySell = BuySellType.Buy;
            }

            if (!string.IsNullOrEmpty(Row[ReportColumnIndex.EqAvgPrice].ToString()))
            {
                newOrder.AvgPrice = Utility.ToInteger(Row[ReportColumnIndex.EqAvgPrice].ToString());
            }
        }
        else
        {
            // Other reports take CustomerID and S2kID from the row itself rather than from this
            // object's properties, and use DpQty for the quantity.
            newOrder.SetScripName(Row[ReportColumnIndex.SecurityName].ToString());
            newOrder.BuySell = BuySellType.Sell;
            newOrder.CustomerID = Row[ReportColumnIndex.CustomerID].ToString();
            newOrder.S2kID = Row[ReportColumnIndex.S2kID].ToString();
            qty = Utility.ToInteger(Row[ReportColumnIndex.DpQty].ToString());
            newOrder.Quantity = Math.Abs(qty);
            if (qty > 0)
            {
                newOrder.BuySell = BuySellType.Sell;
            }
            else
            {
                newOrder.BuySell = BuySellType.Buy;
            }
        }

        return newOrder;
      }
      catch (Exception ex)
      {
        // The exception is logged and swallowed, so the caller learns of it only through the
        // return value.
        GeneralEvents.Reference.LogError("CreateOrder Exception ", ex.ToString());
        return newOrder;
      }
    }
  }
}
