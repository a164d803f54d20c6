/*
 * Runs a TCP server that accepts clients, splits each client's byte stream into length-prefixed
 * frames and hands each complete frame to subscribers. Setting Listening to true starts
 * StartListening on a background thread, which binds the socket and starts the ProcessPacket
 * thread. It then posts one BeginAccept at a time, waiting on allDone between them. AcceptCallback
 * gives each client an ID and starts ReadCallback, which copies every received chunk into
 * ReceivedQueue. ProcessPacket drains that queue, joins each chunk to the connection's leftover
 * bytes in DicPartial and raises DataInEvent for each whole frame. ConnList, DicPartial and
 * ReceivedQueue are shared across these threads.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public partial class SocketListener
    {
        /// <summary>
        /// Holds the receive-queue limit, read from the QueueLimit app setting in the constructor;
        /// ReadCallback clears ReceivedQueue once it holds more than this many chunks.
        /// </summary>
        private int ServerPortNumber = 100;
        //Port number used to communicate with clients
        public string ServerIP = "";
        /// <summary>
        /// Together with ServerIP, forms the endpoint StartListening binds, so both must be set
        /// before Listening is switched on; ServerIP must be text that IPAddress.Parse accepts.
        /// </summary>
        public int ServerPort;
        //Thread states 
        public Thread tServerStart;
        public Thread tProcess;
        /// <summary>
        /// True while the accept loop in StartListening should keep running; AcceptCallback also
        /// checks it so that a callback arriving after a stop returns early.
        /// </summary>
        private bool bListening = false;
        /// <summary>
        /// Paces the accept loop: StartListening resets it and waits on it after each BeginAccept;
        /// AcceptCallback sets it when a client arrives, and the Listening setter sets it to wake
        /// the loop on stop.
        /// </summary>
        private ManualResetEvent allDone = new ManualResetEvent(false);
        /// <summary>
        /// Bytes of a not-yet-complete frame for each connection ID; the accept, read and
        /// processing threads all lock on this dictionary before touching it.
        /// </summary>
        public Dictionary<int, byte[]> DicPartial = new Dictionary<int, byte[]>();
        /// <summary>
        /// Carries pairs of connection ID and received chunk from ReadCallback, which runs on
        /// socket callback threads, to the single ProcessPacket thread.
        /// </summary>
        private CQueue<KeyValuePair<int, byte[]>> ReceivedQueue = new CQueue<KeyValuePair<int, byte[]>>("ReceivedQueue");

        /// <summary>
        /// Last connection ID handed out; StartListening resets it to 0 and AcceptCallback
        /// increments it atomically, so IDs start at 1.
        /// </summary>
        private int ServerId = 0;
        /// <summary>
        /// Open connections by ID; it is locked on itself wherever entries are added, removed or
        /// copied.
        /// </summary>
        public Dictionary<int, StateObject> ConnList = new Dictionary<int, StateObject>();
        private Socket listenerSocket;
        /// <summary>
        /// Copy of ConnList taken at shutdown so the sockets can be closed without holding the
        /// ConnList lock.
        /// </summary>
        private Dictionary<int, StateObject> connections;

        public SocketListener()
        {
            ServerId = 0;
            this.ConnList = new Dictionary<int, StateObject>();
            // TryParse sets the out value to 0 when it fails, so the default of 100 is put back
            // explicitly.
            if (!Int32.TryParse(System.Configuration.ConfigurationManager.AppSettings["QueueLimit"], out ServerPortNumber))
            {
                ServerPortNumber = 100;
            }
        }

        public int QueueCount { get { return ReceivedQueue.Count; } }

        public System.Threading.ThreadState ProcesThreadState
        {

            get
            {
                if (tProcess != null)
                {
                    return tProcess.ThreadState;
                }
                else
                {
                    return System.Threading.ThreadState.Unstarted;
                }
            }
        }

        /// <summary>
        /// Switching to true starts StartListening on a new background thread. Switching to false
        /// clears the flag first and then sets allDone, so the waiting loop wakes, sees the flag
        /// and goes on to close every connection.
        /// </summary>
        public bool Listening
        {
            get
            {
                return this.bListening;
            }
            set
            {
                if (this.bListening != value)
                {
                    this.bListening = value;
                    if (this.bListening)
                    {
                        //Thread Start
                        this.tServerStart = new Thread(this.StartListening);
                        this.tServerStart.Name = "SocketListening";
                        this.tServerStart.IsBackground = true;
                        this.tServerStart.Start();
                    }
                    else
                    {
                        bool success = this.allDone.Set();
                    }
                }//if(this.bListening!=value)
            }
        } //  Listening

        public event EventHandler<SocketConnectionEventArgs> ConnectionEvent;
        public event EventHandler<SocketConnectionEventArgs> DisconnectionEvent;
        public event EventHandler<SocketDataInEventArgs> DataInEvent;
        private void OnConnection(SocketConnectionEventArgs e)
        {
            if (this.ConnectionEvent != null)
            {
                this.ConnectionEvent(this, e);
            }
        }
        private void OnDisconnection(SocketConnectionEventArgs e)
        {
            if (this.DisconnectionEvent != null)
            {
                this.DisconnectionEvent(this, e);
            }
        }
        private void OnDataIn(SocketDataInEventArgs e)
        {
            if (this.DataInEvent != null)
            {
                this.DataInEvent(this, e);
            }
        }

        /// <summary>
        /// Replaces the frame-processing thread, aborting any current one first; StartListening
        /// does the same on its own when it starts.
        /// </summary>
        public void StartThreadProcesssData()
        {
            if (this.tProcess != null)
            {
                this.tProcess.Abort();
            }
            this.tProcess = new Thread(this.ProcessPacket);
            this.tProcess.Name = "PacketProcessor";
            this.tProcess.IsBackground = true;
            this.tProcess.Start();
        }

        //Start the Socket
        public void StartListening()
        {
            // Set here as well as in the setter, so the accept loop also runs when this method is
            // called directly.
            this.bListening = true;
            ServerId = 0;
            lock (this.ConnList)
            {
                this.ConnList.Clear();
            }
            APILogger.Instance.Info("Socket Starting IP: " + ServerIP + " Port: " + ServerPort.ToString());
            // IPAddress.Parse throws on bad text here, before the try block, so a bad ServerIP
            // ends this thread without reaching the catch below.
            IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Parse(ServerIP), ServerPort);

            if (this.tProcess != null)
            {
                this.tProcess.Abort();
            }
            this.tProcess = new Thread(this.ProcessPacket);
            this.tProcess.Name = "PacketProcessor";
            this.tProcess.IsBackground = true;
            this.tProcess.Start();

            // Create a TCP/IP socket.  
            this.listenerSocket = new Socket(AddressFamily.InterNetwork,
                SocketType.Stream, ProtocolType.Tcp);
            try
            {
                // Bind the socket to the local endpoint and listen for incoming connections.  
                this.listenerSocket.Bind(localEndPoint);
                APILogger.Instance.Info("Socket Started Successfully IP: " + localEndPoint.Address?.ToString() + " Port: " + localEndPoint.Port.ToString());
                this.listenerSocket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, 1);
                // Backlog of 100 pending connections; accepted sockets are handed off one at a
                // time through the loop below.
                this.listenerSocket.Listen(100);
                try
                {
                    while (this.bListening)
                    {
                        // Set the event to nonsignaled state.  
                        bool success1 = allDone.Reset();

                        // Start an asynchronous socket to listen for connections.  
                        APILogger.Instance.Info("Before Waiting ServerPort: " + ServerPort.ToString());
                        IAsyncResult result = this.listenerSocket.BeginAccept(
                            new AsyncCallback(this.AcceptCallback),
                            this.listenerSocket);

                        // Wait until a connection is made before moving foward.  
                        bool success = allDone.WaitOne();
                    }
                }
                catch (Exception exp)
                {
                    GeneralEvents.Reference.RaiseOnLogger(null, "Listening Error: " + exp.Message + "\n" + exp.StackTrace);
                }
                // Close all sockets

                this.connections = null;
                lock (this.ConnList)
                {
                    // Copied under the lock, because ReadCallback may remove entries while the
                    // sockets are being shut down.
                    this.connections = new Dictionary<int, StateObject>(this.ConnList);
                }
                try
                {
                    foreach (KeyValuePair<int, StateObject> pair in this.connections)
                    {
                        pair.Value.workSocket.Shutdown(SocketShutdown.Both);
                        pair.Value.workSocket.Disconnect(false);
                    }
                }
                catch (Exception exp)
                {
                    GeneralEvents.Reference.RaiseOnLogger(null, "Socket Close Error: " + exp.Message + "\n" + exp.StackTrace);
                }
                this.listenerSocket.Close();
                if (this.tServerStart != null)
                {
                    this.tServerStart.Abort();
                }
            }//End try
            catch (Exception exp)
            {
                // Catches failures of Bind, Listen or the socket option; the processor thread
                // started above keeps running.
                APILogger.Instance.LogException(exp);
            }//End catch
        }//End StartListning

        private void AcceptCallback(IAsyncResult result)
        {
            // Signals the accept loop first, so it posts the next BeginAccept while this client is
            // still being set up.
            bool success = allDone.Set();
            // After a stop, the wait was released by the setter. A late callback returns here and
            // never calls EndAccept.
            if (!this.bListening)
            {
                return;
            }
            // Interlocked gives each accepted client a distinct ID even if callbacks overlap; the
            // first client after StartListening gets 1.
            int tempServerId = System.Threading.Interlocked.Increment(ref ServerId);
            // Get the socket that handles the client request.  
            Socket listener = (Socket)result.AsyncState;
            IPAddress[] hostAddresses = Dns.GetHostAddresses(Dns.GetHostName());
            Socket handler = listener.EndAccept(result);
            APILogger.Instance.Info("Connected To Server: Listner: " + ServerPort.ToString() + " Client: " + ((System.Net.IPEndPoint)handler.RemoteEndPoint).Address?.ToString());
            // Create the state object.  
            handler.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, 1);
            handler.ReceiveBufferSize = 5 * 1024;
            handler.SendBufferSize = 5 * 1024;
            handler.Ttl = 128;
            handler.ReceiveTimeout = 0;
            handler.SendTimeout = 0;
            StateObject state = new StateObject();
            state.workSocket = handler;
            state.ConnectionID = tempServerId;
            lock (this.ConnList)
            {
                this.ConnList.Add(tempServerId, state);
            }
            SocketConnectionEventArgs e = new SocketConnectionEventArgs();
            e.ConnectionId = tempServerId;
            e.Description = state.workSocket.RemoteEndPoint.ToString();
            e.StatusCode = 0;
            OnConnection(e);
            // The empty entry must exist before any receive starts, because ProcessPacket reads
            // DicPartial[pat.Key] without checking for the key.
            lock (this.DicPartial)
            {
                this.DicPartial[tempServerId] = new byte[0];
            }
            if (state.workSocket.Connected)
            {
                // Reads at most 1024 bytes per receive into the state's buffer; each completed
                // read posts the next one from ReadCallback.
                IAsyncResult iResult = handler.BeginReceive(state.buffer, 0, 1024, SocketFlags.None, new AsyncCallback(this.ReadCallback), state);
            }
        }

        private void ReadCallback(IAsyncResult result)
        {
            // Retrieve the state object and the handler socket  
            // from the asynchronous state object.  
            StateObject state = (StateObject)result.AsyncState;
            Socket handler = state.workSocket;
            SocketError sError = new SocketError();
            int bytesRead = 0;
            try
            {
                bytesRead = handler.EndReceive(result, out sError);

                if (sError != SocketError.Success)
                {
                    APILogger.Instance.Info(": " + sError.ToString() + " Size" + bytesRead.ToString());
                }

                APILogger.Instance.Info("Data Received: Length:" + bytesRead.ToString() + " Content:" + ((bytesRead >= 4) ? BitConverter.ToInt32(state.buffer, 0).ToString() : string.Empty) + " Thread State: " + tProcess.ThreadState.ToString() + " Queue:" + ReceivedQueue.Count.ToString());
                // A read of at least 6 bytes whose bytes 4 and 5 form the Int16 value 11 is also
                // parsed as an OrderRequest, just to log it; the chunk is queued either way.
                if (bytesRead >= 6)
                {
                    if (BitConverter.ToInt16(new byte[2] { state.buffer[4], state.buffer[5] }, 0) == 11)
                    {
                        OrderRequest req = new OrderRequest(state.buffer);
                        APILogger.Instance.Info("OrderRequest: " + req.GetStructInfo());
                    }
                }
                // When the backlog passes the limit, every queued chunk from all connections is
                // dropped, not just this connection's.
                if (this.ReceivedQueue.Count > ServerPortNumber)
                {
                    CleanConnection();
                    APILogger.Instance.Info("Queue Exceeded:" + this.ReceivedQueue.Count.ToString());
                }
            }
            catch (SocketException ex)
            {
                APILogger.Instance.LogException(ex);
            }
            catch (Exception ex)
            {
                APILogger.Instance.LogException(ex);
            }
            try
            {
                // A positive count means data arrived; zero means the peer closed the connection,
                // or the read above threw and left the count at 0.
                if (bytesRead > 0)
                {
                    byte[] buffer = new byte[bytesRead];
                    // The bytes are copied out because the next BeginReceive reuses state.buffer
                    // while this chunk waits in the queue.
                    buffer = this.GetByteArrayFromStructure(state.buffer, 0, bytesRead);
                    this.ReceivedQueue.Enqueue(new KeyValuePair<int, byte[]>(state.ConnectionID, buffer));
                    // ReCheck for data;
                    IAsyncResult iResult = handler.BeginReceive(state.buffer, 0, 1024, SocketFlags.None, new AsyncCallback(this.ReadCallback), state);
                }
                else
                {
                    lock (this.ConnList)
                    {
                        bool success = this.ConnList.Remove(state.ConnectionID);
                    }
                    lock (this.DicPartial)
                    {
                        // The entry is reset to empty rather than removed, so a chunk still queued
                        // for this ID can still find it in ProcessPacket.
                        this.DicPartial[state.ConnectionID] = new byte[0];
                    }
                    SocketConnectionEventArgs e = new SocketConnectionEventArgs();
                    e.ConnectionId = state.ConnectionID;
                    e.Description = state.workSocket.RemoteEndPoint.ToString();
                    e.StatusCode = 0;
                    this.OnDisconnection(e);
                }
            }
            catch (Exception ex)
            {
                APILogger.Instance.LogException(ex);
            }
        }

        private void SendCallback(Socket handler, byte[] data)
        {
            // Starts an asynchronous send of the whole array; completion and any error are handled
            // in SendCallbackInternal.
            IAsyncResult result = handler.BeginSend(data, 0,data.Length, SocketFlags.None, new AsyncCallback(this.SendCallbackInternal), handler);
        }

        private void SendCallbackInternal(IAsyncResult ar)
        {
            try
            {

                int value = ((Socket)ar.AsyncState).EndSend(ar);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,ex.Message);
            }

        }

        /// <summary>
        /// Unknown IDs and null data are ignored without any message; send errors are reported
        /// through GeneralEvents.
        /// </summary>
        public void SendDataToID(int connectionId, byte[] data)
        {
            try
            {
                if (this.ConnList.ContainsKey(connectionId))
                {
                    if (data != null)
                    {
                        StateObject client = this.ConnList[connectionId];
                        this.SendCallback(client.workSocket, data);
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "Send Error: " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Wraps the text in a GeneralMessage with TransCode 99 and sends it to the first entry in
        /// ConnList. When ConnList is empty, FirstOrDefault returns key 0, which no connection has,
        /// so nothing is sent.
        /// </summary>
        public void Send(string msg)
        {
            GeneralMessage resData = new GeneralMessage();
            resData.Message = msg;
            resData.TransCode = 99;
            KeyValuePair<int, StateObject> pair = ConnList.FirstOrDefault();
            SendDataToID(pair.Key, resData.StructToByte());

        }
        // Data validity Check
        /// <summary>
        /// Drops the packets waiting in the receive queue once it has grown past its limit.
        /// </summary>
        private void CleanConnection()
        {
            this.ReceivedQueue.Clear();
        }

        /// <summary>
        /// Returns a new array holding length bytes copied from CompleteStructure, starting at
        /// StartPosition; for example (buf, 0, 6) copies buf[0] through buf[5].
        /// </summary>
        public byte[] GetByteArrayFromStructure(byte[] CompleteStructure, int StartPosition, int length)
        {
            byte[] subPart = new byte[length];
            for (int counter = 0; counter < length; counter++)
            {
                subPart[counter] = CompleteStructure[StartPosition + counter];
            }
            return subPart;
        }

        private int isDataCompleted(byte[] data)
        {
            try
            {
                int ordNo = 0;
                ordNo = BitConverter.ToInt16(data, 0);
                if (ordNo <= data.Length)
                {
                    return ordNo;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "Data Completion Check Error: " + exp.Message + "\n" + exp.StackTrace);
            }
            return 0;
        }

        /// <summary>
        /// Reads the first four bytes as an Int32 frame length that counts the header too, and
        /// returns it only when the buffer holds at least that many bytes. For 10 bytes whose
        /// header says 6, it returns 6; with a header of 12, it returns 0 and the caller waits for
        /// more data.
        /// </summary>
        private int isDataCompletedTest(byte[] data)
        {
            int ordNo = 0;
            try
            {
                if (data.Length > 2)
                {
                    ordNo = BitConverter.ToInt32(data, 0);
                    APILogger.Instance.Info("Order Length: " + ordNo.ToString() + " Testing Complete Data...");
                    if (data.Length >= ordNo)
                    {
                        APILogger.Instance.Info("Order Length: " + ordNo.ToString() + " Data Completed.");
                        return ordNo;
                    }
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "Data Completion Test Error: " + exp.Message + "\n" + exp.StackTrace);
            }
            return 0;
        }

        /// <summary>
        /// Runs forever on the PacketProcessor thread. Each chunk is appended to the connection's
        /// saved leftover and split into frames until what remains is incomplete. Example: 3 saved
        /// bytes plus a 7-byte chunk whose header says 10 yields one 10-byte frame and an empty
        /// leftover.
        /// </summary>
        private void ProcessPacket()
        {
            byte[] TempCompleteData = new byte[0];
            byte[] TempPartialData = new byte[0];
            int iIsDataCompleted = 0;
            KeyValuePair<int, byte[]> pat = default(KeyValuePair<int, byte[]>);
            while (true)
            {
                try
                {
                    pat = this.ReceivedQueue.Dequeue();
                    lock (this.DicPartial)
                    {
                        TempPartialData = this.DicPartial[pat.Key];
                    }
                    iIsDataCompleted = 0;
                    // The saved leftover is copied in first and the new chunk after it, so the
                    // bytes keep their order on the wire.
                    Array.Resize(ref TempCompleteData, TempPartialData.Length);
                    Buffer.BlockCopy(TempPartialData, 0, TempCompleteData, 0, TempPartialData.Length);
                    Array.Resize(ref TempCompleteData, pat.Value.Length + TempPartialData.Length);
                    Buffer.BlockCopy(pat.Value, 0, TempCompleteData, TempPartialData.Length, pat.Value.Length);
                    iIsDataCompleted = this.isDataCompletedTest(TempCompleteData);
                    while (iIsDataCompleted > 0)
                    {
                        byte[] bComData = new byte[iIsDataCompleted];
                        Buffer.BlockCopy(TempCompleteData, 0, bComData, 0, iIsDataCompleted);
                        APILogger.Instance.Info("Data Arrived for Processing connection ID: " + pat.Key.ToString() + " Data Length:" + iIsDataCompleted.ToString());
                        SocketDataInEventArgs e = new SocketDataInEventArgs();
                        e.ConnectionId = pat.Key;
                        e.TextB = bComData;
                        OnDataIn(e);
                        // Example: 10 combined bytes holding a 6-byte frame leave 4 bytes, which
                        // are moved to the front and tested again as the start of the next frame.
                        int iRemainingDataLength = TempCompleteData.Length - iIsDataCompleted;
                        if (iRemainingDataLength > 0)
                        {
                            Array.Resize(ref TempPartialData, 0);
                            Array.Resize(ref TempPartialData, iRemainingDataLength);
                            Buffer.BlockCopy(TempCompleteData, iIsDataCompleted, TempPartialData, 0, iRemainingDataLength);
                            Array.Resize(ref TempCompleteData, 0);
                            Array.Resize(ref TempCompleteData, iRemainingDataLength);
                            TempCompleteData = TempPartialData;
                            iIsDataCompleted = this.isDataCompletedTest(TempCompleteData);
                        }
                        else
                        {
                            Array.Resize(ref TempCompleteData, 0);
                            Array.Resize(ref TempPartialData, 0);
                            iIsDataCompleted = 0;
                        }
                    }//End while
                    lock (this.DicPartial)
                    {
                        // Stores whatever did not form a whole frame; this is an empty array when
                        // the last frame ended exactly at the end of the data.
                        this.DicPartial[pat.Key] = (TempCompleteData);
                    }
                    // Array.Resize allocates a new array and assigns it to the variable, so the
                    // array just stored in DicPartial is left as it is.
                    Array.Resize(ref TempCompleteData, 0);
                    Array.Resize(ref TempPartialData, 0);
                } //End try
                catch (ThreadAbortException exp)
                {
                    APILogger.Instance.LogException(System.DateTime.Now.ToString("HH:mm:ss.fff") + " Thread Aborted. Data Processing Thread: " + Thread.CurrentThread.Name + " restarting.", exp);
                }
                catch (Exception exp)
                {
                    APILogger.Instance.LogException("Error While Writing Data to Buffer From Queue " + exp.Message + " Data Will Be Lost.\n" + exp.StackTrace, exp);
                }
            }//End while
        }//End Process
    }
}
