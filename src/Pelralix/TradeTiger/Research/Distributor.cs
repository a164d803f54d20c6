/*
 * Routes research feed messages to their handlers on a dedicated background thread. Producers put
 * object arrays whose first element is a feed-type tag onto the public queue. The Distributing
 * loop reads each item and passes it on to the call feed, order book or research order entry queue
 * according to that tag. Order events from the call feed and order book are re-raised through this
 * class's OnOrder and OnBulkOrder events, which the constructor wires before the thread starts.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Research
{
  public class Distributor
  {
    private Thread distributor;
    /// <summary>
    /// Entry point for producers; each item must be an object[] whose first element is the tag.
    /// </summary>
    public CQueue<object> queue = new CQueue<object>("ResearchFeed");
    #region Event Handlers

    /// <summary>
    /// Downstream components, each consuming from its own queue.
    /// </summary>
    CResearchCallFeed oCResearchCallFeed = new CResearchCallFeed();
    COrderBook oCOrderBook = new COrderBook();
    CResearchOrderEntry oCResearchOrderEntry = new CResearchOrderEntry();

    public delegate void OnBulkOrderHandler(OrderInfo orderInfo, List<OrderInfo> OrderInfoList, bool isSqrOff);

    public event OnBulkOrderHandler OnBulkOrder;

    private void FireOnBulkOrder(OrderInfo orderInfo, List<OrderInfo> OrderInfoList, bool isSqrOff)
    {
      if (OnBulkOrder != null)
      {
        this.OnBulkOrder(orderInfo, OrderInfoList, isSqrOff);
      }
    }

    public delegate void OnOrderHandler(OrderInfo orderInfo, Constants.MarketWatchAction mktAction);

    public event OnOrderHandler OnOrder;

    private void FireOnOrder(OrderInfo orderInfo, Constants.MarketWatchAction mktAction)
    {
      if (OnOrder != null)
      {
        this.OnOrder(orderInfo, mktAction);
      }
    }

    public delegate void OnOpenUserSettingsHandler();

    public event OnOpenUserSettingsHandler OnOpenUserSettings;

    private void FireOnOpenUserSettings()
    {
      if (OnOpenUserSettings != null)
      {
        this.OnOpenUserSettings();
      }
    }
    #endregion Event Handlers

    public Distributor()
    {
      try
      {
        // Subscribing before Start ensures no event raised by these components is missed.
        oCResearchCallFeed.OnOrder += FireOnOrder;
        oCOrderBook.OnOrder += FireOnOrder;
        oCOrderBook.OnBulkOrder += FireOnBulkOrder;

        distributor = new Thread(Distributing);
        distributor.SetApartmentState(ApartmentState.STA);
        // A background thread does not keep the process alive on exit.
        distributor.IsBackground = true;
        distributor.Name = "ResearchFeed";
        distributor.Start();
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.OnTradeException(this, "Exception @Distributor : in Research " + ex.Message + Environment.NewLine + ex.StackTrace);
      }
    }

    private void Distributing()
    {
      while (true)
      {
        try
        {
          object _item = queue.Dequeue();
          // A non-array item or an empty array throws here, is logged below, and the loop moves
          // on.
          object[] arrMsg = (object[])_item;

          string sFeedType = Convert.ToString(arrMsg[0]);

          // Tags not listed here are dropped without notice.
          switch (sFeedType)
          {
            case "msg_resadd~":
            case "msg_resupd~": //Update LTP
            case "msg_resclose~":
              {
                oCResearchCallFeed.queue.Enqueue(_item);
              }
              break;
            case "order_book~":
            case "equity_portfolio~":
              {
                oCOrderBook.queue.Enqueue(_item);
              }
              break;
            case "research_order~":
              {
                oCResearchOrderEntry.queue.Enqueue(_item);
              }
              break;
          }
          // User settings go to the call feed first, then the order book's research orders are
          // removed, then order entry is notified, with a 150 ms pause between steps.
          if (sFeedType == "user_settings~")
          {
            arrMsg[0] = "user_settings~";
            oCResearchCallFeed.queue.Enqueue(arrMsg);
            Thread.Sleep(150);
            oCOrderBook.RemoveResearchOrders();
            Thread.Sleep(150);
            oCResearchOrderEntry.queue.Enqueue(arrMsg);
          }
        }
        catch (ThreadAbortException)
        {
          GeneralEvents.Reference.OnTradeException(null, "Research Distributor Thread Aborted");
        }
        catch (Exception ex)
        {
          GeneralEvents.Reference.OnTradeException(this, "Research Distributor Loop : " + ex.Message + Environment.NewLine + ex.StackTrace);
        }
      }
    }
  }
}
