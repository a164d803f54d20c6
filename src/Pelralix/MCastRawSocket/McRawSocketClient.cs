using System;
using Pelralix.RawSocket;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Threading;
using System.Text;

namespace Pelralix.MCastRawSocket
{
	#region Public Classes
	#region McRawSocketClient Class
	/// <summary>
	/// UDP multicast client. An async receive callback queues each datagram as a string, and a
	/// background thread splits the queued strings into records at EOL and raises OnDataIn for
	/// each.
	/// </summary>
	public class McRawSocketClient
	{
		public McRawSocketClient()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// Only stores the group and port. Nothing is opened until Connect is called.
		/// </summary>
		public McRawSocketClient(string remoteHost, int remotePort)
		{
			this.InitializeComponent();
			_remoteHost = remoteHost;
			_remotePort = remotePort;			
		}
		// Data members
		bool _Linger = true;
		Socket _socket;
		public int TimeToLive = 5;
		/// <summary>
		/// These events are static, so every instance of the class shares the same three events.
		/// </summary>
		private static ManualResetEvent connectDone = new ManualResetEvent(false);
		private static ManualResetEvent sendDone = new ManualResetEvent(false);
		private static ManualResetEvent receiveDone = new ManualResetEvent(false);
		// Properties
		public bool Linger
		{
			get{return _Linger;}
			set{_Linger = value;}
		}

		public string MulticastGroup
		{
			get{return _remoteHost;}
			set{_remoteHost = value;}
		}

		public int RemotePort
		{
			get{return _remotePort;}
			set{_remotePort = value;}
		}

		public int InBufferSize
		{
			get { return _InBufferSize; }
			set { _InBufferSize = value; }
		}

		public int OutBufferSize
		{
			get { return _OutBufferSize; }
			set { _OutBufferSize = value; }
		}

		public bool Connected
		{
			get { return _Connected; }
			set { _Connected = value; }
		}

		public int Timeout
		{
			get { return _Timeout; }
			set { _Timeout = value; }
		}

		public string EOL
		{
			get { return _EOL; }
			set { _EOL = value; }
		}

		public bool AcceptData
		{
			get { return _AcceptData; }
			set{ _AcceptData = value; }
		}

      public McProxyTypes FirewallType
      {
			get { return _FirewallType; }
			set { _FirewallType = value; }
		}

		public int FirewallPort
		{
			get { return _FirewallPort; }
			set { _FirewallPort = value; }
		}

		public string FirewallKadavusol
		{
			get { return _FirewallKadavusol; }
			set { _FirewallKadavusol = value; }
		}

		public string FirewallUser
		{
			get { return _FirewallUser; }
			set { _FirewallUser = value; }
		}

		public string FirewallHost
		{
			get { return _FirewallHost; }
			set { _FirewallHost = value; }
		}

		// Events
		public event OnConnectedHandler OnConnected;
		public event OnDisconnectedHandler OnDisconnected;
		public event OnDataInHandler OnDataIn;
		public event OnErrorHandler OnError;
		public void RaiseOnConnected(string description, int statusCode)
		{
			// The delegate is copied to a local first, so an unsubscribe on another thread between
			// the null check and the call cannot cause a NullReferenceException. The same pattern
			// is used in the other Raise methods.
			OnConnectedHandler onConn = OnConnected;
			if (onConn!=null)
				onConn(this, new ConnectedEventArgs(description, statusCode));
		}
		public void RaiseOnDisconnected(string description, int statusCode)
		{
			OnDisconnectedHandler onDisconn = OnDisconnected;
			if (onDisconn!=null)
				onDisconn(this, new DisconnectedEventArgs(description, statusCode));
		}
		public void RaiseOnDataIn(string text, byte[] textA, bool EOL)
		{
			OnDataInHandler onDataIn = OnDataIn;
			if (onDataIn!=null)
				onDataIn(this, new DataInEventArgs(text, textA,EOL));
		}
		public void RaiseError(string description, int statusCode)
		{
			OnErrorHandler onError = OnError;
			if (onError!=null)
				onError(this, new SocketErrorEventArgs(description, statusCode));
		}

