using System;
using System.Net.Sockets;
using System.Threading;
using Pelralix.RawSocket;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// CRawClient's socket, its exchange name, the connect to a given host and port and the disconnect (CRawClient's
    /// event, log-in and data-processing members, in another file, are not compiled).
    /// </summary>
    public partial class CRawClient
    {
        private RawSocketClient _objSckt; /*! < Private Class Object : Socket Client */
        private string _exchange; /*! < Current Exchange Name( NSE/BSE) */

        public bool IsConnected { get { return _objSckt.Connected; } }

        /// <summary>
        /// Connect via Sock eng control oeprations.
        /// </summary>
        /// <param name="sRemIP">remote IP</param>
        /// <param name="iRemIPPort">remote port</param>
        public bool Connect(string sRemIP, int iRemIPPort)
        {
            bool retVal = false;
            try
            {
                // Same loop as the parameterless Connect: close any current link with
                // auto-reconnect off, then reconnect.
                while (_objSckt.Connected)
                {
                    _objSckt.AutoReconnect = false;
                    _objSckt.Disconnect();
                    Thread.Sleep(500);
                }
                _objSckt.AutoReconnect = true;
                _objSckt.Connect(sRemIP, iRemIPPort);
                retVal = true;
            }
            catch (SocketException SckExp)  //!< General Socket engine exception
            {
                GeneralEvents.Reference.FatalError(Constants.SockExceptionConnect + _exchange + Constants.SockExceptionConnect_1 + SckExp.GetFullException()); //!< Log
            }
            catch (Exception e)             //!< General Exception
            {
                GeneralEvents.Reference.FatalError(Constants.CRawClient_Exception + _exchange + Constants.SockExceptionConnect_1 + e.GetFullException());
            }
            return retVal;
        }

        /// <summary>
        /// Diconnect the Current Winsock Connection.
        /// </summary>
        /// <param name="isToCheckConnection"> if bool true to check server status and disconectcon</param>
        /// <returns>True if the socket is no longer connected</returns>
        public bool Disconnect(bool isToCheckConnection)
        {
            try
            {
                if (isToCheckConnection)
                {
                    if (_objSckt.Connected)
                    {
                        // Auto-reconnect is turned off before disconnecting; otherwise the socket
                        // would reconnect by itself. The return value reflects the socket state
                        // after the call, even when the disconnect threw.
                        _objSckt.AutoReconnect = false;
                        _objSckt.Disconnect();
                    }
                }
                else
                {
                    _objSckt.AutoReconnect = false;
                    _objSckt.Disconnect();
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.FatalError(e.Message);
            }
            return !_objSckt.Connected;
        }
    }
}
