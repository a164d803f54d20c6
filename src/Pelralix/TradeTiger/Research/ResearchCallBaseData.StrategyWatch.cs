using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchCallBaseData
    {
        /// <summary>
        /// The status a leg takes when the strategy watch closes it: the closed call status the research watches test
        /// (Constants.EXEC_STATUS_N).
        /// </summary>
        public string CloseCall()
        {
            return Constants.EXEC_STATUS_N;
        }
    }
}
