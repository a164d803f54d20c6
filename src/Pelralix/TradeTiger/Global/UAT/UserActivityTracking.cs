/*
 * Collects activity records and file uploads onto one queue and forwards them to a net.tcp service
 * client from a single background thread. SendToServer and SendFileToServer only enqueue, and they
 * drop records with no login id. The thread takes each item, creates the client through
 * ConnectToServer on first use, and submits either the record's dictionary or, when a path came
 * with it, the record plus the gzipped file. Login tracking keeps one session record from
 * StoreLoginData through SendLoginDatatoServer, and the channel's Closed handler reconnects while
 * the session id is positive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Windows;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Pelralix.TradeTiger.Global.UserActivity;

namespace Pelralix.TradeTiger.Global.UAT
{
	#region UserActivityTracking
	/// <summary>
	/// UserActivityTracking
	/// </summary>
	public static partial class UserActivityTracking
	{
		/// <summary>
		/// Member
		/// </summary>
		private static Thread threadUat = null;
		/// <summary>
		/// Each item pairs a record with a file path; a null or empty path means a plain record,
		/// and a non-empty path means a file upload.
		/// </summary>
		private static CQueue<Tuple<UATHeader, string>> uatQueue = new CQueue<Tuple<UATHeader, string>>("UATQueue");
		private static ITracking _iUAT;
		private static string endpointAddress;
		private static bool _isServiceOpened;
		/// <summary>
		/// While this is true, dequeued items are discarded without being sent; the Closed handler
		/// sets it and Opened, Faulted and Disconnect clear it.
		/// </summary>
		private static bool _isConnectStarted;
		// for User Login Tracking
		private static LoginInfo _loginInfo;
		private static bool _isLoginSend = false;
		/// <summary>
		/// One session record is reused across calls, so Login_Count accumulates until a logout
		/// clears it.
		/// </summary>
		private static UATSession userLoginInfo;

		/// <summary>
		/// Static Constructor
		/// </summary>
		static UserActivityTracking()
		{
			// Create thread and start		
			threadUat = new Thread(UATThread);
			threadUat.Name = "UserActivityTrackingThread";
			// Background, so the endless loop does not keep the process alive on exit.
			threadUat.IsBackground = true;
			// Started in the static constructor, so the consumer runs as soon as the class is
			// first touched.
			threadUat.Start();
		}

		#region SendToServer
		/// <summary>
		/// UAT_DataAccess_Layer::SendToServer
		/// </summary>
		/// <param name="uatData"></param>
		public static void SendToServer(UATHeader uatData)
		{
			try
			{
				// Records without a login id are dropped with no log entry.
				if (string.IsNullOrEmpty(uatData.LoginId))
				{
					return;
				}
				uatQueue.Enqueue(Tuple.Create(uatData, (string)null));
			}
			catch (Exception ex)
			{
				GeneralHandlers.WriteExceptionLog(GeneralEvents.Reference, "SendToServer", ex);
			}
		}

		/// <summary>
		/// UATThread
		/// </summary>
		private static void UATThread()
		{
			// The loop never ends; a failure on one item is logged and the next item is taken.
			while (true)
			{
				try
				{
					Tuple<UATHeader, string> uatItem = uatQueue.Dequeue(); // blocking wait
					// When IsInstantSend is false the dequeued item is discarded, not requeued.
					if (IsInstantSend)
					{
						if (_isConnectStarted == false)
						{
							if (_isServiceOpened == false)
							{
								ConnectToServer();
								// The flag is set whatever ConnectToServer did, so if no client
								// was created, each later item falls to the null-client log below.
								_isServiceOpened = true;
							}

							if (_iUAT != null)
							{
								if (uatItem.Item1 is UATDataLog)
								{
									Dictionary<string, object> ss = ((UATDataLog)uatItem.Item1).toDictionary();
								}
								else if (string.IsNullOrEmpty(uatItem.Item2))
								{
									// Plain record: its fields go as one dictionary.
									_iUAT.SubmitData(uatItem.Item1.toDictionary());
								}
								else
								{
									// A path was given, so the file is read and compressed on this
									// thread before submitting.
									Compress(uatItem);
								}
							}
							else
							{
								GeneralHandlers.WriteExceptionLog(GeneralEvents.Reference, "WCF is null" + uatItem.ToString());
							}
						}
					}
				}
				catch (ThreadAbortException)
				{
					// The runtime raises ThreadAbortException again at the end of this catch, so
					// the thread still ends after logging.
					GeneralHandlers.WriteDebugLog(GeneralEvents.Reference, "Thread aborted");
				}
				catch (Exception ex)
				{
					GeneralHandlers.WriteExceptionLog(GeneralEvents.Reference, "UAT Thread : UATThread", ex);
				}
			}
		}

		#endregion

		// UAT For files in local server
		#region SendFileToServer
		public static void SendFileToServer(string path, UATHeader uatData)
		{
			try
			{
				if (string.IsNullOrEmpty(uatData.LoginId))
				{
					return;
				}
				// Only the path is queued, so the file must still exist when the thread reaches
				// this item.
				uatQueue.Enqueue(Tuple.Create(uatData, path));
			}
			catch (Exception ex)
			{
				GeneralHandlers.WriteExceptionLog(GeneralEvents.Reference, "UAT File Tracking : SendFileToServer", ex);
			}
		}

		/// <summary>
		/// Opens with FileShare.ReadWrite so a file another process still has open for writing can
		/// be read, and loops because Read may return fewer bytes than asked.
		/// </summary>
		public static byte[] ReadFile(string filePath)
		{
			byte[] buffer;
			using (FileStream fileStream = new FileStream(filePath, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite))
			{
				int length = (int)fileStream.Length;  // get file length
				buffer = new byte[length];            // create buffer
				int count;                            // actual number of bytes read
				int sum = 0;                          // total number of bytes read

				// read until Read method returns 0 (end of the stream has been reached)
				while ((count = fileStream.Read(buffer, sum, length - sum)) > 0)
					sum += count;  // sum is a buffer offset for next reading
			}
			return buffer;
		}
		#endregion

		// UAT For User Login Tracking
		#region Login Tracking
		public static void StoreLoginData(LoginInfo loginData)
		{
			// Only stored; nothing is sent until SendLoginDatatoServer.
			_loginInfo = loginData;
		}

		#endregion

		#region DisConnectService
		/// <summary>
		/// The flags are reset after Close returns, so the next dequeued item makes the thread
		/// create a new client.
		/// </summary>
		public static void Disconnect()
		{
			if (_iUAT != null)
			{
				(_iUAT as System.ServiceModel.IClientChannel).Close();
				_isServiceOpened = false;
				_isConnectStarted = false;
			}
		}
		#endregion

		#region SendLoginDatatoServer
		public static void SendLoginDatatoServer(bool isLogin)
		{
			// Without stored login data the call does nothing.
			if (_loginInfo != null)
			{
				if (userLoginInfo == null)
				{
					userLoginInfo = new UATSession();
					userLoginInfo.LDUsed = _loginInfo.LDUsed;
					userLoginInfo.ProxyUsed = _loginInfo.ProxyUsed;
					userLoginInfo.ServerName = _loginInfo.ServerName;
				}
				userLoginInfo.IsLogin = isLogin;
				_isLoginSend = true;
				if(isLogin) // Only login count needs to be sent
				{
					// For example, two login calls before a logout give Login_Count 2.
					userLoginInfo.Login_Count += 1;
				}
				// The record is queued by reference and turned into a dictionary only when the
				// thread sends it.
				UserActivityTracking.SendToServer(userLoginInfo);
				if(!isLogin)
				{
					// After a logout both are cleared, so the next login needs StoreLoginData
					// again and starts a new session record.
					userLoginInfo = null;
					_loginInfo = null;
				}
			}
		}
		#endregion

		/// <summary>
		/// Sends a file record: the record's fields with the file's name and its bytes, gzipped.
		/// </summary>
		private static void Compress(Tuple<UATHeader, string> uatItem)
		{
			Dictionary<string, object> data = uatItem.Item1.toDictionary();
			byte[] fileBytes = ReadFile(uatItem.Item2);
			using (MemoryStream compressed = new MemoryStream())
			{
				using (System.IO.Compression.GZipStream zip = new System.IO.Compression.GZipStream(compressed, System.IO.Compression.CompressionMode.Compress))
				{
					zip.Write(fileBytes, 0, fileBytes.Length);
				}
				data["FileName"] = Path.GetFileName(uatItem.Item2);
				// Taken after the GZipStream is disposed, which flushes its remaining compressed
				// bytes and trailer into the memory stream.
				data["FileData"] = compressed.ToArray();
			}
			_iUAT.SubmitData(data);
		}

		#region ConnectToServer
		public static void ConnectToServer()
		{
			try
			{
				// Without this config value no new client is created and _iUAT keeps its previous
				// value.
				if (ExchangeData.LanguageConfigDetails == null)
				{
					return;
				}
				endpointAddress = string.Concat("net.tcp://", ExchangeData.LanguageConfigDetails, "GLOBAL_UAT_ENDPOINT");
				NetTcpBinding tcpBinding = new NetTcpBinding();
				tcpBinding.TransactionFlow = false;
				tcpBinding.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign;
				tcpBinding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
				tcpBinding.Security.Mode = SecurityMode.None;

				EndpointAddress ep = new EndpointAddress(endpointAddress);
				_iUAT = new ITracking_Client(tcpBinding, ep);
				(_iUAT as IClientChannel).Closed += new EventHandler(_iUAT_Closed);
				(_iUAT as IClientChannel).Faulted += new EventHandler(_iUAT_Faulted);
				(_iUAT as IClientChannel).Opened += new EventHandler(_iUAT_Opened);
			}
			catch (Exception ex)
			{
				GeneralHandlers.WriteDebugLog(GeneralEvents.Reference, ex.ToString());
			}
		}

		private static void _iUAT_Opened(object sender, EventArgs e)
		{
			_isConnectStarted = false;
		}

		private static void _iUAT_Faulted(object sender, EventArgs e)
		{
			_isConnectStarted = false;
		}
		private static void _iUAT_Closed(object sender, EventArgs e)
		{
			_isConnectStarted = true;
			// Reconnects only while a session id is positive; otherwise _isConnectStarted stays
			// true and the thread discards items.
			if(Constants.SessionID >0)
			{
				_isConnectStarted = false;
				ConnectToServer();
			}
		}
		#endregion
	}

	#endregion UserActivityTracking
}
