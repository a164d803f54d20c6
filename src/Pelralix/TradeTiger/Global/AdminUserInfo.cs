/*
 * Holds a user's profile as string entries in one dictionary; each property reads or writes the
 * entry under a key name from Global.G or under a literal KYC/Fatca key. The parameterless
 * constructor seeds every key with an empty string. The string constructor fills only the keys
 * found in a pipe-separated list of key=value items, then builds DisplayName. Getters that index
 * the dictionary directly throw KeyNotFoundException for a key the parsed text lacked, while the
 * KYC and flag getters check first and return a fallback. ToString writes the entries back out as
 * separated key/value text.
 */
namespace Pelralix.TradeTiger.Global
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;
  using Global = Pelralix.TradeTiger.Global.Utility;

  [Serializable]
  public partial class AdminUserInfo
  {
    Dictionary<string, string> data = new Dictionary<string, string>();
    /// <summary>
    /// Seeding every key lets the directly indexing getters work on a fresh instance;
    /// Dictionary.Add throws ArgumentException if two G lookups return the same name.
    /// </summary>
    public AdminUserInfo()
    {
      this.data = new Dictionary<string, string>();
      this.data.Add(Global.G("AdminUserInfo.ReqNo"), string.Empty);
      this.data.Add(Global.G("AdminUserInfo.CustomerID"), string.Empty);
      this.data.Add(Global.G("AdminUserInfo.CustomerName"), string.Empty);
      this.data.Add(Global.G("AdminUserInfo.S2KID"), string.Empty);
      this.data.Add(Global.G("AdminUserInfo.LoginID"), string.Empty);
      this.data.Add(Global.G("AdminUserInfo.ErrorStatus"), string.Empty);
      this.data.Add(Global.G("AdminUserInfo.ErrorMsg"), string.Empty);
      this.data.Add(Global.G("AdminUserInfo.EqGroupId"), string.Empty);
      this.data.Add(Global.G("AdminUserInfo.AadharFlag"), string.Empty);
      this.data.Add(Global.G("AdminUserInfo.EMFFlag"), string.Empty);
      this.data.Add("KYC_INDICATOR", string.Empty);
      this.data.Add("KYC_LINK", string.Empty);
      this.data.Add("KYC_STATUS", string.Empty);
      this.data.Add("KYC_RECT_DUE_DATE", string.Empty);
      this.data.Add("KYC_RECT_GRACE_DATE", string.Empty);
      this.data.Add("KYC_UNIQUE_ID", string.Empty);
      this.data.Add("FatcaStatus", string.Empty);
    }

    public AdminUserInfo(string param)
    {
      // This Split is outside the try, so a null argument throws out of the constructor instead of
      // being logged.
      string[] prams = param.Split('|');
      this.data = new Dictionary<string, string>();

      this.IsParsed = false;
      foreach (string item in prams)
      {
        try
        {
          // Items without the separator token, such as an empty segment from a trailing '|', are
          // skipped and leave IsParsed unchanged.
          if (item.Contains(Global.G("AdminUserInfo.EqualSeparator")))
          {
            // The split is on a literal '=', so an item "K=a=b" keeps only "a" as its value; an
            // item that passes the check but holds no '=' fails at prm[1] and lands in the catch.
            string[] prm = item.Split('=');
            // A key repeated in the input makes Add throw, which also ends parsing at that item.
            this.data.Add(prm[0].ToString(), prm[1].ToString());
            this.IsParsed = true;
          }
        }
        catch (Exception ex)
        {
          // After a failure the loop stops and IsParsed is false, but the pairs added before the
          // bad item stay in data.
          GeneralEvents.Reference.WriteLog(null, ex.ToString());
          this.IsParsed = false;
          break;
        }
      }

      // This runs even when parsing failed. This constructor seeds no defaults, so DisplayName
      // is left unset if CustomerName, LoginID or S2KID was absent.
      if (this.data.ContainsKey(Global.G("AdminUserInfo.CustomerName")) && this.data.ContainsKey(Global.G("AdminUserInfo.LoginID")) && this.data.ContainsKey(Global.G("AdminUserInfo.S2KID")))
        this.DisplayName = this.FillDisplayNameAndProductServiceID(this.CustomerName) + "," + this.LoginID + "," + this.S2KID;
    }

    /// <summary>
    /// Ends true only if at least one pair was added and no item threw; input with no pairs leaves
    /// it false.
    /// </summary>
    public bool IsParsed { get; set; }

    /// <summary>
    /// On a parsed instance, this getter and the other directly indexed getters throw
    /// KeyNotFoundException when the text lacked the key; the setters add a missing key instead.
    /// </summary>
    public string ReqNo
    {
      get { return this.data[Global.G("AdminUserInfo.ReqNo")]; }
      set { this.data[Global.G("AdminUserInfo.ReqNo")] = value; }
    }

    public string CustomerID
    {
      get { return this.data[Global.G("AdminUserInfo.CustomerID")]; }
      set { this.data[Global.G("AdminUserInfo.CustomerID")] = value; }
    }

    /// <summary>
    /// These are aliases, so writing any of them changes the CustomerID or CustomerName entry.
    /// </summary>
    public string UserId { get { return CustomerID; } set { CustomerID = value; } }
    public string UserID { get { return CustomerID; } set { CustomerID = value; } }
    public string UserName { get { return CustomerName; } set { CustomerName = value; } }

    public string CustomerName
    {
      get { return this.data[Global.G("AdminUserInfo.CustomerName")]; }
      set { this.data[Global.G("AdminUserInfo.CustomerName")] = value; }
    }

    public string S2KID
    {
      get { return this.data[Global.G("AdminUserInfo.S2KID")]; }
      set { this.data[Global.G("AdminUserInfo.S2KID")] = value; }
    }

    public string LoginID
    {
      get { return this.data[Global.G("AdminUserInfo.LoginID")]; }
      set { this.data[Global.G("AdminUserInfo.LoginID")] = value; }
    }

    /// <summary>The client's relationship manager and its client type, which the API layer's navigation check reads (TTServer); empty until set.</summary>
    public string RMCode { get; set; }

    public string Type { get; set; }

    public string ErrorStatus
    {
      get { return this.data[Global.G("AdminUserInfo.ErrorStatus")]; }
      set { this.data[Global.G("AdminUserInfo.ErrorStatus")] = value; }
    }

    public string ErrorMsg
    {
      get { return this.data[Global.G("AdminUserInfo.ErrorMsg")]; }
      set { this.data[Global.G("AdminUserInfo.ErrorMsg")] = value; }
    }

    public string EqGroupId
    {
      get { return this.data[Global.G("AdminUserInfo.EqGroupId")]; }
      set { this.data[Global.G("AdminUserInfo.EqGroupId")] = value; }
    }

    public string AadharFlag
    {
      get { return this.data[Global.G("AdminUserInfo.AadharFlag")]; }
      set { this.data[Global.G("AdminUserInfo.AadharFlag")] = value; }
    }

    /// <summary>
    /// True only when the EMF entry equals the G("AdminUserInfo.YSeparator") value exactly; a
    /// missing entry gives false.
    /// </summary>
    public bool IsEMFStatus
    {
      get
      {
        if (this.data.ContainsKey(Global.G("AdminUserInfo.EMFFlag")))
        {
          if (this.data[Global.G("AdminUserInfo.EMFFlag")].Equals(Global.G("AdminUserInfo.YSeparator")))
            return true;

          return false;
        }

        return false;
      }
    }

    public string DisplayName { get; set; }

    public int DisplayIndex { get; set; }

    public string ProductServiceID { get; set; }

    /// <summary>
    /// A missing key yields the G("AdminUserInfo.InitialValue") fallback for the indicator, link
    /// and status, while the two date getters and the unique ID getter return null instead.
    /// </summary>
    public string KYC_INDICATOR
    {
      get
      {
        if (!this.data.ContainsKey("KYC_INDICATOR") == true)
          return Global.G("AdminUserInfo.InitialValue");

        return this.data["KYC_INDICATOR"];
      }
      set { this.data["KYC_INDICATOR"] = value; }
    }

    public string KYC_LINK
    {
      get
      {
        if (!this.data.ContainsKey("KYC_LINK"))
          return Global.G("AdminUserInfo.InitialValue");

        return this.data["KYC_LINK"];
      }
      set { this.data["KYC_LINK"] = value; }
    }

    public string KYC_STATUS
    {
      get
      {
        if (!this.data.ContainsKey("KYC_STATUS"))
          return Global.G("AdminUserInfo.InitialValue");

        return this.data["KYC_STATUS"];
      }
      set { this.data["KYC_STATUS"] = value; }
    }

    public string KYC_RECT_DUE_DATE
    {
      get
      {
        if (!this.data.ContainsKey("KYC_RECT_DUE_DATE"))
          return null;

        return this.data["KYC_RECT_DUE_DATE"];
      }
      set { this.data["KYC_RECT_DUE_DATE"] = value; }
    }

    public string KYC_RECT_GRACE_DATE
    {
      get
      {
        if (!this.data.ContainsKey("KYC_RECT_GRACE_DATE"))
          return null;

        return this.data["KYC_RECT_GRACE_DATE"];
      }
      set { this.data["KYC_RECT_GRACE_DATE"] = value; }
    }

    public string KYC_UNIQUE_ID
    {
      get
      {
        if (!this.data.ContainsKey("KYC_UNIQUE_ID"))
          return null;

        return this.data["KYC_UNIQUE_ID"];
      }
      set { this.data["KYC_UNIQUE_ID"] = value; }
    }

    /// <summary>
    /// Only the exact, case-sensitive "Y" turns the message on; a missing entry or any other value,
    /// including "y", gives false.
    /// </summary>
    public bool IsShowFatcaMsg
    {
      get
      {
        if (!this.data.ContainsKey("FatcaStatus"))
          return false;

        if (!this.data["FatcaStatus"].Equals("Y"))
            return false;

        return true;
      }
    }

    /// <summary>
    /// Each entry is written as key, EqualSeparator value, entry value and TildaSeparator value, in
    /// enumeration order, so the last entry also ends with the separator; an empty dictionary gives
    /// an empty string.
    /// </summary>
    public override string ToString()
    {
      StringBuilder ordersValuesBuilder = new StringBuilder();
      string orderValues = string.Empty;

      try
      {
        foreach (KeyValuePair<string, string> item in this.data)
        {
          ordersValuesBuilder.Append(item.Key + Global.G("AdminUserInfo.EqualSeparator") + item.Value + Global.G("AdminUserInfo.TildaSeparator"));
        }
        orderValues = ordersValuesBuilder.ToString();
        ordersValuesBuilder.Remove(0, ordersValuesBuilder.Length);
        return orderValues;
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.WriteLog(null, ex.ToString());
        return "";
      }
    }

    /// <summary>
    /// Replace swaps every "(" for "," in one pass, so the recursive call only finds none left and
    /// returns; for example, "ABC (X1)" becomes "ABC ,X1)" with the ")" kept.
    /// </summary>
    private string FillDisplayNameAndProductServiceID(string DisplayName)
    {
      if (DisplayName.IndexOf("(") < 0)
      {
        return DisplayName;
      }

      string dn = DisplayName.Replace("(", ",");
      return this.FillDisplayNameAndProductServiceID(dn);
    }
  }
}