		// Methods------------
		internal void InitializeComponent()
		{
			_Timeout = 2000;
			_InBufferSize = 2048;
			_OutBufferSize = 100;
			_FirewallType = McProxyTypes.None;
		}
    
		/// <summary>
		/// Expects ar.AsyncState to be the Socket that started BeginConnect. Every outcome,
		/// including failure, is reported through OnConnected, and only status 0 means connected.
		/// </summary>
		public void ConnectCallBack(IAsyncResult ar)
		{
			try
			{
				// Initialize the server object to the socket created by the callback.
				_socket = (Socket) ar.AsyncState;

				// Check for a Null socket.
				if (_socket==null) 
				{
					RaiseOnConnected("No socket refrence.", 1);
					return;
				}

				// Enable Connect event call
				_socket.EndConnect(ar);
				connectDone.Set();

				// If Firewall is none, OnConnected method will be called.
				// Else, Wait until Join process is done.
				if (_FirewallType == McProxyTypes.None)
				{
					_Connected = true;
					RaiseOnConnected(null, 0);
					Receive();
				}
				else
				{
					// Builds the join line as "join|maddress=<group>|mport=<port>|uid=<encoded
					// user|kadavusol>" followed by CR LF.
					string uid = encodeUIDKadavusol(_FirewallUser, _FirewallKadavusol);
					string strRequest = "join|maddress=" + _remoteHost + "|mport=" + _remotePort + "|uid=" + uid + "\r\n";
					byte[] sendBuffer = System.Text.Encoding.ASCII.GetBytes(strRequest);
					byte[] buffer = new byte[500];

					EndPoint remoteEndPoint = new IPEndPoint(IPAddress.Parse(_remoteHost), _remotePort);
					int bytesSent = _socket.SendTo(sendBuffer, 0, sendBuffer.Length, SocketFlags.None, remoteEndPoint);
					_socket.Receive(buffer);

					if (System.Text.Encoding.ASCII.GetString(buffer).IndexOf("smjoinerr") == 0)
						Disconnect();
					else
					{
						_Connected = true;
						RaiseOnConnected(null, 0);
						Receive();
					}
				}
			}
			catch (SocketException se)
			{
				// For exceptions other than SocketException, the status is the exception's hash
				// code, so callers cannot compare it against fixed values.
				RaiseOnConnected(se.Message, se.ErrorCode);
			}
			catch (Exception exp)
			{
				RaiseOnConnected(exp.Message, exp.GetHashCode());
			}
		}
		/// <summary>
		/// Runs on an I/O thread. It decodes the datagram as UTF-8, queues it for the record
		/// thread, and posts the next receive.
		/// </summary>
		private void ReceiveCallback(IAsyncResult ar)
		{
			try
			{
				StateObject state = (StateObject) ar.AsyncState;
				EndPoint remoteEndPoint = new IPEndPoint(IPAddress.Any, _remotePort);

				// Check for a Null socket. Do not call OnConnected event.
				if (_socket==null) 
				{
					return;
				}

				// Determine if new data has arrived from this connection. If so, process the data.
				// Otherwise, end the connection and terminate this connection from remote host.
                
				// Read data from the remote device.
				int bytesRead = _socket.EndReceiveFrom(ar, ref remoteEndPoint);

				// Data is recieved and done
				if (bytesRead > 0)
				{
					// There  might be more data, so store the data receied so far.
					string strBuffer = UTF8Encoding.UTF8.GetString(state.buffer, 0, bytesRead);
					// Removes NUL characters from both ends only. A NUL inside the text is kept.
					strBuffer = strBuffer.Trim('\0');
					// The string is already copied out of state.buffer, so reusing that buffer for
					// the next receive cannot change the queued text. A zero-length datagram takes
					// the else branch, which also posts the next receive.
					queue.EnQueue(strBuffer);

					// Get the rest of the data.
					IAsyncResult Receive = _socket.BeginReceiveFrom(state.buffer, 0, state.BufferSize, SocketFlags.None, ref remoteEndPoint, new AsyncCallback(ReceiveCallback), state);
				}
				else
				{
					// An empty datagram carries no data; wait for the next one.
					receiveDone.Set();
					_socket.BeginReceiveFrom(state.buffer, 0, state.BufferSize, SocketFlags.None, ref remoteEndPoint, new AsyncCallback(ReceiveCallback), state);
				}
			}
			catch (SocketException se)
			{
				// Any exception ends the receive loop because no new receive is posted. Only a
				// socket error also stops the record thread.
				threadAlive = false; /*After error, receiving is over;  stop the receive thread */
				RaiseOnDisconnected(se.Message, se.ErrorCode);
			}
			catch (ArgumentException ae)
			{
				RaiseOnDisconnected(ae.Message, ae.GetHashCode());
			}
			catch (Exception exp)
			{
				RaiseOnDisconnected(exp.Message, exp.GetHashCode());
			}
		}
		private void EndSend(IAsyncResult ar)
		{
			try
			{
				((Socket)ar.AsyncState).EndSendTo(ar);
				sendDone.Set();
			}
			catch (Exception exp)
			{
				if (OnError!=null)
					OnError(this, new SocketErrorEventArgs(exp.Message,exp.GetHashCode()));
			}
		}
		public static void Dispose()
		{
		}
    
