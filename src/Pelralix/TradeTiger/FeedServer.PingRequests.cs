using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class FeedServer
    {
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
    }
}
