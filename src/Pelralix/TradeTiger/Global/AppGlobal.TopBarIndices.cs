namespace Pelralix.TradeTiger.Global
{
    public static partial class AppGlobal
    {
        /// <summary>
        /// The equity view the top bar asks for the market summary of its indices
        /// (TopBarControlNew.btnReset_Click).
        /// </summary>
        public static TopBarEquityView _tsEquityView = new TopBarEquityView();

        /// <summary>
        /// Writes the bar's indices (TopBarData.lstMarketIndex) to the file the client reads them back from
        /// (TopBarUserSetting.UpdateTopBarIndices); TopBarControlNew.btnReset_Click calls it.
        /// </summary>
        public static void WriteScripMasterIndices()
        {
            TopBarUserSetting.Reference.UpdateTopBarIndices();
        }
    }

    /// <summary>The equity view of AppGlobal._tsEquityView: the market summary of the top bar's indices.</summary>
    public class TopBarEquityView
    {
        /// <summary>
        /// Asks the feed again for the live data of each index of the bar (CHandler.GetLiveData); the flag is not read.
        /// </summary>
        public void GetMarketSummary(bool isShow)
        {
            foreach (IIndices index in TopBarData.lstMarketIndex)
                CHandler.Instance.GetLiveData(index, true);
        }
    }
}
