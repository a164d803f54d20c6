namespace Socks4Proxy {
	#region Using Directives

	using System;
	using Pelralix.RawSocket;
	using global::Socks4Proxy;

	#endregion

	internal sealed class NoAuthenticator : SocksAuthenticator
	{
		public NoAuthenticator(System.Net.Sockets.Socket socket)
			: base(socket)
		{
		}

		public override void Authenticate()
		{
		}

		public override void BeginAuthenticate(AuthCompletionCallback callback)
		{
			CompletionNotifier.A(callback, null);
		}
	}

	internal sealed class UsernamePasswordAuthenticator : SocksAuthenticator
	{
		private string username;
		private string password;
		public UsernamePasswordAuthenticator(System.Net.Sockets.Socket socket, string username, string password)
			: base(socket)
		{
			this.Username = username;
			this.Password = password;
		}

		private byte[] BuildRequest()
		{
			byte[] message = new byte[3 + StringByteCounter.A(this.Username) + StringByteCounter.A(this.Password)];
			message[0] = (byte)1;
			message[1] = (byte)StringByteCounter.A(this.Username);
			ByteArrayCopier.A(StringEncoder.A(DefaultEncodingProvider.A(), this.Username), 0, message, 2, StringByteCounter.A(this.Username));
			message[StringByteCounter.A(this.Username) + 2] = (byte)StringByteCounter.A(this.Password);
			ByteArrayCopier.A(StringEncoder.A(DefaultEncodingProvider.A(), this.Password), 0, message, StringByteCounter.A(this.Username) + 3, StringByteCounter.A(this.Password));
			return message;
		}

		public override void Authenticate()
		{
			SocketSender.A(this.Socket, BuildRequest());
			byte[] reply = new byte[2];
			int read = 0;
			while (read != 2)
			{
				read += SocketReceiver.A(this.Socket, reply, read, 2 - read, System.Net.Sockets.SocketFlags.None);
			}

			if (reply[1] != 0)
			{
				SocketCloser.A(this.Socket);
				throw AuthenticationExceptionFactory.A(StringTable.ReadString(1));
			}
		}

		public override void BeginAuthenticate(AuthCompletionCallback callback)
		{
			authCallback = callback;
			SocketSendStarter.A(this.Socket, BuildRequest(), 0, 3 + StringByteCounter.A(this.Username) + StringByteCounter.A(this.Password), System.Net.Sockets.SocketFlags.None, new System.AsyncCallback(this.OnRequestSent), this.Socket);
		}

		private void OnRequestSent(System.IAsyncResult result)
		{
			try
			{
				SocketConnectCompleter.A(this.Socket, result);
				this.Buffer = new byte[2];
				SocketReceiveStarter.A(this.Socket, this.Buffer, 0, 2, System.Net.Sockets.SocketFlags.None, new System.AsyncCallback(this.OnReplyReceived), this.Socket);
			}
			catch (System.Exception ex)
			{
				CompletionNotifier.A(authCallback, ex);
			}
		}

		private void OnReplyReceived(System.IAsyncResult result)
		{
			try
			{
				this.Received = this.Received + SocketReceiveEnder.A(this.Socket, result);
				if (this.Received == this.Buffer.Length)
				{
					if (this.Buffer[1] == 0)
					{
						CompletionNotifier.A(authCallback, null);
					}
					else
					{
						throw AuthenticationExceptionFactory.A(StringTable.ReadString(80));
					}
				}
				else
				{
					SocketReceiveStarter.A(this.Socket, this.Buffer, this.Received, this.Buffer.Length - this.Received, System.Net.Sockets.SocketFlags.None, new System.AsyncCallback(this.OnReplyReceived), this.Socket);
				}
			}
			catch (System.Exception ex)
			{
				CompletionNotifier.A(authCallback, ex);
			}
		}

		private string Username
		{
			get
			{
				return username;
			}

			set
			{
				if (value == null)
				{
					throw NullArgumentExceptionFactory.A();
				}

				username = value;
			}
		}

		private string Password
		{
			get
			{
				return password;
			}

			set
			{
				if (value == null)
				{
					throw NullArgumentExceptionFactory.A();
				}

				password = value;
			}
		}
	}

}
