using Pelralix.TradeTiger.Global.DFT;

namespace Pelralix.PridaNia.Global.DFT
{
    public partial class WebServiceRequest
    {
        public static DataProcessor DftAES = new DataProcessor();
    }
}
