using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// class for the request structure for the prev ohlc dft request structure
    /// </summary>
    public class PrevOhlcDFTReqStruct : IDFTHeader
    {
        #region MEMBER VARIABLE 

        private Int64 _req;
        private Int32 _digits;

        private string _scripcode;
        private Int32 _channelCode;
        private string _reqid;

        #endregion 

        #region CONSTRUCTOR
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="reqStruct">string array container the value for the exchange with scripcode</param>
        public PrevOhlcDFTReqStruct( string[] reqStruct )
        {
            try
            {
                // 511 is 2^9 - 1, the nine low bits set, which matches Digits 9.
                Req = 511;
                Digits = 9;
                ChannelCode = 1001; 
                StringBuilder sb = new StringBuilder();
                // A non-empty first element selects paired input: exchange name, then scrip code,
                // repeated. An empty array or a blank first element goes to the comma-list branch
                // instead.
                if ( reqStruct.Length != 0 && !string.IsNullOrWhiteSpace( reqStruct[0].Trim() ) )
                {
                    // Each pair becomes the exchange's numeric code followed directly by the scrip
                    // code, then a comma. With an odd element count the unpaired last element is
                    // skipped.
                    for ( int i = 0 ; i < reqStruct.Length ; i += 2 )
                    {
                        if ( reqStruct.Length > (i + 1) )
                        {
                            sb.Append(((short)Utility.ParseEnumValue<ExchangeCode>(reqStruct[i], true))).Append(reqStruct[i + 1]).Append(",");  
                        }
                    } 
                }
                else
                {
                    foreach ( string req in reqStruct )
                    {
                        // Each comma-separated item must be at least two characters long,
                        // otherwise Substring throws. The text after the first two characters is
                        // parsed as the exchange, and the first two characters are appended after
                        // its code.
                        foreach (string splitStr in req.Split(new char[] { ',' }))
                        {
                            string[] tempStr = new string[] { splitStr.Substring(2 , splitStr.Length - 2), splitStr.Substring(0, 2) };
                            if ( tempStr.Length > 1 )
                            {
                                sb.Append(((short)Utility.ParseEnumValue<ExchangeCode>(tempStr[0], true))).Append(tempStr[1]).Append(",");
                            }
                        }
                    }
                }
                // The trailing comma is removed. An empty array yields an empty string.
                Scripcode = sb.ToString().TrimEnd(",".ToCharArray());
            }
            catch ( Exception ex )
            {
                GlobalConstant.WriteToReferenceLog("Error while creating request string for pcr data - " + ex );
            }
        }
        #endregion

        #region PUBLIC INTERFACE

        /// <summary>
        /// get or set the req value
        /// </summary>
        public Int64 Req
        {
            get
            {
                return _req;
            }
            private set
            {
                _req = value;
            }
        }

        /// <summary>
        /// get or set the digits value
        /// </summary>
        public Int32 Digits
        {
            get
            {
                return _digits;
            }
            private set
            {
                _digits = value;
            }
        }

        /// <summary>
        /// get or set the scripcode value
        /// </summary>
        public string Scripcode
        {
            get
            {
                return _scripcode;
            }
            set
            {
                _scripcode = value;
            }
        }

        /// <summary>
        /// get or set the channel code value
        /// </summary>
        public Int32 ChannelCode
        {
            get
            {
                return _channelCode;
            }
            set
            {
                _channelCode = value;
            }
        }
        /// <summary>
        /// get or set the value for the req id 
        /// </summary>
        public string ReqID
        {
            get
            {
                return _reqid;
            }
            set
            {
                _reqid = value;
            }
        }

        #endregion
 
    }
}
