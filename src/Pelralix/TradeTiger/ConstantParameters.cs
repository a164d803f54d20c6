using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Settings the modules read as ConstantParameters; the condition builder writes its log
    /// through LogFile.
    /// </summary>
    public static partial class ConstantParameters
    {
        public static readonly LogWriter LogFile = new LogWriter();

        public class LogWriter
        {
            public void Log(GeneralEvents reference, object sender, string message)
            {
                reference.RaiseOnLogger(sender, message);
            }
        }
    }
}
