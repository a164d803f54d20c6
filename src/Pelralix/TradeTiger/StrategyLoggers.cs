namespace Pelralix.TradeTiger
{
    /// <summary>The strategy master log; App opens its file at start.</summary>
    public partial class StrategyMasterLogger
    {
        internal static NSpring.Logging.Logger File;

        public static void AddFileStream(string fileName, int bufferSize) => File = Logger.Logger.OpenFile(fileName, bufferSize);
    }

    /// <summary>The Amibroker strategy master log; App opens its file at start.</summary>
    public class AmiStrategyMasterLogger
    {
        internal static NSpring.Logging.Logger File;

        public static void AddFileStream(string fileName, int bufferSize) => File = Logger.Logger.OpenFile(fileName, bufferSize);
    }
}
