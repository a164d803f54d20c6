using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// Per-instrument fundamental data filled from a text feed record split into fields; only the
    /// exchange and scrip code are set by ParseFeed.
    /// </summary>
    public class Fundamental
    {
        #region Variables

        private string _exchCode;
        private Constants.ExCode _exchange;
        private string _exchangeName;
        private string _exchangeShort;
        private string _scripCode;
        private float _divident;
        private float _corpAction;
        private float _pi;
        private float _target;
        private bool _isParsed;

        #endregion

        public Fundamental()
        {
        }

        public string ExchCode
        {
            get { return _exchCode; }
            set { _exchCode = value; }
        }

        public Constants.ExCode Exchange
        {
            get { return _exchange; }
            set { _exchange = value; }
        }

        public string ExchangeName
        {
            get { return _exchangeName; }
            set { _exchangeName = value; }
        }

        public string ExchangeShort
        {
            get { return _exchangeShort; }
            set { _exchangeShort = value; }
        }

        public string ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }

        public float Divident
        {
            get { return _divident; }
            set { _divident = value; }
        }

        public float CorporateAction
        {
            get { return _corpAction; }
            set { _corpAction = value; }
        }

        public float PI
        {
            get { return _pi; }
            set { _pi = value; }
        }

        public float Target
        {
            get { return _target; }
            set { _target = value; }
        }

        public bool IsParsed
        {
            get { return _isParsed; }
            set { _isParsed = value; }
        }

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
