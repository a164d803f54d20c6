/*
 * Sets up the feed connection pair: the constructor assigns ports 19345 and 19346 and creates a
 * primary and a secondary CRawClient, and SendRawRequest passes requests to the primary client
 * only.
 */
using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class FeedServer
    {


        public FeedServer()
        {
            try
            {
                PrimaryPort = 19345;
                SecondaryPort = 19346;
                PrimClient = new CRawClient(Constants.CLIENTTYPEPRIMARY);
                SecClient = new CRawClient(Constants.CLIENTTYPESECONDARY);
            }
            catch (Exception ex)
            {
                // A failure is logged and not rethrown, so construction still finishes with
                // whatever members were set.
                GeneralEvents.Reference.LogWrite("Constructor", ex);
            }
        }

        internal void SendRawRequest(string request)
        {
            try
            {
                // A null primary client drops the request silently, and send errors are logged
                // rather than rethrown.
                if (PrimClient != null)
                {
                    PrimClient.SendRequest(request);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogWrite("SendRawRequest", ex);
            }
        }


    }
}
