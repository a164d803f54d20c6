/*
 * Pushes data into a COM automation application created from the Broker.Application ProgID.
 * StartAmiBroker must run first: it creates the shared static instance, finds the Formats folder
 * next to the database, installs and registers the import format, and makes the application
 * visible. Backfilldata then imports batches of text lines through that format, and Tick adds a
 * single quotation for a symbol. Every public method catches exceptions and returns the message
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.IO;


namespace CalroVia
{
    public class DorridexAmiBrokerPlugIn
    {
        
        private const string progId = "Broker.Application";
        internal string path { get; set; }
        internal string FormatFolderPath { get; set; }
        internal string DorridexFormatFilePath { get; set; }
        internal Type objType { get; set; }
        /// <summary>
        /// Static, so all plug-in objects share one COM instance. Backfilldata and Tick use it
        /// without a null check, so before StartAmiBroker they return an exception message.
        /// </summary>
        public static dynamic AmiBroker { get; set; }
        internal dynamic quote { get; set; }
        internal dynamic stock { get; set; }
        public static System.Timers.Timer aTimer = new System.Timers.Timer();
        public static bool resetObj = false;
        
        public string StartAmiBroker(string sheruformatpath)
        {
            try {
                if (AmiBroker == null)
                    AmiBroker = Activator.CreateInstance(Type.GetTypeFromProgID(progId));
                // DatabasePath may end with a separator: C:\AB\Data\ trims to C:\AB\Data, its
                // parent is C:\AB, and the result is C:\AB\Formats.
                path = AmiBroker.DatabasePath;
                // The Formats folder sits beside the database folder, so only the last folder is swapped.
                FormatFolderPath = Path.Combine(Path.GetDirectoryName(path.TrimEnd('\\', '/')), "Formats");
                DorridexFormatFilePath = sheruformatpath;
                // The check is for a file named dorridex.format, and the copy is saved under that name.
                if (!(File.Exists(FormatFolderPath + "\\dorridex.format")))
                {
                    // GetFullPath resolves a relative source path against the current working
                    // directory.
                    File.Copy(Path.GetFullPath(sheruformatpath), FormatFolderPath + "\\dorridex.format", true);
                }
                // import.types must already exist; if it is missing, ReadLines throws and the
                // visibility step is skipped. Contains matches only an identical whole line.
                List<string> lines = File.ReadLines(FormatFolderPath + "\\import.types").ToList();
                if (!(lines.Contains("dorridex Format (*.*)|*.*|dorridex.format")))
                {
                    StreamWriter SW = File.AppendText(FormatFolderPath + "\\import.types");
                    // Disposing the writer flushes the appended line and closes the file.
                    using (SW)
                    {
                        SW.WriteLine("dorridex Format (*.*)|*.*|dorridex.format");
                    }
                }

                if (AmiBroker.visible == 0)
                {
                    AmiBroker.visible = 1;
                }

                return "SUCCESS";
            }
            catch (Exception exc)
            {
                return exc.Message;
            }
            finally
            {
                
            }
        }
        /// <summary>
        /// Each list entry becomes one line of the temp file, which the application parses with the
        /// dorridex.format definition.
        /// </summary>
        public string Backfilldata(List<string> data)
        {
            string fileName = string.Empty;
            try
            {
                if (AmiBroker.visible == 0)
                    AmiBroker.visible = 1;
                // If GetTempFileName throws, fileName stays empty, so the Exists check in finally
                // is false and nothing is deleted.
                fileName = Path.GetTempFileName();
                FileInfo file = new FileInfo(fileName);
                file.Attributes = FileAttributes.Temporary;
                System.IO.File.WriteAllLines(fileName, data.ToArray());
                AmiBroker.Import(0, fileName, "dorridex.format");
                AmiBroker.RefreshAll();
              
                return "SUCCESS";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            finally
            {
                // The temp file is deleted whether or not Import succeeds.
                try
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Success is reported as "1", not "SUCCESS". The timestamp is sent to the application as
        /// text in yyyy-MM-dd HH:mm:ss form.
        /// </summary>
        public string Tick(string symbol, DateTime LTD,string LTP, string LQTY)
        {

            try
            {
                stock = AmiBroker.Stocks.Add(symbol);
                quote = stock.Quotations.Add(LTD.ToString("yyyy-MM-dd HH:mm:ss"));
                // The chain assigns right to left, giving Open, Close, Low and High all the value
                // of LTP.
                quote.High = quote.Low = quote.Close = quote.Open = LTP;
                quote.Volume = LQTY;
                AmiBroker.RefreshAll();
                // Both fields are cleared on every path, so no COM references are kept between
                // calls.
                quote = null ; stock = null;
            return "1";
            }

            catch (Exception ex)
            {
                quote = null; stock = null;
                return ex.Message;
            }
            finally
            {
                quote = null; stock = null;
            }
        }
    }
}
