namespace Pelralix.TradeTiger.ReportServices
{
    public partial class RequestUtilityNew
    {
        /// <summary>
        /// 
        /// Holds for voice time stamp recording.        
        /// </summary>
        public WriteVoiceLoggerData oWriteVoiceLoggerData;
    }
}
