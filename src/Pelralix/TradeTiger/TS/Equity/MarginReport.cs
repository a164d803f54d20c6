namespace Pelralix.TradeTiger.TS.Equity
{
    //--------------------------------------------------------------------------------------------------//
    //  Revision     :  1-- Created  06/05/2013 
    //--------------------------------------------------------------------------------------------------//

    using System;
    using System.Linq;
    using System.Text;
    using System.Collections.Generic;

    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// Account margin summary kept as a string-keyed map that mirrors the back end's pipe-separated
    /// key=value message.
    /// </summary>
    public class MarginReport
    {
        #region members

        private bool _IsParsed;
        /// <summary>
        /// The field is public, so callers can add or remove keys directly. Removing a seeded key
        /// makes the matching property throw, and ToString writes whatever keys are present.
        /// </summary>
        public Dictionary<string, string> Data;

        #endregion members

        #region constructor

        //----------------------------------------------//
        // Function Comment : Default Constructor
        //----------------------------------------------//

        public MarginReport()
        {
            Initialize();
        }

        //----------------------------------------------//
        // Function Comment : Parameterized Constructor
        //----------------------------------------------//

        public MarginReport(string param)
        {
            // Splitting happens before Initialize, so a null param throws before any state is set.
            var ilist = param.Split(Constants.PipeCharArray);
            // Unlike the other message types, this seeds every known key before parsing. A message
            // that omits a field still leaves the getter readable, returning the seeded default.
            Initialize();
            // IsParsed turns true only after at least one key=value piece is stored. Seeded
            // defaults alone do not count.
            IsParsed = false;
            foreach (var s in ilist)
            {
                try
                {
                    // Pieces without the separator, such as the empty piece after a trailing pipe,
                    // are skipped.
                    if (s.Contains(Constants.TagValueSeperator))
                    {
                        switch (s)
                        {
                            default:
                                var split = s.Split(Constants.TagValueSplitChar);
                                // Unknown keys from the message are added alongside the seeded
                                // ones and are written back out by ToString.
                                Data[split[Constants.IntZero].ToString()] = split[Constants.IntOne].ToString();
                                IsParsed = true;
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failing piece stops parsing and marks the object unparsed. Seeded values
                    // and pieces parsed before it remain.
                    IsParsed = false;
                    break;
                }
            }
        }

        #endregion constructor

        #region properties

        //----------------------------------------------//
        // Property Comment : IsParsed
        //----------------------------------------------//

        public bool IsParsed
        {
            get { return _IsParsed; }
            set { _IsParsed = value; }
        }

        //----------------------------------------------//
        // Property Comment : CurrentCashBalance
        //----------------------------------------------//

        public float CurrentCashBalance
        {
            // Conversion uses the current culture and throws on non-numeric text, including an
            // empty string.
            get { return Convert.ToSingle(Data["CurrentCashBalance"]); }
            set { Data["CurrentCashBalance"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : PendingWithdrawalReqs
        //----------------------------------------------//

        public float PendingWithdrawalReqs
        {
            get { return Convert.ToSingle(Data["PendingWithdrawalReqs"]); }
            set { Data["PendingWithdrawalReqs"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : NonCashLimit
        //----------------------------------------------//

        public float NonCashLimit
        {
            get { return Convert.ToSingle(Data["NonCashLimit"]); }
            set { Data["NonCashLimit"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : DebitFromPelralix
        //----------------------------------------------//

        public float DebitFromPelralix
        {
            get { return Convert.ToSingle(Data["DebitFromPelralix"]); }
            set { Data["DebitFromPelralix"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : FNOIntradayMTM
        //----------------------------------------------//

        public float FNOIntradayMTM
        {
            get { return Convert.ToSingle(Data["FNOIntradayMTM"]); }
            set { Data["FNOIntradayMTM"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : FNOPremium
        //----------------------------------------------//

        public float FNOPremium
        {
            get { return Convert.ToSingle(Data["FNOPremium"]); }
            set { Data["FNOPremium"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : DPMargin
        //----------------------------------------------//

        public float DPMargin
        {
            get { return Convert.ToSingle(Data["DPMargin"]); }
            set { Data["DPMargin"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : LimitUsedT1
        //----------------------------------------------//

        public float LimitUsedT1
        {
            get { return Convert.ToSingle(Data["LimitUsedT1"]); }
            set { Data["LimitUsedT1"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : LimitUsedT2
        //----------------------------------------------//

        public float LimitUsedT2
        {
            get { return Convert.ToSingle(Data["LimitUsedT2"]); }
            set { Data["LimitUsedT2"] = value.ToString(Constants.FloatFormat); }
        }

        //--------------------------------------------------//
        // Property Comment : PreviousSettlementExposureInFNO
        //--------------------------------------------------//

        public float PreviousSettlementExposureinFNO
        {
            // The property name differs in case from its key. The key string, not the property
            // name, is what appears on the wire.
            get { return Convert.ToSingle(Data["PreviousSettlementExposureInFNO"]); }
            set { Data["PreviousSettlementExposureInFNO"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : LimitAvail4IntraDay
        //----------------------------------------------//

        public float LimitAvail4IntraDay
        {
            get { return Convert.ToSingle(Data["LimitAvail4IntraDay"]); }
            set { Data["LimitAvail4IntraDay"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : IntraDayUsedEQ
        //----------------------------------------------//

        public float IntraDayUsedEQ
        {
            get { return Convert.ToSingle(Data["IntraDayUsedEQ"]); }
            set { Data["IntraDayUsedEQ"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : Investment
        //----------------------------------------------//

        public float Investment
        {
            get { return Convert.ToSingle(Data["Investment"]); }
            set { Data["Investment"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : Margin
        //----------------------------------------------//

        public float Margin
        {
            get { return Convert.ToSingle(Data["Margin"]); }
            set { Data["Margin"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : MarginPlus
        //----------------------------------------------//

        public float MarginPlus
        {
            get { return Convert.ToSingle(Data["MarginPlus"]); }
            set { Data["MarginPlus"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : IntraDayUsedFO
        //----------------------------------------------//

        public float IntraDayUsedFO
        {
            get { return Convert.ToSingle(Data["IntraDayUsedFO"]); }
            set { Data["IntraDayUsedFO"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : Total
        //----------------------------------------------//

        public float Total
        {
            get { return Convert.ToSingle(Data["Total"]); }
            set { Data["Total"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : ErrorStatus
        //----------------------------------------------//

        public string ErrorStatus
        {
            get { return Data["ErrorStatus"]; }
            set { Data["ErrorStatus"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : ErrorMsg
        //----------------------------------------------//

        public string ErrorMsg
        {
            get { return Data["ErrorMsg"]; }
            set { Data["ErrorMsg"] = value; }
        }

        #endregion properties

        #region private methods

        //----------------------------------------------//
        // Function Comment : Initialize
        //----------------------------------------------//

        private void Initialize()
        {
            // Initialize replaces the map outright, so calling it again discards any parsed
            // values.
            Data = new Dictionary<string, string>();

            // Every numeric field starts at the shared minimum-value constant, and the two error
            // fields start empty.
            Data.Add("CurrentCashBalance", Constants.FloatMinValue);
            Data.Add("PendingWithdrawalReqs", Constants.FloatMinValue);
            Data.Add("NonCashLimit", Constants.FloatMinValue);
            Data.Add("DebitFromPelralix", Constants.FloatMinValue);
            Data.Add("FNOIntradayMTM", Constants.FloatMinValue);
            Data.Add("FNOPremium", Constants.FloatMinValue);
            Data.Add("DPMargin", Constants.FloatMinValue);
            Data.Add("LimitUsedT1", Constants.FloatMinValue);
            Data.Add("LimitUsedT2", Constants.FloatMinValue);
            Data.Add("PreviousSettlementExposureInFNO", Constants.FloatMinValue);
            Data.Add("LimitAvail4IntraDay", Constants.FloatMinValue);
            Data.Add("IntraDayUsedEQ", Constants.FloatMinValue);
            Data.Add("Investment", Constants.FloatMinValue);
            Data.Add("Margin", Constants.FloatMinValue);
            Data.Add("MarginPlus", Constants.FloatMinValue);
            Data.Add("IntraDayUsedFO", Constants.FloatMinValue);
            Data.Add("Total", Constants.FloatMinValue);
            Data.Add("ErrorStatus", string.Empty);
            Data.Add("ErrorMsg", string.Empty);

        }
        #endregion

        #region method overrides

        //----------------------------------------------//
        // Function Comment : ToString
        //----------------------------------------------//

        public override string ToString()
        {
            // Each entry becomes "key=value|", so the string always ends with a pipe, for example
            // "Margin=1.00|Total=2.00|".
            var sb = new StringBuilder();
            var result = string.Empty;

            try
            {
                foreach (var pr in Data)
                {
                    sb.Append(pr.Key).Append(Constants.TagValueSeperator).
                       Append(pr.Value).Append(Constants.Pipe);
                }

                result = sb.ToString();
                sb.Remove(Constants.IntZero, sb.Length);
            }
            catch (Exception ex)
            {
                // Errors are reported through the general event hub and an empty string is
                // returned.
                GeneralEvents.Reference.RaiseByPass(this, ex.ToString());
            }

            return result;

        }
        #endregion
    }

}
