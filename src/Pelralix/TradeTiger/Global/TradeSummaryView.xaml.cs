/*
 * Builds an admin report request from eight fields keyed by names from Global.G, each seeded empty
 * so that every property can read its field at once. ToString turns the fields into one request
 * string: the type's full name, then key/value pairs, then the filter in its own form, then a
 * closing semicolon separator. Header is not part of that string.
 */
namespace Pelralix.TradeTiger.Global
{
  using DevExpress.Xpf.Grid;
  using System;
  using System.Collections.Generic;
  using System.IO.Compression;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using System.Text;
  using System.Windows;
  using System.Windows.Markup;
  using Global = Pelralix.TradeTiger.Global.Utility;

  public class AdminReportRequest
  {
    private Dictionary<string, string> dict;

    public AdminReportRequest()
    {
      this.dict = new Dictionary<string, string>();
      this.dict.Add(Global.G("AdminReportRequest.AdminID"), string.Empty);
      this.dict.Add(Global.G("AdminReportRequest.LoginID"), string.Empty);
      this.dict.Add(Global.G("AdminReportRequest.CustomerID"), string.Empty);
      this.dict.Add(Global.G("AdminReportRequest.ExchangeCode"), string.Empty);
      this.dict.Add(Global.G("AdminReportRequest.DateTime"), string.Empty);
      this.dict.Add(Global.G("AdminReportRequest.ScripCode"), string.Empty);
      this.dict.Add(Global.G("AdminReportRequest.Type"), string.Empty);
      this.dict.Add(Global.G("AdminReportRequest.Filter"), string.Empty);
    }

    public OrderReportHeader Header { get; set; }

    public string AdminID
    {
      get { return this.dict[Global.G("AdminReportRequest.AdminID")]; }
      set { this.dict[Global.G("AdminReportRequest.AdminID")] = value; }
    }

    public string LoginID
    {
      get { return this.dict[Global.G("AdminReportRequest.LoginID")]; }
      set { this.dict[Global.G("AdminReportRequest.LoginID")] = value; }
    }

    public string CustomerID
    {
      get { return this.dict[Global.G("AdminReportRequest.CustomerID")]; }
      set { this.dict[Global.G("AdminReportRequest.CustomerID")] = value; }
    }

    public string ExchangeCode
    {
      get { return this.dict[Global.G("AdminReportRequest.ExchangeCode")]; }
      set { this.dict[Global.G("AdminReportRequest.ExchangeCode")] = value; }
    }

    public string DateTime
    {
      get { return this.dict[Global.G("AdminReportRequest.DateTime")]; }
      set { this.dict[Global.G("AdminReportRequest.DateTime")] = value; }
    }

    public string ScripCode
    {
      get { return this.dict[Global.G("AdminReportRequest.ScripCode")]; }
      set { this.dict[Global.G("AdminReportRequest.ScripCode")] = value; }
    }

    public string Type
    {
      get { return this.dict[Global.G("AdminReportRequest.Type")]; }
      set { this.dict[Global.G("AdminReportRequest.Type")] = value; }
    }

    public string Filter
    {
      get { return this.dict[Global.G("AdminReportRequest.Filter")]; }
      set { this.dict[Global.G("AdminReportRequest.Filter")] = value; }
    }

    /// <summary>
    /// Example: with AdminID "A1" and an empty Filter, the result is the full type name followed
    /// directly by the AdminID key, the EqualSeparator value, "A1" and the TildaSeparator value,
    /// then the same form for the six other keys, then the SemicolonSeparator value.
    /// </summary>
    public override string ToString()
    {
      StringBuilder ordersValuesBuilder = new StringBuilder();
      string orderValues = string.Empty;

      try
      {
        ordersValuesBuilder.Append(this.GetType().ToString());
        foreach (KeyValuePair<string, string> item in this.dict)
        {
          // orderValues is assigned only here, so the result holds what was built by the time
          // Filter is reached; Filter is seeded last, so under insertion-order enumeration every
          // other pair is included, and any pair enumerated after it would be left out.
          if (item.Key.Equals(Global.G("AdminReportRequest.Filter")))
          {
            // An empty or null filter adds nothing; a set one is appended as the DollarSeparator
            // value, the filter and the TildaSeparator value, with no key name.
            if (string.IsNullOrEmpty(item.Value))
            {
              orderValues = ordersValuesBuilder.ToString();
            }
            else
            {
              orderValues = ordersValuesBuilder.Append(Global.G("AdminReportRequest.DollarSeparator")).Append(item.Value).Append(Global.G("AdminReportRequest.TildaSeparator")).ToString();
            }
          }
          else
          {
            ordersValuesBuilder.Append(item.Key + Global.G("AdminReportRequest.EqualSeparator") + item.Value + Global.G("AdminReportRequest.TildaSeparator"));
          }
        }

        orderValues = orderValues + Global.G("AdminReportRequest.SemicolonSeparator");
        ordersValuesBuilder.Remove(0, ordersValuesBuilder.Length);
        return orderValues;
      }
      catch (Exception ex)
      {
        // On failure the error is logged and an empty string is returned, without the closing
        // separator.
        GeneralEvents.Reference.WriteLog(null, ex.ToString());
        return string.Empty;
      }
    }
  }
}
