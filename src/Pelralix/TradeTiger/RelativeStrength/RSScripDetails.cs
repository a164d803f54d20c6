namespace Pelralix.TradeTiger.RelativeStrength
{
    /// <summary>
    /// A row of the bullish or bearish list of the scrip picker (AddRSScrip): the scrip's name,
    /// two fixed texts and a flag, each row rebuilt from an RSIDataSelective entry.
    /// </summary>
    public class RSScripDetails
    {
        public string ScripName { get; set; }
        public string DisplayText { get; set; }
        public string Description { get; set; }
        public bool IsSelected { get; set; }
    }
}
