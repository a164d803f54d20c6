namespace Pelralix.MCastRawSocket
{
    #region Using Directives

    using System;
    using System.Security.Authentication;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Net.Sockets;

    #endregion
    
    #region State Object for receving client data
    /// <summary>
    /// The <see cref="StateObject" /> class represents 
    /// the <b>Socket server</b>'s data buffer where client data 
    /// will be held for while processing incoming data. 
    /// 
    /// <remarks>
    /// <para>This class is utilized to contain information
    /// the state of each client socket.</para>
    /// </remarks>
    /// </summary>
    public class StateObject
    {
        public Socket workSocket = null;
        public byte[] buffer;
        private int _BufferSize = 256;
        public System.Text.StringBuilder sb = new System.Text.StringBuilder();

        public StateObject()
        {
            buffer = new byte[_BufferSize];
        }
        public int BufferSize
        {
            get { return _BufferSize; }
            set { _BufferSize = value; buffer = new byte[_BufferSize]; }
        } 
    }

    #endregion
}

namespace Pelralix.RawSocket
{
    using System;

    #region ***SocketClient Auxillary Classes***
    #region ***CS Events Args Classes***
    /// <summary>
    /// This is used to provide custom event arguments for the Receive event.
    /// </summary>
    public class MyEventArgs : EventArgs
    {
        private string m_Data;

        public MyEventArgs(string messageData)
        {
            m_Data = messageData;
        }

        public string Message
        {
            get { return m_Data; }
            set { m_Data = value; }
        }
    }

    /// <summary>
    /// This is used to provide custom event arguments for the Connected event.
    /// </summary>
    public class ConnectedEventArgs : EventArgs
    {
        private string m_Description;
        private int m_StatusCode;

        public ConnectedEventArgs(string Description, int StatusCode)
        {
            m_Description = Description;
            m_StatusCode = StatusCode;
        }

        public string ErrMsg
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public int ErrCode
        {
            get { return m_StatusCode; }
            set { m_StatusCode = value; }
        }
    }

    /// <summary>
    /// This is used to provide custom event arguments for the Disconnected event.
    /// </summary>
    public class DisconnectedEventArgs : EventArgs
    {
        private string m_Description;
        private int m_StatusCode;

        public DisconnectedEventArgs(string Description, int StatusCode)
        {
            m_Description = Description;
            m_StatusCode = StatusCode;
        }

        public string ErrMsg
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public int ErrCode
        {
            get { return m_StatusCode; }
            set { m_StatusCode = value; }
        }
    }

    /// <summary>
    /// This is used to provide custom event arguments for the DataIn event.
    /// </summary>
    public class DataInEventArgs : EventArgs
    {
        private string m_Text;
        private byte[] m_TextA;
        private bool m_EOL;

        public DataInEventArgs(string text, byte[] textA, bool EOL)
        {
            m_Text = text;
            m_TextA = textA;
            m_EOL = EOL;
        }

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public byte[] TextA
        {
            get { return m_TextA; }
            set { m_TextA = value; }
        }

        public bool EOL
        {
            get { return m_EOL; }
            set { m_EOL = value; }
        }
    }

    /// <summary>
    /// This is to handle the log messages from class.
    /// </summary>
    public class SocketLogDataEventArgs : EventArgs
    {
        private string m_Description;
        private int m_StatusCode;

        public SocketLogDataEventArgs(string Description, int StatusCode)
        {
            m_Description = Description;
            m_StatusCode = StatusCode;
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public int StatusCode
        {
            get { return m_StatusCode; }
            set { m_StatusCode = value; }
        }
    }

    /// <summary>
    /// This is to handle the Error messages from class.
    /// </summary>
    public class SocketErrorEventArgs : EventArgs
    {
        private string m_Description;
        private int m_StatusCode;

        public SocketErrorEventArgs(string Description, int StatusCode)
        {
            m_Description = Description;
            m_StatusCode = StatusCode;
        }

        public string ErrorMessage
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public int ErrorCode
        {
            get { return m_StatusCode; }
            set { m_StatusCode = value; }
        }
    }

    /// <summary>
    /// This is to handle the Data Split messages from class.
    /// </summary>
    public class DataSplitEventArgs : EventArgs
    {
        private string m_EOL;
        private string m_Data;

        public DataSplitEventArgs(string eol, string data)
        {
            m_EOL = eol;
            m_Data = data;
        }

        public string EOL
        {
            get { return m_EOL; }
            set { m_EOL = value; }
        }

        public string Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }
    }

    #endregion
    #endregion
}
