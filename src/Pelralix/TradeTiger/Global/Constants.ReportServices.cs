namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The report request utility the parts read through Constants.
    /// </summary>
    public partial class Constants
    {
        public static Pelralix.TradeTiger.ReportServices.RequestUtilityNew PortfolioData { get { return Pelralix.TradeTiger.ReportServices.RequestUtilityNew.ObjRequestUtilityNew; } }
        public static Pelralix.TradeTiger.ReportServices.RequestUtilityNew Clone { get { return Pelralix.TradeTiger.ReportServices.RequestUtilityNew.ObjRequestUtilityNew; } }
    }
}
