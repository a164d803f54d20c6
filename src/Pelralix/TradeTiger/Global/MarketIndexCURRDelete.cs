/*
 * Parses a currency quote's text fields into a MarketIndex-derived object that adds bid and ask
 * prices and an instrument type. The parsing constructor sets IsParsed true only after every
 * conversion succeeds. Any failure is logged and leaves IsParsed false, keeping whatever fields
 * were set before it.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    public class MarketIndexCURRDelete : MarketIndex
    {
        #region val
        private float _bidPrice;
        private float _askPrice;
        private string _instrumentType;


        #endregion
        public MarketIndexCURRDelete()
        {

        }
        /// <summary>
        /// Convert.ToSingle uses the current culture, so decimal separators follow the machine's
        /// settings; a null string converts to 0, and a non-numeric one throws and is caught below.
        /// </summary>
        public MarketIndexCURRDelete(string scripCode, string scripname, string instrumentType, string bidPrice, string askPrice, string dealPrice, string prevClose, string priceChange, string percentageChange)
        {
            try
            {
                this.IsParsed = false;
                this.Token = scripCode;
                this.BidPrice = Convert.ToSingle(bidPrice);
                this.AskPrice = Convert.ToSingle(askPrice);
                this.DealPrice = Convert.ToSingle(dealPrice);
                this.IndexName = scripname;
                this.InstrumentType = instrumentType;

                this.PrevClose = Convert.ToSingle(prevClose);
                // A zero change written as "+0.00", or a change that is only the sign tag, keeps
                // its text and sets the value to 0; a null priceChange throws here and is caught.
                if (priceChange.Equals("+0.00") || priceChange.Equals(ApplicationDataConstants.MessageTags.PHSIGN_TAG))
                {
                    this.PriceChangeVal = 0;
                    this.PriceChange = priceChange;
                }
                else
                {
                    // Otherwise, e.g. "1.25", the value becomes 1.25 and the text becomes the sign
                    // tag followed by "1.25".
                    this.PriceChangeVal = Convert.ToSingle(priceChange);
                    this.PriceChange = string.Concat(ApplicationDataConstants.MessageTags.PHSIGN_TAG, priceChange);
                }
                this.PercentageChange = Convert.ToSingle(percentageChange);
                this.DPercentageChange = ApplicationDataConstants.MessageTags.PERCENT_TAG;

                // Yearly and monthly highs and lows are not among the inputs, so they are set to
                // 0.
                this.YearlyHigh = 0;
                this.YearlyLow = 0;

                this.DpMonth = 0;
                this.DpMonthHigh = 0;
                this.DpMonthLow = 0;

                IsParsed = true;
            }
            catch (Exception Ex)
            {
                Logger.Logger.WriteLogEntry(Logger.Logger.LogFlags.LogError, LogCategory.Reference, LogType.Other, false, null, Ex);
                this.IsParsed = false;
            }
        }
        #region Prop
        public float BidPrice
        {
            get { return _bidPrice; }
            set { _bidPrice = value; }
        }
        public float AskPrice
        {
            get { return _askPrice; }
            set { _askPrice = value; }
        }
        public string InstrumentType
        {
            get { return _instrumentType; }
            set { _instrumentType = value; }
        }
        #endregion
    }
}
