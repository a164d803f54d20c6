using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.DataModel
{
    public partial class Fundamental
    {
        /// <summary>
        /// Needs at least 8 fields, and 9 when the feed type matches; a shorter array ends in the
        /// catch with IsParsed false.
        /// </summary>
        public void ParseFeed(string[] data)
        {
            try
            {
                // Cleared first so a failure anywhere below leaves the record marked unparsed.
                _isParsed = false;

                string feedType;
                feedType = Ideal.ConvertLongCodeToShortCode(data[7]);
                // Only ping-response and full-market-index records fill the fields; any other feed
                // type is skipped but still reported as parsed.
                if (feedType == EnumHandler.GetDescription(EnFeedType.PING_RESPONSE) || feedType == EnumHandler.GetDescription(EnFeedType.FULL_MARKET_INDEX))
                {
                    Exchange = Constants.ExCode.NSE_FNO;
                    ExchCode = EnumHandler.GetDescription(Constants.ExCode.NSE_FNO);
                    // ExchangeName gets the full-market-by-scrip feed description, not an exchange
                    // name.
                    ExchangeName = EnumHandler.GetDescription(EnFeedType.FULL_MARKET_BY_SCRIP);
                    ScripCode = data[8];
                    _isParsed = true;
                }
                else
                {
                    // Unmatched feed types count as parsed so the caller does not treat them as
                    // errors, though no field is updated.
                    _isParsed = true;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                _isParsed = false;
                EventsHub.Instance.NotifyMessageUpdate(GeneralEvents.Reference, this, Exchange + " :: " + ex);
            }
            catch (InvalidCastException ex)
            {
                _isParsed = false;
                EventsHub.Instance.NotifyMessageUpdate(GeneralEvents.Reference, this, Exchange + " :: " + ex);
            }
            catch (Exception ex)
            {
                _isParsed = false;
                EventsHub.Instance.NotifyMessageUpdate(GeneralEvents.Reference, this, Exchange + " :: " + ex);
            }
        }
    }
}
