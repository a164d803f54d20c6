using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Pelralix.MCastRawSocket;

namespace Pelralix.RawSocket
{
	/// <summary>
	/// The proxy a RawSocketClient reaches its server through.
	/// </summary>
	public enum ProxyTypes
	{
		prNone,
		prSocks4,
		prSocks5,
		prHTTPConnect
	}

	/// <summary>
	/// TCP client of the feed and request servers, straight or through a proxy. Connect works in
	/// the background and reports through OnConnected: ErrCode 0, or the socket error code. Text
	/// that comes in is cut at EOL and handed on through OnDataIn, EOL true for each whole record
	/// and false for a tail that has no EOL yet; with EOL null each block goes on as it came.
	/// OnDisconnected reports the end of a link: ErrCode 0 when the server or Disconnect closed
	/// it, else the socket error code.
	/// </summary>
	public class RawSocketClient
	{
		private ProxySocket _socket;
		private string _remoteHost;
		private int _remotePort;
		private int _inBufferSize = 8192;
		private int _outBufferSize = 8192;

		public RawSocketClient()
		{
			AcceptData = true;
		}

		public event OnConnectedHandler OnConnected;
		public event OnDisconnectedHandler OnDisconnected;
		public event OnDataInHandler OnDataIn;
		public event OnLogHandler OnLog;
		public event OnErrorHandler OnError;

		public string EOL { get; set; }

		/// <summary>
		/// While false, the data that comes in is read and dropped.
		/// </summary>
		public bool AcceptData { get; set; }

		public bool AutoReconnect { get; set; }

		public ProxyTypes ProxyType { get; set; }

		public string ProxyHost { get; set; }

		public int ProxyPort { get; set; }

		public string ProxyUserID { get; set; }

		public string ProxyPassword { get; set; }

		public bool Connected
		{
			get
			{
				ProxySocket socket = _socket;
				return socket != null && socket.Connected;
			}
		}

		/// <summary>
		/// Takes "Name=Value" with the name InBufferSize or OutBufferSize, as McRawSocketClient.Config
		/// does; a size applies from the next Connect.
		/// </summary>
		public void SetProperties(string property)
		{
			string[] pair = property.Split('=');
			switch (pair[0])
			{
				case "InBufferSize":
					_inBufferSize = Convert.ToInt32(pair[1]);
					break;
				case "OutBufferSize":
					_outBufferSize = Convert.ToInt32(pair[1]);
					break;
				default:
					throw new ArgumentException("No such property: " + property);
			}
		}

		public void Connect(string host, int port)
		{
			_remoteHost = host;
			_remotePort = port;
			Connect();
		}

		/// <summary>
		/// Connects to the host and port of the last Connect(host, port).
		/// </summary>
		public void Connect()
		{
			ProxySocket socket = new ProxySocket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp, ProxyUserID, ProxyPassword);
			socket.ReceiveBufferSize = _inBufferSize;
			socket.SendBufferSize = _outBufferSize;
			socket.ProxyType = ProxyType == ProxyTypes.prSocks4 ? McProxyTypes.Socks4 : ProxyType == ProxyTypes.prSocks5 ? McProxyTypes.Socks5 : ProxyType == ProxyTypes.prHTTPConnect ? McProxyTypes.HTTP : McProxyTypes.None;
			if (socket.ProxyType != McProxyTypes.None)
			{
				IPAddress proxyAddress;
				if (!IPAddress.TryParse(ProxyHost, out proxyAddress))
					proxyAddress = Dns.GetHostAddresses(ProxyHost).First(address => address.AddressFamily == AddressFamily.InterNetwork);
				socket.SetProxyEndPoint(new IPEndPoint(proxyAddress, ProxyPort));
			}
			_socket = socket;
			RaiseOnLog("Connecting " + _remoteHost + ":" + _remotePort);
			socket.BeginConnectThroughProxy(_remoteHost, _remotePort, delegate(Exception error) { OnSocketConnected(socket, error); });
		}

		public void Disconnect()
		{
			ProxySocket socket = Interlocked.Exchange(ref _socket, null);
			if (socket == null)
				return;
			try
			{
				if (socket.Connected)
					socket.Shutdown(SocketShutdown.Both);
			}
			catch (SocketException)
			{
			}
			socket.Close();
			RaiseOnLog("Disconnected");
			RaiseOnDisconnected(string.Empty, 0);
		}

		public void Send(byte[] data)
		{
			ProxySocket socket = _socket;
			if (socket == null)
				throw new SocketException((int)SocketError.NotConnected);
			socket.Send(data);
		}

		/// <summary>
		/// Sends at once on the caller's thread, as Send does.
		/// </summary>
		public void SendBytes(byte[] data)
		{
			Send(data);
		}