		#region Receive data thread
		void StartThread()
		{
			try
			{
				//Initiate the thread to parse the incoming data.
				receiveThread = new Thread(new ThreadStart(ReceiveThreadEntry));
				receiveThread.Name = "McRawSocketClient";
				// A background thread does not keep the process alive after the foreground threads
				// exit.
				receiveThread.IsBackground = true;
				receiveThread.Start();
			}
			catch (ThreadAbortException ex)
			{
				if (OnError!=null)
					OnError(this, new SocketErrorEventArgs("ReceiveThreadEntry", ex.GetHashCode()));
			}
			catch (ThreadStateException ex)
			{
				if (OnError!=null)
					OnError(this, new SocketErrorEventArgs("Thread is in an invalid ThreadState for the method call." + ex.Message, ex.GetHashCode()));
			}
			catch (Exception exp)
			{
				if (OnError!=null)
					OnError(this, new SocketErrorEventArgs(exp.Message, exp.GetHashCode()));
			}
		}

		/// <summary>
		/// Runs until threadAlive is cleared. An exception while handling one queued string is
		/// reported through OnError, and the loop goes on with the next string.
		/// </summary>
		void ReceiveThreadEntry()
		{
			try
			{
				// Find the frame
				// Try to find the start and end of the record in the buffer, if we're processing records
				// If record found, send back via OnDataInHandle event.
				while (threadAlive)
				{
					try
					{
						// Get data from queue
						object o=queue.DeQueue();
						string data=(string)o;

						// With EOL "\r\n", the string "A\r\nB\r\nC" raises "A" (EOL true), then
						// "B" (EOL true), then "C" (EOL false).
						int fr=0;
                        int to = data.IndexOf(_EOL, fr);

                        // A marker at the very start of the string raises an empty record with
                        // EOL true.
                        while (to >= 0)
                        {
                            RaiseOnDataIn(data.Substring(fr, to - fr), UTF8Encoding.UTF8.GetBytes(data.Substring(fr, to - fr)), true);
                            fr = to + _EOL.Length;
                            to = data.IndexOf(_EOL, fr);
                        }

						if ((data.Length)>fr)
						{
							// There might be another chance that user doesn't attach _EOL character
							// whether the text is consist of _EOL character or not, function returns OnDataIn event.
							RaiseOnDataIn(data.Substring(fr), UTF8Encoding.UTF8.GetBytes(data.Substring(fr)), false);
						}
					}
					catch (Exception exp)
					{
						if (OnError!=null)
							OnError(this, new SocketErrorEventArgs(exp.Message, exp.GetHashCode()));
					}
				}
			}
			catch (ThreadStateException ex)
			{
				if (OnError!=null)
					OnError(this, new SocketErrorEventArgs("SendThreadEntry::" + ex.Message, ex.GetHashCode()));
			}
			catch (ThreadAbortException ex)
			{
				if (OnError!=null)
					OnError(this, new SocketErrorEventArgs("SendThreadEntry::" + ex.Message, ex.GetHashCode()));
			}
			catch (Exception exp)
			{
				if (OnError!=null)
					OnError(this, new SocketErrorEventArgs(exp.Message, exp.GetHashCode()));
			}
		}
		void StopThread()
		{
            // threadAlive is cleared before Join so the record loop can see it and exit. Join has
            // no timeout and waits until the thread returns.
            threadAlive = false;
			queue = null;
			try
			{
				if (receiveThread != null)
					receiveThread.Join();
			}
			catch (SecurityException ex)
			{
				if (OnError!=null)
					OnError(this, new SocketErrorEventArgs(ex.Message, ex.GetHashCode()));
			}
			catch (ThreadStateException ex)
			{
				if (OnError!=null)
					OnError(this, new SocketErrorEventArgs("SendThreadEntry::" + ex.Message, ex.GetHashCode()));
			}
			catch (ThreadAbortException ex)
			{
				if (OnError!=null)
					OnError(this, new SocketErrorEventArgs("SendThreadEntry::" + ex.Message, ex.GetHashCode()));
				Thread.Sleep(500);
			}
			catch (Exception exp)
			{
				if (OnError!=null)
					OnError(this, new SocketErrorEventArgs(exp.Message, exp.GetHashCode()));
			}
			finally
			{
				receiveThread = null;
			}
		}
		#endregion

