/*
 * Buffers text lines tagged by trading server in memory and writes them to a file logger in
 * batches. Write drops null lines and passes the rest to AddLine, which prefixes each with the
 * exchange time and a server label and appends it under a lock on the pending list. When the list
 * reaches Constants.VerboseLogLineCount, or on Close, Flush joins the lines into one message and
 * logs it at Info level. Initialize must run before the first flush, since Flush reads the
 * logger's IsOpen.
 */
using A;
using NSpring.Logging;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Text;
using Level = NSpring.Logging.Level;

namespace TradeTiger.VP
{
    class VerboseLogWriter
    {
        private Logger logger;
        /// <summary>
        /// The list also serves as the lock object that guards it.
        /// </summary>
        private List<string> pendingLines = new List<string>();

        public VerboseLogWriter()
        {
        }

        private static VerboseLogWriter instance = new VerboseLogWriter();

        private void AddLine(Pelralix.TradeTiger.Global.Constants.Server server, string line)
        {
            try
            {
                lock (pendingLines)
                {
                    // Servers other than FO and MCX leave this null, and string.Concat treats null
                    // as empty, so their lines carry no server label.
                    String serverName = null;
                    switch (server)
                    {
                        case Pelralix.TradeTiger.Global.Constants.Server.FO:
                            serverName = ADU.A(5504);
                            break;
                        case Pelralix.TradeTiger.Global.Constants.Server.MCX:
                            serverName = ADU.A(5509);
                            break;
                    }
                    line = string.Concat(new string[] { Constants.ExchangeTime.ToString(ADU.A(5514)), ADU.A(5553), serverName, ADU.A(5558), line });
                    pendingLines.Add(line);
                    // Flush runs while the lock is still held, so no other writer can add a line
                    // between the count check and the clear.
                    if (pendingLines.Count >= Constants.VerboseLogLineCount)
                        Flush();
                }
            }
            catch (Exception ex)
            {
                WBU.A().A(ex);
            }
        }

        public void Write(Pelralix.TradeTiger.Global.Constants.Server server, string line)
        {
            try
            {
                if (line == null) return;
                AddLine(server, line);
            }
            catch (KeyNotFoundException)
            {
                WBU.A().F(ADU.A(5563));
            }
            catch (Exception ex)
            {
                WBU.A().A(ex);
            }
        }

        public static VerboseLogWriter GetInstance()
        {
            return instance;
        }

        public void Initialize(string filePath, Int32 bufferSize)
        {
            logger = Logger.CreateFileLogger(filePath);
            logger.IsBufferingEnabled = true;
            logger.BufferSize = bufferSize;
            logger.Open();
        }

        public void Close()
        {
            if (logger != null)
            {
                // Flush takes no lock of its own, so Close holds it to keep new lines from
                // arriving mid-flush.
                lock (pendingLines)
                {
                    Flush();
                }
                logger.Close();
            }
        }

        public void Flush()
        {
            try
            {
                List<string> lines = new List<string>();
                if (pendingLines.Count != 0)
                {
                    // Copying before clearing empties the shared list, so new lines start a fresh
                    // batch.
                    lines.AddRange(pendingLines.ToArray());
                    pendingLines.Clear();
                    StringBuilder builder = new StringBuilder();
                    foreach (string text in lines)
                    {
                        builder.Append(text);
                        builder.Append(Environment.NewLine);
                    }

                    // The whole batch gets one timestamp with no separator, e.g. lines "a" and "b"
                    // give the timestamp, then "a", newline, "b", newline.
                    string message = string.Concat(DateTime.Now, builder.ToString());
                    message = string.Concat(message, ADU.A(5652));

                    // If the logger is closed, the batch is dropped, because the pending list was
                    // already cleared.
                    if (logger.IsOpen)
                        logger.Log(Level.Info, message);
                }
            }
            catch (Exception ex)
            {
                WBU.A().A(ex);
            }
        }
    }
}
