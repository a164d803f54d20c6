using System;

namespace Pelralix.TradeTiger.Order
{
	/// <summary>
	/// A class dealing with order event args
	/// </summary>
    public class OrderEventArgs : EventArgs
    {
		/// <summary>
		/// Initializes a new instance of the OrderEventArgs class
		/// </summary>
		/// <param name="exchangeName">Exchange name param</param>
		/// <param name="scripCode">Script code param</param>
        public OrderEventArgs(string exchangeName, string scripCode)
        {
            // This overload leaves ToHandle null.
            ExchangeName = exchangeName;
            ScripCode = scripCode;
        }

		/// <summary>
		/// Initializes a new instance of the OrderEventArgs class
		/// </summary>
		/// <param name="exchangeName">Exchange name param</param>
		/// <param name="scripCode">Script code param</param>
		/// <param name="toHandle">to handle param</param>
        public OrderEventArgs(string exchangeName, string scripCode, string toHandle)
        {
            ExchangeName = exchangeName;
            ScripCode = scripCode;
            ToHandle = toHandle;
        }

		/// <summary>
		/// Gets the value of script code
		/// </summary>
        public string ScripCode
        {
            get;
            // All three values are set only by the constructors, so the arguments cannot change
            // once they are raised.
            private set;
        }

		/// <summary>
		/// Gets the value of exchange name
		/// </summary>
        public string ExchangeName
        {
            get;
            private set;
        }

		/// <summary>
		/// Gets the value of to handle
		/// </summary>
        public string ToHandle
        {
            get;
            private set;
        }
    }
}
