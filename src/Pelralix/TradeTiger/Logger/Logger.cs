using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Threading;
using NSpring.Logging;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Logger
{
    /// <summary>
    /// The program's log: App opens its files at start (each line goes to every file opened), writes the lines that
    /// GeneralEvents hands on, keeps the activity file of each server, and closes them all at exit.
    /// </summary>
    public partial class Logger
    {
        private static readonly List<NSpring.Logging.Logger> streams = new List<NSpring.Logging.Logger>();
        private static readonly Dictionary<Constants.Server, NSpring.Logging.Logger> activityStreams = new Dictionary<Constants.Server, NSpring.Logging.Logger>();

        /// <summary>Opens a log file whose lines are written once bufferSize of them wait (at once when bufferSize is 1 or less).</summary>
        internal static NSpring.Logging.Logger OpenFile(string fileName, int bufferSize)
        {
            var logger = new NSpring.Logging.Logger(fileName) { BufferSize = bufferSize, IsBufferingEnabled = bufferSize > 1 };
            logger.Open();
            return logger;
        }

        public static void AddFileStream(string fileName, int bufferSize)
        {
            lock (streams) streams.Add(OpenFile(fileName, bufferSize));
        }

        /// <summary>Makes fileName the activity file of server, closing the one it had.</summary>
        public static void AddFileStream(Constants.Server server, string fileName)
        {
            lock (streams)
            {
                if (activityStreams.TryGetValue(server, out NSpring.Logging.Logger old)) old.Close();
                activityStreams[server] = OpenFile(fileName, 1);
            }
        }

        public static void Startup(string message) => Write(Level.Info, "Startup " + message);

        public static void WriteLogFile(string message) => Write(Level.Exception, message);

        public static void WriteLogFile(Exception exception) => Write(Level.Exception, exception.ToString());

        public static void WriteLogFile(string message, Exception exception) => Write(Level.Exception, message + " : " + exception);

        public static void WriteLogFile(DispatcherUnhandledExceptionEventArgs e) => Write(Level.Exception, "Unhandled " + e.Exception.GetType().FullName + " on the dispatcher thread");

        public static void WriteToLogWarning(string message) => Write(Level.Warning, message);

        public static void WriteToLogInfo(string message) => Write(Level.Info, message);

        public static void WriteToLogDebug(string message) => Write(Level.Debug, message);

        public static void WriteToLogVerbose(string message) => Write(Level.Verbose, message);

        /// <summary>Writes what waits and closes every file.</summary>
        public static void StopFileStream()
        {
            lock (streams)
            {
                foreach (var stream in streams) stream.Close();
                foreach (var stream in activityStreams.Values) stream.Close();
                streams.Clear();
                activityStreams.Clear();
            }
        }

        public static void CloseStreamWriter(StreamWriter writer) => writer?.Close();

        private static void Write(Level level, string message)
        {
            lock (streams)
                foreach (var stream in streams) stream.Log(level, message);
        }
    }
}
