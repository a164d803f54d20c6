namespace Pelralix.TradeTiger.TS.Equity
{
    //--------------------------------------------------------------------------------------------------//
    //  Class Comment: 	Contains Max to investment information  
    //  Revision     :  1-- Created  06/05/2013 
    //--------------------------------------------------------------------------------------------------//

    using System;
    using System.Linq;
    using System.Text;
    using System.Collections.Generic;
    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// Response to a margin-to-investment transfer, held as a string-keyed map of the back end's
    /// uppercase field names.
    /// </summary>
    public class MaxtoInvstResponce
    {
        #region members

        private bool _IsParsed;
        private Dictionary<string, string> _payRefdata;

        #endregion members

        #region constructor 

        //----------------------------------------------//
        // Function Comment : Default Constructor
        //----------------------------------------------//

        public MaxtoInvstResponce()
        {
            // The default constructor seeds every known field as empty text so all getters work
            // before any value is set.
            _payRefdata = new Dictionary<string, string>();

            _payRefdata.Add("SEQID", string.Empty);
            _payRefdata.Add("CUSTOMERID", string.Empty);
            _payRefdata.Add("QTY", string.Empty);
            _payRefdata.Add("EXCHANGECODE", string.Empty);
            _payRefdata.Add("PELRALIXSCRIPCODE", string.Empty);
            _payRefdata.Add("PTYPE", string.Empty);
            _payRefdata.Add("BUYSELL", string.Empty);
            _payRefdata.Add("CHANNELCODE", string.Empty);
            _payRefdata.Add("CHANNELUSER", string.Empty);
            _payRefdata.Add("ERRCODE", string.Empty);
            _payRefdata.Add("ERRMSG", string.Empty);
            _payRefdata.Add("UPDATEDATE", string.Empty);
            _payRefdata.Add("UPDATEUSER", string.Empty);
        }

        //----------------------------------------------//
        // Function Comment : Parameterized Constructor
        //----------------------------------------------//

        public MaxtoInvstResponce(string param)
        {
            // A null param throws here, outside the per-piece try block.
            var ilist = param.Split(Constants.PipeCharArray);

            // The parsing constructor does not seed keys. A field missing from the response makes
            // its getter throw KeyNotFoundException.
            _payRefdata = new Dictionary<string, string>();
            // IsParsed becomes true after the first stored key=value piece. A response with no
            // separator leaves it false.
            IsParsed = false;

            foreach (var s in ilist)
            {
                try
                {
                    // Pieces lacking the separator, such as the empty piece after a trailing pipe,
                    // are ignored.
                    if (s.Contains(Constants.TagValueSeperator))
                    {
                        switch (s)
                        {
                            default:
                                var split = s.Split(Constants.TagValueSplitChar);
                                // A repeated key keeps the last value, and only the text up to the
                                // next separator is stored.
                                _payRefdata[split[Constants.IntZero].ToString()] = split[Constants.IntOne].ToString();
                                IsParsed = true;
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The first failing piece stops parsing and marks the response unparsed.
                    // Earlier entries are kept.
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
        // Property Comment : SEQID
        //----------------------------------------------//

        public string SEQID
        {
            get { return _payRefdata["SEQID"]; }
            set { _payRefdata["SEQID"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : CUSTOMERID
        //----------------------------------------------//

        public string CUSTOMERID
        {
            get { return _payRefdata["CUSTOMERID"]; }
            set { _payRefdata["CUSTOMERID"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : QTY
        //----------------------------------------------//

        public string QTY
        {
            get { return _payRefdata["QTY"]; }
            set { _payRefdata["QTY"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : EXCHANGECODE
        //----------------------------------------------//

        public string EXCHANGECODE
        {
            get { return _payRefdata["EXCHANGECODE"]; }
            set { _payRefdata["EXCHANGECODE"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : PELRALIXSCRIPCODE
        //----------------------------------------------//

        public string PELRALIXSCRIPCODE
        {
            get { return _payRefdata["PELRALIXSCRIPCODE"]; }
            set { _payRefdata["PELRALIXSCRIPCODE"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : PTYPE
        //----------------------------------------------//

        public string PTYPE
        {
            get { return _payRefdata["PTYPE"]; }
            set { _payRefdata["PTYPE"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : BUYSELL
        //----------------------------------------------//

        public string BUYSELL
        {
            get { return _payRefdata["BUYSELL"]; }
            set { _payRefdata["BUYSELL"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : CHANNELCODE
        //----------------------------------------------//

        public string CHANNELCODE
        {
            get { return _payRefdata["CHANNELCODE"]; }
            set { _payRefdata["CHANNELCODE"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : CHANNELUSER
        //----------------------------------------------//

        public string CHANNELUSER
        {
            get { return _payRefdata["CHANNELUSER"]; }
            set { _payRefdata["CHANNELUSER"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : ERRCODE
        //----------------------------------------------//

        public string ERRCODE
        {
            // The error code and message arrive as plain text, with no typing or check made here.
            get { return _payRefdata["ERRCODE"]; }
            set { _payRefdata["ERRCODE"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : ERRMSG
        //----------------------------------------------//

        public string ERRMSG
        {
            get { return _payRefdata["ERRMSG"]; }
            set { _payRefdata["ERRMSG"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : UPDATEDATE
        //----------------------------------------------//

        public string UPDATEDATE
        {
            // UPDATEDATE is kept as the raw text received, with no date parsing.
            get { return _payRefdata["UPDATEDATE"]; }
            set { _payRefdata["UPDATEDATE"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : UPDATEUSER
        //----------------------------------------------//

        public string UPDATEUSER
        {
            get { return _payRefdata["UPDATEUSER"]; }
            set { _payRefdata["UPDATEUSER"] = value; }
        }
        #endregion properties

        #region method overrides

        //----------------------------------------------//
        // Function Comment : ToString
        //----------------------------------------------//

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            string result = string.Empty;

            try
            {
                // Each entry is written as "KEY=value|", so the output ends with a pipe and parses
                // back through the constructor.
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
                // On failure the error is reported and an empty string is returned.
                GeneralEvents.Reference.RaiseByPass(this, ex.ToString());
            }

            return result;

        }
        #endregion
    }

}
