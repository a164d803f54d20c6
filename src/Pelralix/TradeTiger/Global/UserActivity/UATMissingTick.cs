namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Runtime.Serialization;

    /// <summary>
    /// This captures user input for scrip Signal position ID
    /// </summary>
    [DataContract]
    public class UATMissingTick : UAT.UATHeader
    {
        /// <summary>
        /// The exchange name.
        /// </summary>
        public string Exchange;

        /// <summary>
        /// The Scripcode.
        /// </summary>
        public string Scripcode;

        /// <summary>
        /// The Min.
        /// </summary>
        public string Min;

        /// <summary>
        /// The Max.
        /// </summary>
        public string Max;

        /// <summary>
        /// Initializes a new instance of the <see cref="UATMissingTick"/> class.
        /// </summary>
        public UATMissingTick()
            : base()
        {
            // This code lies well below the 108xx range used by the charting records.
            this.TranCode = 10367;           
        }

    }
}