		/// <summary>
		/// Adds a multicast group that Connect joins besides MulticastGroup; a group added twice is
		/// joined once.
		/// </summary>
		public void AddMCastGroup(string group)
		{
			if (!_mcastGroups.Contains(group))
				_mcastGroups.Add(group);
		}

		/// <summary>
		/// Connects to the group on the RemotePort already set.
		/// </summary>
		public void Connect(string serverIP)
		{
			Connect(serverIP, RemotePort);
		}

		public void Connect(string serverIP, int serverPort)
		{
			try
			{
				MulticastGroup = serverIP;
				RemotePort = serverPort;
				Connect();
			}
			catch (Exception exp)
			{
				throw exp;
			}
		}

		/// <summary>
		/// For None, HTTP and a SOCKS socket that is not yet connected, the switch breaks and
		/// Receive below starts the queue, the thread and the first read. A connected SOCKS socket
		/// returns after its own Receive, so Receive runs only once per call.
		/// </summary>
		public void Connect()
		{
			try
			{
				IPAddress ipRel=null;
				IPEndPoint ipe=null;

				switch (_FirewallType)
				{
					case McProxyTypes.None:
						// Binding to any local address on the group's port lets datagrams sent to
						// the group reach this socket.
						IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Any, this.RemotePort);
						try
						{
							// The name is resolved through DNS first. If that throws,
							// MulticastGroup is parsed as a literal IP address.
							ipRel = Dns.Resolve(this.MulticastGroup).AddressList[0];
						}
						catch
						{
							try
							{
								ipRel = IPAddress.Parse(this.MulticastGroup);
							}
							catch (Exception ex)
							{
								this.RaiseOnConnected(ex.Message, 750);
								return;
							}
						}
						ipe = new IPEndPoint(ipRel, this.RemotePort);

						this._socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
						_socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Debug, 1);
						// On Windows, a socket must be bound before it can join a multicast group,
						// so Bind comes before AddMembership.
						_socket.Bind(localEndPoint);
						_socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, TimeToLive);
						_socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(ipRel));
						// The groups added through AddMCastGroup are joined on the same socket.
						foreach (string group in _mcastGroups)
							_socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(IPAddress.Parse(group)));
						_Connected = true;
						// This path reports status 0, as the other connected paths do.
						this.RaiseOnConnected(null, 0);
						break;

					case McProxyTypes.HTTP:
						ipRel = Dns.Resolve(_FirewallHost).AddressList[0];
						ipe = new IPEndPoint(ipRel, _FirewallPort);
						this._socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
						break;

					case McProxyTypes.Socks4:
					case McProxyTypes.Socks5:
						ipRel = Dns.Resolve(_FirewallHost).AddressList[0];
						ipe = new IPEndPoint(ipRel, _FirewallPort);
						ProxySocket proxySocket = new ProxySocket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp, this._FirewallUser, this._FirewallKadavusol);
						proxySocket.SetProxyEndPoint(ipe);
						proxySocket.ProxyUser = _FirewallUser;
						proxySocket.ProxyKadavusol = _FirewallKadavusol;
						proxySocket.ProxyType = _FirewallType;
						proxySocket.SetProxyDestinationEndPoint(IPAddress.Parse(_remoteHost), _remotePort);
						_socket = proxySocket;

						// Goes straight to the connected state only if the proxy socket reports
						// Connected right after it is built.
						if (_socket.Connected)
						{
							_Connected = true;
							RaiseOnConnected(null, 0);
							Receive();
							return;
						}
						break;
				}
				Receive();
			}
			catch( Exception exp )
			{
				RaiseOnConnected(exp.Message,exp.GetHashCode());
			}
		}
    
		public void Disconnect()
		{
			try
			{
				if ((_socket != null)&&(_Connected))
				{
					// Normal socket close, shut down both stream
					_Connected = false;
					// _Connected was cleared above, so a handler that calls Disconnect again takes
					// the else branch.
					if (_socket.Connected)
						_socket.Shutdown(SocketShutdown.Both);
					_socket.Close();
					// A receive callback that runs after this line returns at its null check
					// without raising events.
					_socket=null;
					// OnDisconnected is raised before the record thread is stopped.
					RaiseOnDisconnected("",0);
					StopThread();
				}
				else
					_Connected = false;
			}
			catch (SocketException exp)
			{
				RaiseOnDisconnected(exp.ToString(),(int)exp.SocketErrorCode);
			}
			catch (ObjectDisposedException exp)
			{
				RaiseOnDisconnected(exp.ToString(),exp.GetHashCode());
			}
			catch (ThreadAbortException exp)
			{
				RaiseOnDisconnected("",exp.GetHashCode());
			}
			catch (Exception exp)
			{
				RaiseOnDisconnected(exp.ToString(),exp.GetHashCode());
			}
		}
    
		public void Receive()
		{
			// Begin receiving the data(in asynchronous)
			try
			{
				// Initiate socket state and thread
				this.queue = new MyQueue<string>();
				threadAlive = true;
				// The record thread and queue exist before the first read is posted, so the first
				// datagram has a queue to go into.
				StartThread();

				// Initiate socket object    
				StateObject state = new StateObject();
				// InBufferSize is read here, so a Config change applies from the next Receive.
				// Setting BufferSize sizes state.buffer to match, and it caps each read.
				state.BufferSize = _InBufferSize;
				state.workSocket = _socket;

				// Ready to receive data
				EndPoint remoteEndPoint = new IPEndPoint(IPAddress.Any, _remotePort);
				IAsyncResult Receive = this._socket.BeginReceiveFrom(state.buffer, 0, state.BufferSize, SocketFlags.None,ref remoteEndPoint, new AsyncCallback(ReceiveCallback), state);
			}
			catch (ThreadAbortException exp)
			{
				RaiseError(exp.ToString(), 130010);
			}
			catch (ThreadStateException exp)
			{
				if (OnError!=null)
					OnError(this, new SocketErrorEventArgs("Thread is in an invalid ThreadState for the method call." + exp.Message, exp.GetHashCode()));
			}
			catch (Exception exp)
			{
				if (OnError!=null)
					OnError(this, new SocketErrorEventArgs(exp.Message, exp.GetHashCode()));
			}
		}
		#region UDP methods
		public void Send(string data)
		{
			// The text is encoded as UTF-8, which matches the UTF-8 decoding on the receive side.
			byte[] buffer = UTF8Encoding.UTF8.GetBytes(data);
			Send(buffer);
		}

		public void Send(byte[] data)
		{
			int offset = 0;
			EndPoint remoteEndPoint = new IPEndPoint(IPAddress.Parse(_remoteHost), _remotePort);

			// Each chunk is a separate datagram. With 250 bytes and OutBufferSize 100, the sends
			// are 0..99, 100..199 and then 200..249. OutBufferSize must be positive, because with
			// 0 the offset never advances. Empty data sends one zero-length datagram.
			while (data.Length > offset + _OutBufferSize)
			{
				IAsyncResult Send = this._socket.BeginSendTo(data, offset, _OutBufferSize,SocketFlags.None, remoteEndPoint,new AsyncCallback(EndSend),_socket);
				offset += _OutBufferSize;
			}

			IAsyncResult ar = this._socket.BeginSendTo(data, offset, data.Length - offset, SocketFlags.None, remoteEndPoint, new AsyncCallback(EndSend), _socket);
		}
		#endregion

		public void Config(string configParameter)
		{
			// buffer size should be set using Config method.
			// In other event vars, constructor of event handlers will initialize buffer size.
			try
			{
				// Expects "Name=Value", for example "InBufferSize=4096". The name is
				// case-sensitive. Input without "=" throws IndexOutOfRangeException, and anything
				// after a second "=" is ignored.
				string[] strTemp=configParameter.Split('=');
				string strItem=strTemp[0];
				switch (strItem)
				{
					case "InBufferSize":
						this._InBufferSize = Convert.ToInt32(strTemp[1]);
						break;
					case "OutBufferSize":
						this._OutBufferSize = Convert.ToInt32(strTemp[1]);
						break;
					default:
						throw new Exception("No such config parameter");
				}
			}
			catch (IndexOutOfRangeException e)
			{
				throw e;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// User and kadavusol are joined with '|' before encoding, so a '|' inside either one
		/// cannot be told apart from the separator. Encoding.ASCII turns non-ASCII characters into
		/// '?'.
		/// </summary>
		public static string encodeUIDKadavusol(string uid, string kadavusol)
		{
			string uidKadavusol = uid + "|" + kadavusol;
			Base64Encoder encoder = new Base64Encoder(System.Text.Encoding.ASCII.GetBytes(uidKadavusol));
			StringBuilder sb = new StringBuilder();
			sb.Append(encoder.GetEncoded());
			return sb.ToString();
		}

		#region Private Data Members
      // Sockets and sockets lists
		private Thread receiveThread;
		internal bool threadAlive = false;
        internal int _Timeout;
        internal int _InBufferSize;
        internal int _OutBufferSize;
        internal string _remoteHost;
        internal int _remotePort;
        internal bool _Connected = false;
        internal bool _AcceptData;
        internal McProxyTypes _FirewallType;
        internal string _FirewallHost;
        internal string _FirewallUser;
        internal string _FirewallKadavusol;
        internal int _FirewallPort;
        internal string _EOL = "\r\n";
		private MyQueue<string> queue = null;
		private readonly System.Collections.Generic.List<string> _mcastGroups = new System.Collections.Generic.List<string>();
        #endregion

        // Event dispatchers

        public delegate void OnConnectedHandler(object sender, ConnectedEventArgs e);
		public delegate void OnDisconnectedHandler(object sender, DisconnectedEventArgs e);
		public delegate void OnDataInHandler(object sender, DataInEventArgs e);
		public delegate void OnDataSplitHandler(object sender, DataSplitEventArgs e);
		public delegate void OnErrorHandler(object sender, SocketErrorEventArgs e);
	}
	#endregion
	#endregion
}

namespace Pelralix.MCastRawSocket
{
	/// <summary>
	/// The firewall a McRawSocketClient reaches its group through.
	/// </summary>
	public enum McProxyTypes
	{
		None,
		HTTP,
		Socks4,
		Socks5
	}
}
