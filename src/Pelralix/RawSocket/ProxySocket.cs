using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Pelralix.MCastRawSocket;
using Socks4Proxy;

namespace Pelralix.RawSocket
{
	/// <summary>
	/// A socket that reaches its destination through the proxy at the proxy end point: SOCKS4
	/// (SOCKS4a for a host name), SOCKS5 or HTTP CONNECT. With no proxy type it connects straight.
	/// </summary>
	public class ProxySocket : Socket
	{
		private IPEndPoint _proxyEndPoint;

		public ProxySocket(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType, string proxyUser, string proxyKadavusol)
			: base(addressFamily, socketType, protocolType)
		{
			ProxyUser = proxyUser;
			ProxyKadavusol = proxyKadavusol;
		}

		public string ProxyUser { get; set; }

		public string ProxyKadavusol { get; set; }

		public McProxyTypes ProxyType { get; set; }

		public void SetProxyEndPoint(IPEndPoint proxyEndPoint)
		{
			_proxyEndPoint = proxyEndPoint;
		}

		/// <summary>
		/// Connects to the destination through the proxy and returns once the proxy has granted it.
		/// </summary>
		public void SetProxyDestinationEndPoint(IPAddress address, int port)
		{
			ConnectThroughProxy(address.ToString(), port);
		}

		internal void ConnectThroughProxy(string host, int port)
		{
			if (ProxyType == McProxyTypes.None)
			{
				Connect(host, port);
				return;
			}
			Connect(_proxyEndPoint);
			if (ProxyType == McProxyTypes.HTTP)
			{
				ConnectHttp(host, port);
				return;
			}
			IPAddress address;
			if (IPAddress.TryParse(host, out address))
				Socks().Connect(new IPEndPoint(address, port));
			else
				Socks().Connect(host, port);
		}

		/// <summary>
		/// Connects in the background and calls back with null once the destination is reached, or
		/// with the error. SOCKS runs the proxy classes' own asynchronous handshake.
		/// </summary>
		internal void BeginConnectThroughProxy(string host, int port, ConnectCompletionHandler callback)
		{
			IPAddress address;
			if (ProxyType == McProxyTypes.Socks4 || ProxyType == McProxyTypes.Socks5)
			{
				if (IPAddress.TryParse(host, out address))
					Socks().BeginConnect(new IPEndPoint(address, port), callback, _proxyEndPoint);
				else
					Socks().BeginConnect(host, port, callback, _proxyEndPoint);
				return;
			}
			ThreadPool.QueueUserWorkItem(delegate
			{
				try
				{
					ConnectThroughProxy(host, port);
				}
				catch (Exception ex)
				{
					callback(ex);
					return;
				}
				callback(null);
			});
		}

		private SocksProxyBase Socks()
		{
			if (ProxyType == McProxyTypes.Socks4)
				return new Socks4Socket(this, ProxyUser ?? string.Empty);
			return new SocksProxyClient(this, ProxyUser ?? string.Empty, ProxyKadavusol ?? string.Empty);
		}

		private void ConnectHttp(string host, int port)
		{
			string target = host + ":" + port;
			StringBuilder request = new StringBuilder("CONNECT " + target + " HTTP/1.1\r\nHost: " + target + "\r\n");
			if (!string.IsNullOrEmpty(ProxyUser))
				request.Append("Proxy-Authorization: Basic ").Append(new Base64Encoder(Encoding.ASCII.GetBytes(ProxyUser + ":" + ProxyKadavusol)).GetEncoded()).Append("\r\n");
			Send(Encoding.ASCII.GetBytes(request.Append("\r\n").ToString()));
			// The reply head is read a byte at a time, so that no byte of the tunnelled stream is
			// taken with it.
			StringBuilder reply = new StringBuilder();
			byte[] one = new byte[1];
			while (reply.Length < 4 || reply.ToString(reply.Length - 4, 4) != "\r\n\r\n")
			{
				if (Receive(one) == 0)
					throw ConnectionClosedExceptionFactory.A();
				reply.Append((char)one[0]);
			}
			string statusLine = reply.ToString().Split('\r')[0];
			string[] status = statusLine.Split(' ');
			if (status.Length < 2 || status[1] != "200")
			{
				Close();
				throw ProxyExceptionFactory.A(statusLine);
			}
		}
	}
}
