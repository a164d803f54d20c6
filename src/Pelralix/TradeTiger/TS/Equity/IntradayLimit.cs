namespace Pelralix.TradeTiger.TS.Equity
{
    //--------------------------------------------------------------------------------------------------//
    //  Class Comment: 	Contains IntradayIimit information 
    //  Revision     :  1-- Created  06/05/2013 
    //--------------------------------------------------------------------------------------------------//

    using System;
    using System.Linq;
    using System.Text;
    using System.Collections.Generic;

    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// Holds one intraday limit row as a string-keyed map so it can be read from and written to the
    /// back end's pipe-separated key=value message.
    /// </summary>
    public class IntradayLimit
    {
        #region members

        private bool _IsParsed;
        private Dictionary<string, string> _payRefdata;

        #endregion members

        #region constructor

        //----------------------------------------------//
        // Function Comment : Default Constructor
        //----------------------------------------------//

        public IntradayLimit()
        {

            // The default constructor seeds every known key so each property getter finds its
            // entry. Numeric keys start at the shared minimum-value constants, not at a parsed
            // number.
            _payRefdata = new Dictionary<string, string>();

                        _payRefdata.Add("Product", string.Empty);
                        _payRefdata.Add("ScripCode", string.Empty);
                        _payRefdata.Add("Exchange", string.Empty);
                        _payRefdata.Add("NOQ", Constants.UInt32MinValue);
                        _payRefdata.Add("NOP", Constants.UInt32MinValue);
                        _payRefdata.Add("PosVal", Constants.FloatMinValue);
                        _payRefdata.Add("ScripMargin", Constants.FloatMinValue);
                        _payRefdata.Add("BPL", Constants.FloatMinValue);
                        _payRefdata.Add("LTP", Constants.FloatMinValue);
                        _payRefdata.Add("MTM", Constants.FloatMinValue);
                        _payRefdata.Add("Total", Constants.FloatMinValue);
                        _payRefdata.Add("TotalMarginInvestAC", Constants.FloatMinValue);
                         _payRefdata.Add("ErrorStatus", string.Empty);
                            _payRefdata.Add("ErrorMsg", string.Empty);

         }

        //----------------------------------------------//
        // Function Comment : Parameterized Constructor
        //----------------------------------------------//

        public IntradayLimit(string param)
        {
            // The message is split on the pipe, so "Product=X|NOQ=5|" yields "Product=X", "NOQ=5"
            // and an empty trailing piece, which the separator check below skips.
            var ilist = param.Split(Constants.PipeCharArray);
            // Only keys present in the message are stored here; nothing is pre-seeded. A property
            // whose key the message lacked throws KeyNotFoundException when read.
            _payRefdata = new Dictionary<string, string>();
            // IsParsed becomes true once at least one key=value piece is stored. A message with no
            // separator at all leaves it false.
            IsParsed = false;
            foreach (var s in ilist)
            {
                try
                {
                    // Pieces without the tag/value separator, such as the empty piece after a
                    // trailing pipe, are ignored rather than treated as errors.
                    if (s.Contains(Constants.TagValueSeperator))
                    {
                        switch (s)
                        {
                            default:
                                var split = s.Split(Constants.TagValueSplitChar);
                                // Only the text between the first and second separator becomes the
                                // value. A repeated key overwrites the earlier one.
                                _payRefdata[split[Constants.IntZero].ToString()] = split[Constants.IntOne].ToString();
                                IsParsed = true;
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The first failing piece stops parsing and marks the whole object unparsed.
                    // Entries stored before it are kept.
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
        // Property Comment : Product
        //----------------------------------------------//

        public string Product
        {
            get { return _payRefdata["Product"]; }   
            set { _payRefdata["Product"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : ScripCode
        //----------------------------------------------//

        public string ScripCode
        {
            get { return _payRefdata["ScripCode"]; }
            set { _payRefdata["ScripCode"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : Exchange
        //----------------------------------------------//

        public string Exchange
        {
            get { return _payRefdata["Exchange"]; }
            set { _payRefdata["Exchange"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : NOQ
        //----------------------------------------------//

        public long NOQ
        {
            // This throws if the stored text is not an integer, including an empty string.
            get { return Convert.ToInt64(_payRefdata["NOQ"]); }
            set { _payRefdata["NOQ"] = (value).ToString(); }
        }

        //----------------------------------------------//
        // Property Comment : NOP
        //----------------------------------------------//

        public long NOP
        {
            get { return Convert.ToInt64(_payRefdata["NOP"]); }
            set { _payRefdata["NOP"] = (value).ToString(); }
        }
        
        //----------------------------------------------//
        // Property Comment : PosVal
        //----------------------------------------------//

        public float PosVal
        {
            // The value is parsed with the current culture. The setter formats with
            // Constants.FloatFormat, so a value round-trips only to that precision.
            get { return Convert.ToSingle(_payRefdata["PosVal"]); }
            set { _payRefdata["PosVal"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : ScripMargin
        //----------------------------------------------//

        public float ScripMargin
        {
            get { return Convert.ToSingle(_payRefdata["ScripMargin"]); }
            set { _payRefdata["ScripMargin"] = value.ToString(Constants.FloatFormat); }
        }


        //----------------------------------------------//
        // Property Comment : BPL
        //----------------------------------------------//

        public float BPL
        {
            get { return Convert.ToSingle(_payRefdata["BPL"]); }
            set { _payRefdata["BPL"] = value.ToString(Constants.FloatFormat); }
        }

        
        //----------------------------------------------//
        // Property Comment : LTP
        //----------------------------------------------//

        public float LTP
        {
            get { return Convert.ToSingle(_payRefdata["LTP"]); }
            set { _payRefdata["LTP"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : MTM
        //----------------------------------------------//

        public float MTM
        {
            get { return Convert.ToSingle(_payRefdata["MTM"]); }
            set { _payRefdata["MTM"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : Total
        //----------------------------------------------//

        public float Total
        {
            get { return Convert.ToSingle(_payRefdata["Total"]); }
            set { _payRefdata["Total"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : TotalMarginInvestAC
        //----------------------------------------------//

        public float TotalMarginInvestAC
        {
            get { return Convert.ToSingle(_payRefdata["TotalMarginInvestAC"]); }
            set { _payRefdata["TotalMarginInvestAC"] = value.ToString(Constants.FloatFormat); }
        }

        //----------------------------------------------//
        // Property Comment : ErrorStatus
        //----------------------------------------------//

        public string ErrorStatus
        {
            get { return _payRefdata["ErrorStatus"]; }
            set { _payRefdata["ErrorStatus"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : ErrorMsg
        //----------------------------------------------//

        public string ErrorMsg
        {
            get { return _payRefdata["ErrorMsg"]; }
            set { _payRefdata["ErrorMsg"] = value; }
        }
        #endregion properties

        #region method overrides

        //----------------------------------------------//
        // Function Comment : ToString
        //----------------------------------------------//

        public override string ToString()
        {
            // This builds "key=value|" for every entry, so the output always ends with a pipe, for
            // example "Product=X|ScripCode=Y|". The parsing constructor accepts that trailing
            // pipe.
            var sb = new StringBuilder();
            var result = string.Empty;

            try
            {
                foreach (var pr in _payRefdata)
                {
                    sb.Append(pr.Key).Append(Constants.TagValueSeperator).
                       Append(pr.Value).Append(Constants.Pipe);
                }

                result = sb.ToString();
                sb.Remove(Constants.IntZero, sb.Length);
            }
            catch (Exception ex)
            {
                // On failure the error is reported and an empty string is returned instead of
                // throwing.
                GeneralEvents.Reference.RaiseByPass(this, ex.ToString());
            }

            return result;

        }
        #endregion
    }

}
