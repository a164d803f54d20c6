namespace Pelralix.TradeTiger.Global
{
    public class DFTTTSearchLogResponse
    {
        public string Message;
    }
}
