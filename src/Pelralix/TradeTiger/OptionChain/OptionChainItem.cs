/*
 * Pairs the call and put entries for one strike price in an option chain and shades their rows by
 * comparing the strike with the spot price. UpdateBackgroudnColorBySpot sets each side's
 * RowBackground, and that side's own PropertyChanged reports the change to the view.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OptionChain
{
    public class OptionChainItem : INotifyPropertyChanged
    {
        private CallNPut call;
        public CallNPut Calls
        {
            get { return call; }
            set { call = value; }
        }

        private CallNPut put;
        public CallNPut Puts
        {
            get { return put; }
            set { put = value; }
        }

        private readonly float strikePrice;
        public float StrikePrice
        {
            get
            {
                return strikePrice;
            }
        }


        /// <summary>
        /// Both static brushes are shared by every item: RGB 225 grey is the shaded tone and 245
        /// grey is the unshaded one.
        /// </summary>
        private static readonly SolidColorBrush colorShadow = new SolidColorBrush(Color.FromRgb(225, 225, 225));
        private static readonly SolidColorBrush ColorNoShadow = new SolidColorBrush(Color.FromRgb(245, 245, 245));

        public void UpdateBackgroudnColorBySpot(float spotPrice)
        {
            try
            {
                // A strike at or below spot shades the call row and leaves the put plain; above
                // spot, the shading swaps. For example, strike 100 with spot 105 shades the call,
                // and with spot 95 it shades the put. A null side is skipped.
                if (this.StrikePrice <= spotPrice)
                {
                    if (call != null)
                        call.RowBackground = OptionChainItem.colorShadow;
                    if (put != null)
                        put.RowBackground = OptionChainItem.ColorNoShadow;
                }
                else
                {
                    if (put != null)
                        put.RowBackground = OptionChainItem.colorShadow;
                    if (call != null)
                        call.RowBackground = OptionChainItem.ColorNoShadow;
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged and not rethrown, so the caller carries on after a failed
                // update.
                GeneralEvents.Reference.LoggerEvents(this, "UpdateBackgroudnColorBySpot: " + ex.Message + " StackTrace:- " + ex.StackTrace);
            }
        }

        public OptionChainItem(float strikePrice, CallNPut call, CallNPut put)
        {
            this.Calls = call;
            this.Puts = put;
            this.strikePrice = strikePrice;
        }

        /// <summary>
        /// Both sides start as CallNPut objects with no tick, whose tick-backed properties throw
        /// until UpdateTick is called on them.
        /// </summary>
        public OptionChainItem(float strikePrice)
        {
            this.Calls = new CallNPut();
            this.Puts = new CallNPut();
            this.strikePrice = strikePrice;
        }

        #region INotifyPropertyChanged members

        public event PropertyChangedEventHandler PropertyChanged;

        internal void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
