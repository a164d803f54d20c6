using System;

namespace Pelralix.TradeTiger.StrategySetting
{
    /// <summary>
    /// The order processor's delegates.
    /// </summary>
    public partial class ProcessOrder
    {
        /// <summary>
        /// Handler for a two-leg order response. The int flag is passed along unchanged.
        /// </summary>
        public delegate void Order2LegRespHandler(Order2Leg objOrder, int OrderRespFlag);
        public delegate void Order1LegRespHandler(Order1Leg objOrder, int OrderRespFlag);
        public delegate void OnExceptionHandler(System.Exception ex, String Message);
        public delegate void OnInfoHandler(String Message);
        public delegate void OnOrderHandler(String s);
    }
}
