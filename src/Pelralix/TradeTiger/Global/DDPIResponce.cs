namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// DDPIResponce Class to GetDDPILink
    /// </summary>
    public class DDPIResponce
    {
        /// <summary>
        /// These field names must match the JSON keys the DDPI service returns; success is compared
        /// upper-cased, url is used on success, and error is appended to the failure message.
        /// </summary>
        public DDPIResponce()
        {
            
        }
        
        public string success;
        public string url;
        public string error;
    }
}
