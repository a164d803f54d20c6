namespace Pelralix.TradeTiger.Global
{
    #region NameSpace

    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// Class for Total OI data
    /// </summary>
    [System.Serializable]
    public class TotalOIData
    {
        /// <summary>
        /// Initializes a new instance of the TotalOIData class.
        /// </summary>
        public TotalOIData()
        {
        }

        /// <summary>
        /// Gets or sets Index
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets ScripData
        /// </summary>
        public ScripData ScripData { get; set; }

        /// <summary>
        /// Gets or sets Date
        /// </summary>
        public int Date { get; set; }

        /// <summary>
        /// Gets or sets Time
        /// </summary>
        public int Time { get; set; }

        /// <summary>
        /// Gets or sets LstPutCallOI
        /// </summary>
        public List<TotalOI> LstPutCallOI { get; set; }

        /// <summary>
        /// Gets or sets Stockprice, the underlying's price of the snapshot (the chart's save sorts the lists by it)
        /// </summary>
        public decimal Stockprice { get; set; }
    }
}
