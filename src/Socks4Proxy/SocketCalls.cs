namespace Socks4Proxy
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Security.Authentication;
    using System.Text;
    using System.Threading;

    /// <summary>Reports the end of a proxy connect: null on success, else the error.</summary>
    internal delegate void ConnectCompletionHandler(Exception error);

    /// <summary>Reports the end of a SOCKS5 authentication: null on success, else the error.</summary>
    internal delegate void AuthCompletionCallback(Exception error);

    /// <summary>The proxy's name for the program's encoded string table (read as the downloader reads it).</summary>
    internal static class StringTable
    {
        internal static string ReadString(int offset) { return Pelralix.TradeTiger.Downloader.StringTable.Get(offset); }
    }

    // The calls the proxy classes make through these named helpers.
    internal static class NullArgumentExceptionFactory { internal static Exception A() { return new ArgumentNullException(); } }
    internal static class InvalidArgumentExceptionFactory { internal static Exception A() { return new ArgumentException(); } }
    internal static class AuthenticationExceptionFactory { internal static Exception A(string message) { return new AuthenticationException(message); } }
    internal static class ProxyExceptionFactory { internal static Exception A(string message) { return new ProtocolViolationException(message); } }
    internal static class ProtocolErrorFactory { internal static Exception A() { return new ProtocolViolationException(); } }
    internal static class ConnectionClosedExceptionFactory { internal static Exception A() { return new SocketException((int)SocketError.ConnectionReset); } }
    /// <summary>A SOCKS5 reply code other than 0 (succeeded): 1 general failure, 2 not allowed, 3 network unreachable, 4 host unreachable, 5 refused, 6 TTL expired, 7 command not supported, 8 address type not supported.</summary>
    internal static class SocksReplyErrorFactory
    {
        internal static Exception A(byte reply)
        {
            switch (reply)
            {
                case 3: return new SocketException((int)SocketError.NetworkUnreachable);
                case 4: return new SocketException((int)SocketError.HostUnreachable);
                case 5: return new SocketException((int)SocketError.ConnectionRefused);
                case 6: return new SocketException((int)SocketError.TimedOut);
                default: return new ProtocolViolationException("SOCKS5 reply " + reply);
            }
        }
    }
    internal static class StringByteCounter { internal static int A(string text) { return text.Length; } }
    internal static class DefaultEncodingProvider { internal static Encoding A() { return Encoding.ASCII; } }
    internal static class StringEncoder { internal static byte[] A(Encoding encoding, string text) { return encoding.GetBytes(text); } }
    internal static class ByteArrayCopier { internal static void A(Array source, int sourceIndex, Array destination, int destinationIndex, int length) { Array.Copy(source, sourceIndex, destination, destinationIndex, length); } }
    internal static class AddressToLongConverter { internal static long A(IPAddress address) { return address.Address; } }
    internal static class EndPointAddressGetter { internal static IPAddress A(IPEndPoint endPoint) { return endPoint.Address; } }
    internal static class EndPointPortGetter { internal static int A(IPEndPoint endPoint) { return endPoint.Port; } }
    internal static class EventSignaler { internal static bool A(ManualResetEvent waitHandle) { return waitHandle.Set(); } }
    internal static class WaitHandleFactory { internal static ManualResetEvent A(bool initialState) { return new ManualResetEvent(initialState); } }
    internal static class CompletionNotifier { internal static void A(AuthCompletionCallback callback, Exception error) { callback(error); } }
    internal static class ErrorNotifier { internal static void A(ConnectCompletionHandler callback, Exception error) { callback(error); } }
    internal static class SocketSender { internal static int A(Socket socket, byte[] buffer) { return socket.Send(buffer); } }
    internal static class SocketReceiver { internal static int A(Socket socket, byte[] buffer, int offset, int size, SocketFlags flags) { return socket.Receive(buffer, offset, size, flags); } }
    internal static class SocketCloser { internal static void A(Socket socket) { socket.Close(); } }
    internal static class SocketConnectStarter { internal static IAsyncResult B(Socket socket, EndPoint endPoint, AsyncCallback callback, object state) { return socket.BeginConnect(endPoint, callback, state); } }
    /// <summary>Ends the send that each caller began before it (greeting, request, credentials).</summary>
    internal static class SocketConnectCompleter { internal static int A(Socket socket, IAsyncResult result) { return socket.EndSend(result); } }
    internal static class SocketSendStarter { internal static IAsyncResult A(Socket socket, byte[] buffer, int offset, int size, SocketFlags flags, AsyncCallback callback, object state) { return socket.BeginSend(buffer, offset, size, flags, callback, state); } }
    internal static class SocketReceiveStarter { internal static IAsyncResult A(Socket socket, byte[] buffer, int offset, int size, SocketFlags flags, AsyncCallback callback, object state) { return socket.BeginReceive(buffer, offset, size, flags, callback, state); } }
    internal static class SocketReceiveEnder { internal static int A(Socket socket, IAsyncResult result) { return socket.EndReceive(result); } }
}
