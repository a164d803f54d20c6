namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// The stock board's texts: the names of the properties its views notify (each the name of
    /// the property it is raised for) and the log lines of its collections.
    /// </summary>
    public static class StockBoardStrings
    {
        public const string NewsImpactpropertyname = "NewsImpact";
        public const string HeadLinepropertyname = "HeadLines";
        public const string NewsContentpropertyname = "NewsContent";
        public const string LTPricepropertyname = "LTPrice";
        public const string PerChangepropertyname = "PerChange";
        public const string Differencepropertyname = "Difference";
        public const string InitPricepropertyname = "InitPrice";
        public const string TargetOnepropertyname = "TargetOne";
        public const string TargetTwopropertyname = "TargetTwo";
        public const string ReversalpropertyName = "Reversal";
        public const string Riskpropertyname = "Risk";
        public const string Rewardpropertyname = "Reward";
        public const string Ratiopropertyname = "Ratio";
        public const string Actionpropertyname = "Action";
        public const string InitDatepropertyname = "InitDate";
        public const string Trendpropertyname = "TrendName";
        public const string Rankpropertyname = "Rank";
        public const string Deltapropertyname = "Delta";
        public const string Newspropertyname = "News";
        public const string NewsCountpropertyname = "NewsCount";
        public const string CustomerCountpropertyname = "CustomerCount";
        public const string NetPositionCountpropertyname = "NetPositionCount";
        public const string FundamentalViewpropertyname = "FundamentalView";
        public const string BuyViewpropertyname = "BuyView";
        public const string SellViewpropertyname = "SellView";
        public const string HoldViewpropertyname = "HoldView";
        public const string SelectedViewpropertyname = "SelectedView";
        public const string CMPColorpropertyname = "CMPColor";
        public const string IsCheckStatepropertyname = "IsCheckState";

        public const string MarketViewsProblemOnDefaultWithMessage = "MarketViews: problem on update: ";
        public const string NewsViewsProblemOnDefaultWithMessage = "NewsViews: problem on update: ";
        public const string stockViewDashBoardProblemAddTechViews = "StockViewDashBoard: problem adding technical views: ";
        public const string stockViewDashBoardProblemUpdateTechView = "StockViewDashBoard: problem updating a technical view: ";
        public const string StockViewScripMasterProblemUpdateMessage = "StockViewScripMaster: problem on update: ";
    }
}
