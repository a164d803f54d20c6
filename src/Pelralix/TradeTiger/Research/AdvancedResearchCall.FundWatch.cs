using System.ComponentModel;

namespace Pelralix.TradeTiger.Research
{
    public partial class AdvancedResearchCall
    {
        /// <summary>
        /// The call's legs as the fund watch reads and binds them (UCCurrFundamentalWatch.xaml's detail grid binds
        /// objResDeliverySeries): the legs a call made from a simple call carries (ListResDetail), else ResearchDataList.
        /// </summary>
        public BindingList<ResearchCallBaseData> objResDeliverySeries
        {
            get { return ListResDetail ?? ResearchDataList; }
        }

        /// <summary>
        /// The terminal type the call was made from, compared by the fund watch's context menus with the terminal's own.
        /// No message carries it, so it stays empty.
        /// </summary>
        public string TTCTerminalType { get; set; } = string.Empty;
    }
}
