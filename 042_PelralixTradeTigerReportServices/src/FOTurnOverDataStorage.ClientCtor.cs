namespace Pelralix.TradeTiger.ReportServices
{
    public static partial class FOTurnOverDataStorage
    {
        public static OnDataCompletedHandler OnDataCompleted;
    }
}
