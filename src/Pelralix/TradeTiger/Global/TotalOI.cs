namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Clas provide total OI data
    /// </summary>
    [System.Serializable]
    public class TotalOI
    {
        /// <summary>
        /// Initializes a new instance of the TotalOI class
        /// </summary>
        public TotalOI()
        {
        }

        /// <summary>
        /// Gets or sets OptionType
        /// </summary>
        public string OptionType { get; set; }

        /// <summary>
        /// Gets or sets CurrentOI
        /// </summary>
        public float CurrentOI { get; set; }
    }
}
