using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;

namespace Pelralix.TradeTiger.Utilities
{
    /// <summary>
    /// Gzip helpers that round-trip text through Encoding.Default, the machine's ANSI code page, so
    /// compressed output and decompressed input only match on machines sharing that code page.
    /// </summary>
    internal class GZipHelper
    {
        /// <summary>
        /// Returns the gzip bytes mapped to a string through Encoding.Default, or null if
        /// compression throws; callers must handle the null.
        /// </summary>
        public static string Compress(byte[] data)
        {
            MemoryStream output = new MemoryStream();
            try
            {
                Stream stream = new GZipStream(output, CompressionMode.Compress);
                try
                {
                    stream.Write(data, 0, data.Length);
                    stream.Flush();
                }
                finally
                {
                    if (stream != null)
                    {
                        // Disposing the gzip stream before reading the buffer writes the gzip
                        // footer; reading output before this gives a truncated archive.
                        stream.Dispose();
                    }
                }

                byte[] bytes = output.ToArray();
                // Bytes with no mapping in the ANSI code page may not survive this conversion, so
                // decompressing the string's bytes later can fail.
                return Encoding.Default.GetString(bytes);
            }
            catch (Exception ex)
            {
                AppLogger.Instance.Error(string.Concat("NI6ACN5ASVBG9LEQ9PILP9KAHSB7A8VC97VIRD3BG3NC1AF5PVCRSC59UNC9QVBBCKHUBWFB6L7RBIVCT7TVG88S", ex.Message, " : ", ex.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// On a corrupt or non-gzip payload this logs and returns an empty string, so callers
        /// cannot tell a failure from an empty payload.
        /// </summary>
        public static string Decompress(byte[] data)
        {
            StringBuilder builder = new StringBuilder();
            int totalRead = 0;
            // Only the first 100 bytes of the buffer are ever used, so its size just has to be at
            // least 100; a 10-byte input gives 10*3+150 = 180.
            byte[] array = new byte[data.Length * 3 + 150];
            MemoryStream memoryStream = new MemoryStream(data, 0, data.Length, true);
            memoryStream.Flush();
            Stream stream = new GZipStream(memoryStream, CompressionMode.Decompress, false);
            try
            {
                int count;
                // One decoder carries state across chunks, so a multi-byte character split across
                // two 100-byte reads still decodes correctly.
                Decoder decoder = Encoding.Default.GetDecoder();
                char[] chars = new char[Encoding.Default.GetMaxCharCount(100)];
                while ((count = stream.Read(array, 0, 100)) > 0)
                {
                    totalRead += count;
                    StringBuilder stringBuilder = builder.Append(chars, 0, decoder.GetChars(array, 0, count, chars, 0, false));
                }

                builder.Append(chars, 0, decoder.GetChars(array, 0, 0, chars, 0, true));
                return builder.ToString();
            }
            catch (Exception ex)
            {
                AppLogger.Instance.LogException(ex);
                return "";
            }
            finally
            {
                // Closing the gzip stream with leaveOpen false also closes memoryStream; the
                // second Close is harmless.
                stream.Close();
                memoryStream.Close();
            }
        }

        /// <summary>
        /// Same loop as Decompress, but on failure it returns whatever text was decoded before the
        /// error rather than an empty string.
        /// </summary>
        public static string DecompressText(byte[] data)
        {
            StringBuilder builder = new StringBuilder();
            int totalRead = 0;
            byte[] array = new byte[data.Length * 3 + 150];
            MemoryStream memoryStream = new MemoryStream(data, 0, data.Length, true);
            memoryStream.Flush();
            Stream stream = new GZipStream(memoryStream, CompressionMode.Decompress, false);
            try
            {
                int count;
                Decoder decoder = Encoding.Default.GetDecoder();
                char[] chars = new char[Encoding.Default.GetMaxCharCount(100)];
                while ((count = stream.Read(array, 0, 100)) > 0)
                {
                    totalRead += count;
                    var stringBuilder = builder.Append(chars, 0, decoder.GetChars(array, 0, count, chars, 0, false));
                }

                builder.Append(chars, 0, decoder.GetChars(array, 0, 0, chars, 0, true));
                return builder.ToString();
            }
            catch (Exception ex)
            {
                AppLogger.Instance.LogException(ex);
            }
            finally
            {
                stream.Close();
                memoryStream.Close();
            }

            return builder.ToString();
        }
    }
}

namespace Pelralix.TradeTiger.Utilities
{
    /// <summary>
    /// Process-wide logger: file logging through NSpring plus optional exception upload. Initialize
    /// must run before Debug, Verbose, Warning, Error or LogException(string, Exception), which
    /// dereference logger without a null check.
    /// </summary>
    internal partial class AppLogger
    {
        private NSpring.Logging.Logger logger;
        private ExceptionLog exceptionLog;
        /// <summary>
        /// Created eagerly in the static initialiser, so Instance is never null, but logger stays
        /// null until Initialize is called.
        /// </summary>
        private static AppLogger instance = new AppLogger();
        private CQueue<Tuple<string, string>> exceptionQueue;
        private Thread exceptionThread;
        /// <summary>
        /// Static counter of exceptions uploaded this session; SendExceptionLog stops sending once
        /// it passes Constants.ExceptionCount.
        /// </summary>
        private static int exceptionCount = 0;

        private AppLogger()
        {
        }

        /// <summary>
        /// Starts a background thread draining exceptionQueue; as a background thread it does not
        /// keep the process alive at exit.
        /// </summary>
        private void StartExceptionProcessing()
        {
            exceptionQueue = new CQueue<Tuple<string, string>>("ExceptionQueue");
            exceptionThread = new Thread(new ThreadStart(ProcessExceptionQueue));
            exceptionThread.Name = "ProcessLocalException";
            exceptionThread.IsBackground = true;
            exceptionThread.Start();
        }

        /// <summary>
        /// Runs forever; a failed upload is logged at Info and the loop goes on to the next entry.
        /// </summary>
        private void ProcessExceptionQueue()
        {
            while (true)
            {
                try
                {
                    Tuple<string, string> entry = exceptionQueue.Dequeue();
                    SendExceptionLog(entry.Item1, entry.Item2);
                }
                catch (Exception e)
                {
                    // Info is used here because it checks logger for null, so this thread cannot
                    // throw again before Initialize.
                    Instance.Info(e);
                }
            }
        }

        public static AppLogger Instance
        {
            get { return instance; }
        }

        public void Initialize(string filePath, int bufferSize)
        {
            logger = NSpring.Logging.Logger.CreateFileLogger(filePath);
            // With buffering on, entries may sit in memory until the buffer fills or Close is
            // called, so Close at shutdown is needed to flush them.
            logger.IsBufferingEnabled = true;
            logger.BufferSize = bufferSize;
            logger.Open();
        }

        public void Close()
        {
            if (logger != null)
            {
                logger.Close();
            }
        }

        public void Log(object message)
        {
        }

        public void Debug(object message)
        {
            if (logger.IsOpen)
            {
                logger.Log(NSpring.Logging.Level.Debug, message);
            }
        }

        public void Verbose(object message)
        {
            if (logger.IsOpen)
            {
                logger.Log(NSpring.Logging.Level.Verbose, message);
            }
        }

        public void Info(object message)
        {
            // Unlike the other level methods, this one tolerates logging before Initialize.
            if (logger != null)
            {
                if (logger.IsOpen)
                {
                    logger.Log(NSpring.Logging.Level.Info, message);
                }
            }
        }

        public void Warning(object message)
        {
            if (logger.IsOpen)
            {
                logger.Log(NSpring.Logging.Level.Warning, message);
            }
        }

        public void Error(object message)
        {
            if (logger.IsOpen)
            {
                logger.Log(NSpring.Logging.Level.Exception, message);
            }
        }

        private void ReportException(string moduleName, string errorMessage)
        {
        }

        /// <summary>
        /// Null-safe on logger, unlike the overload taking a code, so it can be called before
        /// Initialize.
        /// </summary>
        public void LogException(Exception e)
        {
            if (logger != null)
            {
                if (logger.IsOpen)
                {
                    logger.Log(NSpring.Logging.Level.Exception,
                        string.Concat(e.Message, "URSVQ53C1PGEZ------------------EIVQRSG6G------NEXB------AH3TECT2IJ2D7U1D5I6SSV6GZ1N4S4JZYBVQ", e.StackTrace));
                }
            }

            if (Constants.IsNetworkAvailable)
            {
                ReportException("", string.Concat(e.Message, "URSVQ53C1PGEZ------------------EIVQRSG6G------NEXB------AH3TECT2IJ2D7U1D5I6SSV6GZ1N4S4JZYBVQ", e.StackTrace));
            }
        }

        internal void LogException(string code, Exception exception)
        {
            if (logger.IsOpen)
            {
                logger.Log(NSpring.Logging.Level.Exception,
                    string.Concat(new string[]
                        {
                            code, "URSVQ53C1PGEZ------------------EIVQRSG6G------NEXB------AH3TECT2IJ2D7U1D5I6SSV6GZ1N4S4JZYBVQ",
                            exception.Message,
                            "NI6Q8EBGJOF8KW0TD0EIBO31L59JFTA30LK0HAHSA9O2QV--------LRSG1BT", exception.StackTrace
                        }));
            }

            if (Constants.IsNetworkAvailable)
            {
                ReportException("",
                    string.Concat(new string[]
                        {
                            code, "URSVQ53C1PGEZ------------------EIVQRSG6G------NEXB------AH3TECT2IJ2D7U1D5I6SSV6GZ1N4S4JZYBVQ",
                            exception.Message,
                            "NI6Q8EBGJOF8KW0TD0EIBO31L59JFTA30LK0HAHSA9O2QV--------LRSG1BT", exception.StackTrace
                        }));
            }
        }

        // Uploads an exception line to the exception log server (implemented in AppLogger's other partial declaration).
        partial void SendExceptionLog(string moduleName, string errorMessage);
    }
}