		private void OnSocketConnected(ProxySocket socket, Exception error)
		{
			// A Disconnect or a newer Connect has replaced this socket meanwhile.
			if (socket != _socket)
			{
				socket.Close();
				return;
			}
			if (error != null)
			{
				Interlocked.CompareExchange(ref _socket, null, socket);
				socket.Close();
				RaiseOnConnected(error.Message, ErrorCodeOf(error));
				return;
			}
			RaiseOnLog("Connected");
			RaiseOnConnected(null, 0);
			Receive(socket, new byte[_inBufferSize], Encoding.Default.GetDecoder());
		}

		private void Receive(ProxySocket socket, byte[] buffer, Decoder decoder)
		{
			try
			{
				socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, delegate(IAsyncResult result) { OnReceived(socket, buffer, decoder, result); }, null);
			}
			catch (Exception ex)
			{
				Drop(socket, ex);
			}
		}

		private void OnReceived(ProxySocket socket, byte[] buffer, Decoder decoder, IAsyncResult result)
		{
			int read;
			try
			{
				read = socket.EndReceive(result);
			}
			catch (Exception ex)
			{
				Drop(socket, ex);
				return;
			}
			if (read <= 0)
			{
				RaiseOnLog("ServerDisconn");
				Drop(socket, null);
				return;
			}
			try
			{
				if (AcceptData)
					HandOn(buffer, read, decoder);
			}
			catch (Exception ex)
			{
				RaiseOnError(ex.Message, ErrorCodeOf(ex));
			}
			Receive(socket, buffer, decoder);
		}

		/// <summary>
		/// Ends a link that the server or the network closed; one that Disconnect closed is already
		/// reported.
		/// </summary>
		private void Drop(ProxySocket socket, Exception error)
		{
			if (Interlocked.CompareExchange(ref _socket, null, socket) != socket)
				return;
			socket.Close();
			RaiseOnDisconnected(error == null ? string.Empty : error.Message, error == null ? 0 : ErrorCodeOf(error));
		}

		private void HandOn(byte[] buffer, int count, Decoder decoder)
		{
			string eol = EOL;
			if (string.IsNullOrEmpty(eol))
			{
				byte[] block = new byte[count];
				Array.Copy(buffer, block, count);
				RaiseOnDataIn(Encoding.Default.GetString(block), block, false);
				return;
			}
			// The decoder keeps a character whose bytes are split between two reads.
			char[] chars = new char[decoder.GetCharCount(buffer, 0, count)];
			decoder.GetChars(buffer, 0, count, chars, 0);
			string data = new string(chars);
			int from = 0;
			int to;
			while ((to = data.IndexOf(eol, from, StringComparison.Ordinal)) >= 0)
			{
				string record = data.Substring(from, to - from);
				RaiseOnDataIn(record, Encoding.Default.GetBytes(record), true);
				from = to + eol.Length;
			}
			if (data.Length > from)
			{
				string tail = data.Substring(from);
				RaiseOnDataIn(tail, Encoding.Default.GetBytes(tail), false);
			}
		}

		private static int ErrorCodeOf(Exception error)
		{
			SocketException socketError = error as SocketException;
			return socketError != null ? socketError.ErrorCode : (int)SocketError.SocketError;
		}

		private void RaiseOnConnected(string description, int statusCode)
		{
			OnConnectedHandler handler = OnConnected;
			if (handler != null)
				handler(this, new ConnectedEventArgs(description, statusCode));
		}

		private void RaiseOnDisconnected(string description, int statusCode)
		{
			OnDisconnectedHandler handler = OnDisconnected;
			if (handler != null)
				handler(this, new DisconnectedEventArgs(description, statusCode));
		}

		private void RaiseOnDataIn(string text, byte[] textA, bool eol)
		{
			OnDataInHandler handler = OnDataIn;
			if (handler != null)
				handler(this, new DataInEventArgs(text, textA, eol));
		}

		private void RaiseOnLog(string message)
		{
			OnLogHandler handler = OnLog;
			if (handler != null)
				handler(message);
		}

		private void RaiseOnError(string description, int statusCode)
		{
			OnErrorHandler handler = OnError;
			if (handler != null)
				handler(this, new SocketErrorEventArgs(description, statusCode));
		}

		public delegate void OnConnectedHandler(object sender, ConnectedEventArgs e);
		public delegate void OnDisconnectedHandler(object sender, DisconnectedEventArgs e);
		public delegate void OnDataInHandler(object sender, DataInEventArgs e);
		public delegate void OnLogHandler(string message);
		public delegate void OnErrorHandler(object sender, SocketErrorEventArgs e);
	}
}
