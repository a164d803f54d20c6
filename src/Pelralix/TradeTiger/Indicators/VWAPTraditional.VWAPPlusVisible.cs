namespace Pelralix.TradeTiger.Indicators {

    public partial class VWAPTraditional {

        /// <summary>
        /// Whether the study is drawn as the VWAP line of a VWAP Plus study; the chart's hide/unhide
        /// dialog (HideUnHideStudy) then lists it not. Nothing sets it, so it stays false.
        /// </summary>
        public bool VWAPPlusVisible { get; set; }
    }
}
