using System;
using System.Linq;
using A;

namespace Pelralix.TradeTiger.Global.DFT
{
    internal class WSFeed
    {
        public WSFeedData feed { get; set; }
        public WSFeedDataStruct depth { get; set; }
        public WSFeedDataStruct bidOffer { get; set; }
        public WSFeedDataStruct pcr { get; set; }
        public WSFeedDataStruct dailyPriceRange { get; set; }
        public WSMarketStatus marketStatus { get; set; }
        public WSOrderAck orderAck { get; set; }

        public WSFeed(WSFeedData feed)
        {
            this.feed = feed;
        }

        /// <summary>
        /// Builds a subscription from typed requests. Each trans code fills one slot, so a later
        /// duplicate code overwrites an earlier one.
        /// </summary>
        public WSFeed(params WSFeedRequest[] feedData)
        {
            try
            {
                // A null array is logged and leaves every slot null; an empty array does the same
                // without logging.
                if (feedData == null)
                {
                    GeneralEvents.Reference.RaiseOnLoggerInfo(this, "WSFeed:CTOR--->dataStruct is null");
                    return;
                }

                for (int i = 0; i < feedData.Length; i++)
                {
                    // Throws if an element is null; the catch reports it, and slots set before
                    // that element are kept.
                    switch (feedData[i].TransCode)
                    {
                        case WSTransCode.DEPTH:
                            depth = feedData[i].Data;
                            break;
                        case WSTransCode.BID_OFFER:
                            bidOffer = feedData[i].Data;
                            break;
                        case WSTransCode.DPR:
                            dailyPriceRange = feedData[i].Data;
                            break;
                        case WSTransCode.PCR:
                            pcr = feedData[i].Data;
                            break;
                        // Other trans codes, including LTP, are ignored here and must go through
                        // WSFeed(WSFeedData).
                        default: break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnException("WSFeed:CTOR",ex);
            }
        }

        public WSFeed(WSMarketStatus marketStatus)
        {
            this.marketStatus = marketStatus;
        }

        public WSFeed(WSOrderAck wSOrderAck)
        {
            this.orderAck = wSOrderAck;
        }
    }

    internal class WSFeedData
    {
        public WSFeedDataStruct ltp { get; set; }
        public WSFeedDataStruct quote { get; set; }
        public WSFeedDataStruct full { get; set; }

        /// <summary>
        /// The argument named ltp is stored in full, not ltp; ltp and quote stay null.
        /// </summary>
        public WSFeedData(WSFeedDataStruct ltp)
        {
            this.full = ltp;
        }
    }

    /// <summary>
    /// Scrip list in the form "Exchange|Token", e.g. NSE and token 22 give "NSE|22".
    /// </summary>
    internal class WSFeedDataStruct
    {
        public short onetimeSub { get; set; }
        public string[] scripts { get; set; }
        
        public WSFeedDataStruct(params ScripData[] scrips)
        {
            // Null entries are dropped, so the result can be shorter than the input. A null array
            // throws.
            this.scripts = scrips.Where(x => x!= null).Select(y => y.Exchange + "|" + y.ScripCode).ToArray();
        }

        /// <summary>
        /// Same as the params form, with onetimeSub set; without it onetimeSub stays 0.
        /// </summary>
        public WSFeedDataStruct(short onetimeSub, ScripData[] scrips)
        {
            this.onetimeSub = onetimeSub;
            this.scripts = scrips.Where(x => x != null).Select(y => y.Exchange + "|" + y.ScripCode).ToArray();
        }
    }
}
