using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Holds the primary and secondary feed-server clients and routes connect, request, logout and
    /// close calls to them; every call goes to PrimClient except the secondary-only methods.
    /// </summary>
    public partial class FeedServer
    {


        public FeedServer()
        {
            try
            {
                // Default ports; they can be replaced through the PrimaryPort and SecondaryPort
                // setters before Initialize or SecondarySocketInitialize is called.
                PrimaryPort = 19345;
                SecondaryPort = 19346;
                // If either client constructor throws, the exception is only logged, so PrimClient
                // or SecClient can remain null afterwards.
                PrimClient = new CRawClient(Constants.CLIENTTYPEPRIMARY);
                SecClient = new CRawClient(Constants.CLIENTTYPESECONDARY);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogWrite("Constructor", ex);
            }
        }

        /// <summary>
        /// isSecondary is ignored: the text is always parsed, recorded and dispatched as Primary
        /// traffic, and nothing is written to a socket here.
        /// </summary>
        internal void SendPingRequest(string postBackFlags, bool isSecondary = false)
        {
            try
            {
                OrderReportHeader ordReportheader = OrderReportHeader.Parse(postBackFlags);
                StringHelperRef.AddText(PrimClient.CheckSum, postBackFlags);
                MemoryManager.ProcessTemplateRecievedEvent(GeneralEvents.Reference, Constants.Server.Primary, ordReportheader, postBackFlags);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogWrite("SendPingRequest", ex);
            }
        }

        internal void SendSecondaryPingRequest(string postBackFlags)
        {
            SecClient.SendPingRequest(postBackFlags);
        }

        /// <summary>
        /// A true flag means a re-authenticate plus ping on the primary socket, and only while it
        /// is connected; false sends a logout for the primary client.
        /// </summary>
        internal void AutoLogin(bool isSecondaryConnect)
        {
            try
            {
                if (isSecondaryConnect)
                {
                    GeneralEvents.Reference.Debug("Socket Session Disconnected " + PrimClient.IsConnected);
                    if (PrimClient.IsConnected)
                    {
                        GeneralMethods.SendUpdateUserAuthenticateRequest(PrimClient.CheckSum);
                        PrimClient.SendPingRequest();
                    }
                }
                else
                {
                    ModelBinder.SendLogOutRequest(PrimClient, isSecondaryConnect);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ex.ToString());
            }
        }

        internal void SecondarySessionLogOut()
        {
            try
            {
                GeneralMethods.SendUpdateUserAuthenticateRequest(SecClient.CheckSum);
                SecClient.SendPingRequest();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ex.ToString());
            }
        }

        internal void SendResponseRequest(string ResponseRequest)
        {
            try
            {
                // An empty request is dropped without being sent; a null one passes this check and
                // goes on to SendPingRequest.
                if (PrimClient.IsConnected && ResponseRequest != string.Empty)
                {
                    GeneralMethods.SendUpdateUserAuthenticateRequest(PrimClient.CheckSum);
                    SendPingRequest(ResponseRequest, false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ex.ToString());
            }
        }

        internal void SendRawRequest(string request)
        {
            try
            {
                // Guards against a failed constructor, which leaves PrimClient null.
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
