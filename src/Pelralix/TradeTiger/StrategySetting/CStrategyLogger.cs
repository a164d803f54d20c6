/*
 * Writes log text to a file through an NSpring file logger, either directly or through a
 * background thread that drains a shared queue. LogInitilize must run first: it creates the logger
 * and starts the thread, which loops forever taking strings from Qlogger and writing each at Info
 * level. Callers either enqueue into Qlogger or call LogInfo and LogException directly. LogClose
 * stops the thread, waits for it to end, then shuts the logger down so the thread never writes to
 * a closed logger.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Windows;
using NSpring.Logging;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StrategySetting
{
    public class CStrategyLogger
    {
        #region
        private NSpring.Logging.Logger logger;
        public Thread Thlogger;
        #endregion
        public CQueue<string> Qlogger = new CQueue<string>();
        public CStrategyLogger()
        {

        }
        #region Singleton implementation
        private static readonly CStrategyLogger m_CStrategyLogger = new CStrategyLogger();
        /// <summary>
        /// The one shared instance, built at type initialization; its logger stays null until
        /// LogInitilize runs, so logging before that throws.
        /// </summary>
        public static CStrategyLogger Reference
        {
            get { return m_CStrategyLogger; }
        }
        #endregion

        #region Intialize Logger

        private void InitializeThread()
        {
            Thlogger = new Thread(ProcessLog);
            Thlogger.IsBackground = true;
            Thlogger.Start();
        }
        public void StopThread()
        {
            Thlogger.Abort();
        }

        /// <summary>
        /// Each call replaces the logger and starts another ProcessLog thread, with Thlogger
        /// referring only to the newest one.
        /// </summary>
        public void LogInitilize(string FileName, int BufferSize)
        {
            logger = NSpring.Logging.Logger.GetFileLogger(FileName);
            logger.AutoFlush = true;
            logger.BufferSize = BufferSize;

            logger.Initialize();

            InitializeThread();
        }

        public void LogClose()
        {
            StopThread();
            Thlogger.Join();
            logger.Shutdown();
        }
        #endregion

        #region Logger Functions
        public void LogInfo(object sMessage)
        {
            logger.Log(NSpring.Logging.Level.Info, sMessage);           
        }

        public void LogException(object sMessage)
        {
            logger.Log(NSpring.Logging.Level.Exception, sMessage);
        }
        #endregion


        public void ProcessLog()
        {
            try
            {
                while (true)
                {
                    string sLog = string.Empty;
                    // The inner catch logs a failed dequeue or write and lets the loop carry on
                    // with the next entry.
                    try
                    {
                        sLog = Qlogger.Dequeue();  
                        LogInfo(sLog);
                    }
                    catch (Exception Ex)
                    {
                        LogException(Ex.ToString());
                    }
                }
            }
            catch (Exception Ex)
            {
                LogException(Ex.ToString());
            }
        }
    }
}
