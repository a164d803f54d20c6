/*
 * Keeps every alert in one static observable collection shared by all callers. AddAlert splits
 * each incoming record into fields, builds an AlertList from fixed field positions and appends it,
 * then raises OnAddAlert. The GetAlert overloads filter that same collection by graph key alone or
 * by graph and tool key.
 */
namespace Pelralix.TradeTiger.Global
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;

  public class AlertHolder
  {
    private AlertHolder()
    {
    }

    private static AlertHolder alertHolder = new AlertHolder();

    public AlertHolder Reference
    {
      get { return alertHolder; }
    }

    private static ObservableCollectionEx<AlertList> alertHolderData = new ObservableCollectionEx<AlertList>();

    private static int orderid = 1;

    public static event AddAlertHandler OnAddAlert;
    public static void AddAlert(string reqID, string[] alertdata)
    {
      string graphKey = string.Empty;

      foreach (string item in alertdata)
      {
        // ToArray turns the G separator string into a char array, so each of its characters splits
        // the record; a record needs at least 18 fields because index 17 is read.
        var d = item.Split(Global.G("AlertHolder.Separator").ToArray());
        // Overwritten for each record, so the event reports the last record's graph key.
        graphKey = d[1];

        AlertList alert = new AlertList();
        alert.IsTriggered = false;
        alert.AlertType = d[0];
        alert.Id = reqID;
        alert.Price = Convert.ToInt32(d[3]);
        alert.Value = Global.GetAbsolutePriceValue(d[5]);
        alert.ToolCondition = Global.GetConstantDisplayString((Constants.ToolsCondition)Convert.ToInt32(d[4]));
        alert.PriceCondition = Global.GetConstantDisplayString((Constants.PriceCondition)Convert.ToInt32(d[3]));
        alert.ToolValue = d[5];
        alert.ToolConditionValue = Convert.ToInt32(d[4]);
        alert.OrderID = Global.IncrementInt(ref orderid);
        alert.Message = d[15];
        alert.Recipient = d[16];
        alert.Subject = d[17];
        alert.GraphKey = graphKey;
        alert.ToolKey = d[2];

        // A field that Global.ParseInt reads as 0 leaves ExpiryTime, or Quantity below, null.
        if (Global.ParseInt(d[14]) != 0)
        {
          alert.ExpiryTime = new Nullable<DateTime>(Global.ParseDateTime(d[14], new CultureInfo(Global.G("AlertHolder.CultureName")).DateTimeFormat));
        }

        if (Global.ParseInt(d[13]) != 0)
        {
          alert.Quantity = new Nullable<decimal>(Global.GetAbsolutePriceValue(d[13]));
        }

        alertHolderData.Add(alert);
      }

      // Handlers receive the whole collection, not only this call's alerts; a record that throws
      // stops the loop before this point, leaving earlier records stored but not announced.
      if (OnAddAlert != null)
      {
        OnAddAlert(graphKey, alertHolderData.AsEnumerable());
      }
    }

    public static void ModifyAlert(string data)
    {
    }

    public static void RemoveAlert(string data)
    {
      bool b = alertHolderData.Remove(new AlertList());
    }

    public static IEnumerable<AlertList> GetAlert(GraphKey graphKey)
    {
      // The parallel query is deferred, so it reflects the collection when enumerated; the key is
      // compared with graphKey.ToString().
      return alertHolderData.AsParallel().Where(e => string.Equals(e.GraphKey, graphKey.ToString()));
    }

    public static IEnumerable<AlertList> GetAlert(string graphKey, string toolKey)
    {
      return alertHolderData.AsParallel().Where(e => string.Equals(e.ToolKey, toolKey)
                                        && string.Equals(e.GraphKey, graphKey));
    }

    public delegate void AddAlertHandler(string graphKey, IEnumerable<AlertList> addAlerts);
  }
}
