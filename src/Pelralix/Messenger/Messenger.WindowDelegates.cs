/*
 * Declares, nested inside the partial Messenger window class, ten public delegate signatures that
 * take nothing, one string, one int, or an exchange and scrip code pair, plus a private
 * enumeration of close reasons.
 */
namespace Pelralix.Messenger
{
    using System.IO.Compression;
    using System.Net.Sockets;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms.Integration;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using Chat;
    using Pelralix.AllInOneMessenger;
    using Pelralix.TradeTiger.Global;
    using TradeTiger;

    public partial class Messenger : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
#pragma warning disable 436
        /// <summary>
        /// Nested delegates must be named through the class from outside it, for example
        /// Messenger.OnCloseAddScripHandler.
        /// </summary>
        public delegate void OnCloseAddScripHandler();
        public delegate void OnHyperLinkHandler(string message);
        public delegate void OnLoginOffClickHandler();
        /// <summary>
        /// Arguments go in this order: exchange first, then scrip code; both are strings.
        /// </summary>
        public delegate void OnMarketDepthHandler(string Exchange, string scripCode);
        public delegate void OnOpenAddScripHandler(string e);
        public delegate void OnRaiseErrorHandler(string message);
        public delegate void OnRaiseLogInfoHandler(string message);
        public delegate void OnSendRequestHandler(string message);
        public delegate void OnShowMsgInTTHandler(string message);
        /// <summary>
        /// The status is a plain int, so nothing here limits its range.
        /// </summary>
        public delegate void OnStatusChangedHandler(int e);
        /// <summary>
        /// Being private, this enum can only be used inside Messenger; its explicit values 0 to 2
        /// stay fixed for any integer casts.
        /// </summary>
        private enum CloseReason
        {
            EndTask = 0,
            Logoff = 1,
            User = 2
        }
#pragma warning restore 436
    }
}
