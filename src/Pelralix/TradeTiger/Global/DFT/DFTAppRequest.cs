namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// used to hold the DFTRequest
    /// </summary>
    public class DFTAppRequest
    {
        //the DFTRequest string
        public DFTRequest DFTRequest;

        /// <summary>
        /// Request id taken from TrackerData.RequestID; it is passed on with the request when it is
        /// sent.
        /// </summary>
        public string ReqID;

        public DFTAppRequest()
        {

        }
    }

}
