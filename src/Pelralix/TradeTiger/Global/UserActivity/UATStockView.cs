using System.Runtime.Serialization;

namespace Pelralix.TradeTiger.Global.UserActivity
{
    /// <summary>
    /// The uat stock view.
    /// </summary>
    [DataContract]
    public class UATStockView : UAT.UATHeader
    {
        /// <summary>
        /// The exchange.
        /// </summary>
        public string Exchange;

        /// <summary>
        /// The scrip name.
        /// </summary>
        public string ScripName;

        /// <summary>
        ///  1: To Open GraphicalView
        ///  0: To Open From Subscribe ScripWindow
        /// </summary>
        public string ChartInvokFrom;

        /// <summary>
        /// Initializes a new instance of the <see cref="UATStockView"/> class.
        /// </summary>
        public UATStockView()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UATStockView"/> class.
        /// </summary>
        /// <param name="tranCode">
        /// The tran code.
        /// </param>
        public UATStockView(int tranCode) : base()
        { 
            // The parameterless constructor leaves TranCode as whatever the base sets, so callers
            // that need a specific code must use this overload.
            this.TranCode = tranCode;
        }
    }
}
