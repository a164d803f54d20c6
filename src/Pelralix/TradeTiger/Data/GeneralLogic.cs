namespace Pelralix.TradeTiger.Data
{
    /// <summary>
    /// The intraday mode flags and the latest-data pick ChartBuffer reads. No setting holds these
    /// modes, so each stays off.
    /// </summary>
    internal class GeneralLogic
    {
        public static readonly GeneralLogic Reference = new GeneralLogic();

        public bool IsDataForIntraday() { return false; }

        public bool IsTickCalsIntraday() { return false; }

        public bool IsTickCalcAvail() { return false; }

        public bool IsMegaPage() { return false; }

        public bool IsKeepRegularLastDuration() { return false; }

        /// <summary>The latest data of an update is the data it brings.</summary>
        public static GraphData GetLatests(GraphData gData) { return gData; }
    }
}
