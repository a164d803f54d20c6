/*
 * Holds the fields of a group alert as strings in a dictionary keyed by short codes, and the
 * properties read and write those entries. ToString joins every dictionary value into one
 * "$"-separated string, and gives the ToneKey entry a "*" prefix. The Header object is kept apart
 * from the dictionary, so it never appears in that string. An exception during serialization is
 * reported through GeneralEvents, and the method then returns an empty string.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.GraphSettings
{
  public partial class GroupAlertEntity
  {
    /// <summary>
    /// Maps each two-letter code to the value of one property, and ToString serializes the values
    /// from here.
    /// </summary>
    private Dictionary<string, string> dicAlertEntityNode;
    private OrderReportHeader header;
    /// <summary>
    /// Pre-adds fifteen codes with empty strings so that their getters work at once and each one
    /// adds a field to ToString even when unset.
    /// </summary>
    public GroupAlertEntity()
    {
      dicAlertEntityNode = new Dictionary<string, string>();
      dicAlertEntityNode.Add("LS", string.Empty);
      dicAlertEntityNode.Add("AT", string.Empty);
      dicAlertEntityNode.Add("CI", string.Empty);
      dicAlertEntityNode.Add("ED", string.Empty);
      dicAlertEntityNode.Add("AI", string.Empty);
      dicAlertEntityNode.Add("GK", string.Empty);
      dicAlertEntityNode.Add("TL", string.Empty);
      dicAlertEntityNode.Add("PC", string.Empty);
      dicAlertEntityNode.Add("TC", string.Empty);
      dicAlertEntityNode.Add("PR", string.Empty);
      dicAlertEntityNode.Add("SM", string.Empty);
      dicAlertEntityNode.Add("EM", string.Empty);
      dicAlertEntityNode.Add("RP", string.Empty);
      dicAlertEntityNode.Add("OS", string.Empty);
      dicAlertEntityNode.Add("VD", string.Empty);
    }
    public OrderReportHeader Header
    {
      get { return header; }
      set { header = value; }
    }
    public string LoginId
    {
      get { return dicAlertEntityNode["LS"]; }
      set { dicAlertEntityNode["LS"] = value; }
    }
    public string AlertType
    {
      get { return dicAlertEntityNode["AT"]; }
      set { dicAlertEntityNode["AT"] = value; }
    }
    public string CustomerId
    {
      get { return dicAlertEntityNode["CI"]; }
      set { dicAlertEntityNode["CI"] = value; }
    }
    public string ExchangeDateTime
    {
      get { return dicAlertEntityNode["ED"]; }
      set { dicAlertEntityNode["ED"] = value; }
    }
    //AlertID
    public string AlertID
    {
      get { return dicAlertEntityNode["AI"]; }
      set { dicAlertEntityNode["AI"] = value; }
    }
    public string GraphKey
    {
      get { return dicAlertEntityNode["GK"]; }
      set { dicAlertEntityNode["GK"] = value; }
    }
    public string Tools
    {
      get { return dicAlertEntityNode["TL"]; }
      set { dicAlertEntityNode["TL"] = value; }
    }
    public string PriceCondition
    {
      get { return dicAlertEntityNode["PC"]; }
      set { dicAlertEntityNode["PC"] = value; }
    }
    public string ToolsCondition
    {
      get { return dicAlertEntityNode["TC"]; }
      set { dicAlertEntityNode["TC"] = value; }
    }
    public string Percen
    {
      get { return dicAlertEntityNode["PR"]; }
      set { dicAlertEntityNode["PR"] = value; }
    }
    public string Sms
    {
      get { return dicAlertEntityNode["SM"]; }
      set { dicAlertEntityNode["SM"] = value; }
    }
    public string EmailId
    {
      get { return dicAlertEntityNode["EM"]; }
      set { dicAlertEntityNode["EM"] = value; }
    }
    /// <summary>
    /// "TK" is not pre-added, so reading ToneKey before it is set throws KeyNotFoundException. The
    /// setter's indexer adds the key.
    /// </summary>
    public string ToneKey
    {
      get { return dicAlertEntityNode["TK"]; }
      set { dicAlertEntityNode["TK"] = value; }
    }
    /// <summary>
    /// Like ToneKey, GroupName ("GN") and RMID ("RM") are absent until set. Once set, they add
    /// fields to ToString.
    /// </summary>
    public string GroupName
    {
      get { return dicAlertEntityNode["GN"]; }
      set { dicAlertEntityNode["GN"] = value; }
    }
    public string RMID
    {
      get { return dicAlertEntityNode["RM"]; }
      set { dicAlertEntityNode["RM"] = value; }
    }
     public string RsPerc
    {
      get { return dicAlertEntityNode["RP"]; }
      set { dicAlertEntityNode["RP"] = value; }
    }
    public string OrderWndSetting
    {
      get { return dicAlertEntityNode["OS"]; }
      set { dicAlertEntityNode["OS"] = value; }
    }
    public string ValidatyDate
    {
      get { return dicAlertEntityNode["VD"]; }
      set { dicAlertEntityNode["VD"] = value; }
    }
    public override string ToString()
    {
      StringBuilder stringBuilder = new StringBuilder();
      string returnString = string.Empty;
      try
      {
        // Walks the entries in the dictionary's enumeration order and appends each value followed
        // by "$". A null value appends nothing but still gets its separator.
        foreach (var item in dicAlertEntityNode)
        {
          // The tone key is appended as "*value$", but only when its value is non-null.
          if (item.Key == "TK")
          {
            if (item.Value == null)
              returnString = stringBuilder.ToString();
            else
              returnString = stringBuilder.Append("*").Append(item.Value).Append("$").ToString();
          }
          else
            stringBuilder.Append(item.Value).Append("$");
        }
        // Drops the final "$". For example, with LoginId "u1", AlertType "P" and the other
        // thirteen pre-added values empty, the builder holds "u1$P$" plus thirteen "$", and the
        // result is "u1$P" followed by twelve "$".
        returnString = stringBuilder.ToString().Remove(stringBuilder.ToString().Length - 1, 1) + "" + "";
        stringBuilder.Remove(0, stringBuilder.Length);
      }
      catch (Exception exp)
      {
        // Failures are reported with a null sender, and callers get an empty string rather than an
        // exception.
        GeneralEvents.Reference.OnExceptionOccured(null, exp.ToString());
        return string.Empty;
      }
      return returnString;
    }
  }
}
