// Stand-in for NSpring logging (NSpring.Logging; not served by NuGet): a logger that appends its lines to a file, with the members TradeTiger calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace NSpring.Logging
{
    public enum Level
    {
        None,
        Debug,
        Verbose,
        Info,
        Warning,
        Exception
    }

    /// <summary>
    /// Writes each entry as one line ("time level: message") to its file. Entries wait in memory while
    /// buffering is on, until BufferSize of them are held or the logger is closed.
    /// </summary>
    public class Logger
    {
        private static readonly Dictionary<string, Logger> named = new Dictionary<string, Logger>(StringComparer.OrdinalIgnoreCase);

        private readonly string fileName;
        private readonly List<string> pending = new List<string>();
        private string lastMessage;

        public Logger(string fileName)
        {
            this.fileName = fileName;
            AutoFlush = true;
        }

        public static Logger GetFileLogger(string fileName) => new Logger(fileName);

        public static Logger CreateFileLogger(string fileName) => new Logger(fileName);

        /// <summary>The one logger of the file named, made on first request.</summary>
        public static Logger GetLogger(string fileName)
        {
            lock (named)
            {
                if (!named.TryGetValue(fileName, out Logger logger))
                    named[fileName] = logger = new Logger(fileName);
                return logger;
            }
        }

        public static void InitLogger(Logger logger) => logger.Open();

        /// <summary>When true every entry is written at once.</summary>
        public bool AutoFlush { get; set; }

        public bool IsBufferingEnabled
        {
            get { return !AutoFlush; }
            set { AutoFlush = !value; }
        }

        public int BufferSize { get; set; }

        /// <summary>When true an entry equal to the one before it is not written again.</summary>
        public bool CheckForDuplicateLines { get; set; }

        public bool IsInfoEnabled { get; set; } = true;

        public bool IsWarnEnabled { get; set; } = true;

        public bool IsExceptionOn { get; set; } = true;

        public int ConnectionTimeout { get; set; }

        public bool IsOpen { get; private set; }

        public void SetBufferSize(int bufferSize) => BufferSize = bufferSize;

        public void Open() => IsOpen = true;

        public void Start() => Open();

        public void Initialize() => Open();

        public void EnableBackgroundWorker() => Open();

        public bool IsStarted() => IsOpen;

        public void Close()
        {
            lock (pending)
            {
                Flush();
                IsOpen = false;
            }
        }

        public void Stop() => Close();

        public void Shutdown() => Close();

        public void DisableBackgroundWorker() => Close();

        public void Log(Level level, object message)
        {
            string text = Convert.ToString(message);
            lock (pending)
            {
                if (CheckForDuplicateLines && text == lastMessage)
                    return;
                lastMessage = text;
                pending.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + (level == Level.None ? " " : " " + level + ": ") + text);
                if (AutoFlush || pending.Count >= BufferSize)
                    Flush();
            }
        }

        public void Write(Level level, string message) => Log(level, message);

        public void Message(Level level, string message) => Log(level, message);

        private void Flush()
        {
            if (pending.Count == 0)
                return;
            string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            var text = new StringBuilder();
            foreach (string line in pending)
                text.AppendLine(line);
            File.AppendAllText(fileName, text.ToString());
            pending.Clear();
        }
    }
}
