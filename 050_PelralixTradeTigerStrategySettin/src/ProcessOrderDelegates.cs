using System;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class ProcessOrder
    {
        /// <summary>A failure of the order processor, with its message (LogException).</summary>
        public delegate void OnExceptionHandler(Exception ex, string Message);

        /// <summary>An information line of the order processor (LogInfo).</summary>
        public delegate void OnInfoHandler(string Message);

        /// <summary>An order message the processor has built to send (RaiseOrderHandler).</summary>
        public delegate void OnOrderHandler(string Msg);

        /// <summary>A reply to a strategy's single-leg order, with its kind (Order1LegResp).</summary>
        public delegate void Order1LegRespHandler(Order1Leg objOrder, int OrderRespFlag);

        /// <summary>A reply to a strategy's two-leg order, with its kind (Order2LegResp).</summary>
        public delegate void Order2LegRespHandler(Order2Leg objOrder, int OrderRespFlag);
    }
}
