using Pelralix.TradeTiger.Global.UAT;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Gives the tracking record of a window being opened; the caller fills it and hands it to UATLogger.Log,
    /// which queues it for the server.
    /// </summary>
    public class UATTableLogger
    {
        public static UATTableLogger Instance { get; } = new UATTableLogger();

        /// <summary>The open record of the module tracked under trackingId.</summary>
        public UATHeader GetTrackingObject(TTUserTracking trackingId)
        {
            return new UATModuleOpenTracker(trackingId);
        }

        /// <summary>The research open record of the research module number (UATResearch_Open's numbering).</summary>
        public UATHeader GetTrackingObject(short module)
        {
            return new UATResearch_Open(module);
        }

        /// <summary>The open record of the scanner.</summary>
        public UATHeader GetTrackingObject()
        {
            return new UATRohitScanner();
        }
    }
}
