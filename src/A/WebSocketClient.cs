/*
 * Wraps a single websocket-sharp connection and forwards its lifecycle to three delegate fields.
 * Connect builds a new socket limited to TLS 1.2, hooks the four socket events and starts an
 * asynchronous connect. Connected therefore fires later from the open event, not when Connect
 * returns. Incoming text goes to DataReceived and closes go to Disconnected with the close code,
 * while errors are only logged. SendMessage and IsConnected both depend on the socket field, which
 * Disconnect clears.
 */
using System;
using System.Security.Authentication;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using WebSocketSharp;

namespace A
{
	internal class WebSocketClient
	{
		private WebSocket webSocket;

		internal Action Connected;

		internal Action<short> Disconnected;

		internal Action<string> DataReceived;

		internal bool IsConnected
		{
			get
			{
				if (webSocket != null)
				{
					return webSocket.ReadyState == WebSocketState.Open;
				}
				return false;
			}
		}

		internal void Connect()
		{
			try
			{
				webSocket = new WebSocket(ServerConstant.T(), new string[0]);
				webSocket.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
				webSocket.OnOpen += WebSocketOpened;
				webSocket.OnClose += WebSocketClosed;
				webSocket.OnMessage += WebSocketMessageReceived;
				webSocket.OnError += WebSocketErrorReceived;
				webSocket.Log.Level = LogLevel.Error;
				webSocket.Log.File = System.Windows.Forms.Application.StartupPath + "\\WebSocket.log";
				if (webSocket != null && webSocket.ReadyState != WebSocketState.Open)
				{
					webSocket.ConnectAsync();
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException("Connect --> ", ex);
			}
		}

		/// <summary>
		/// Closes with the normal-closure code 1000 and drops the socket. IsConnected then reads
		/// false, and a new Connect is needed before sending.
		/// </summary>
		internal void Disconnect()
		{
			try
			{
				if (webSocket != null)
				{
					webSocket.Close(1000, null);
					webSocket = null;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException("Disconnect -->", ex);
			}
		}

		/// <summary>
		/// Messages are dropped with a log entry, not queued, when they are empty or when the
		/// socket is missing or not open.
		/// </summary>
		internal void SendMessage(string e)
		{
			try
			{
				if (!string.IsNullOrEmpty(e))
				{
					if (webSocket != null)
					{
						if (IsConnected)
						{
							webSocket.Send(e);
							return;
						}
					}
					GeneralEvents.Reference.LogState(this, "WS NOT CONNECTED");
				}
				else
				{
					GeneralEvents.Reference.LogState(this, "WS REQEUST EMPTY");
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException("SendMsg -->", ex);
			}
		}

		private void WebSocketOpened(object e, EventArgs i)
		{
			try
			{
				GeneralEvents.Reference.LogState(this, "WSConnected");
				if (Connected != null)
				{
					Connected();
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException("WSConnected", ex);
			}
		}

		private void WebSocketClosed(object e, CloseEventArgs i)
		{
			try
			{
				// Clamps the close code to fit a short, so 40000 is passed on as 32767 while 1000
				// passes unchanged.
				short code = (short)((i.Code <= 32767) ? i.Code : 32767);
				GeneralEvents.Reference.LogState(this, "WSDisconnected" + code.ToString());
				if (Disconnected != null)
				{
					Disconnected(code);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException("WSDisconnected -->", ex);
			}
		}

		private void WebSocketMessageReceived(object e, MessageEventArgs i)
		{
			try
			{
				// Empty data is logged and never reaches DataReceived.
				if (!string.IsNullOrEmpty(i.Data))
				{
					if (DataReceived != null)
					{
						DataReceived(i.Data);
					}
					else
						GeneralEvents.Reference.LogState(this, "TransData is null");
				}
				else
				{
					GeneralEvents.Reference.LogState(this, "Empty Response from server");
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException("WSReceiveTransData", ex);
			}
		}

		private void WebSocketErrorReceived(object e, ErrorEventArgs i)
		{
			try
			{
				string text = string.Empty;
				if (i.Exception != null)
				{
					// Uses the inner exception's code and message when there is one. The logged
					// line still starts with the outer exception's HResult.
					if (i.Exception.InnerException == null)
					{
						text = $"ExceptionCode -->{i.Exception.HResult}, ExceptionMessage -->{i.Exception.Message}";
					}
					else
					{
						Exception innerException = i.Exception.InnerException;
						text = $"ExceptionCode -->{innerException.HResult}, ExceptionMessage -->{innerException.Message}";
					}
				}
				if (i.Exception != null)
				{
					GeneralEvents.Reference.LogState(this, $"WSErrorReceived -->{i.Exception.HResult}{text}");
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException("WSErrorReceived", ex);
			}
		}
	}
}
