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
                path = AmiBroker.DatabasePath;
                // Replace swaps every "Data" in the path, not just the last folder, so a "Data"
                // elsewhere in the path also changes.
                FormatFolderPath = path.Replace("Data", "Formats");
                DorridexFormatFilePath = sheruformatpath;
                // The check is for a file named dorridex.format, but the copy keeps the source
                // file's name, so a differently named source is copied again on every start.
                if (!(File.Exists(FormatFolderPath + "\\dorridex.format")))
                {
                    File.Copy(Path.GetFullPath(sheruformatpath), FormatFolderPath + "\\" + Path.GetFileName(sheruformatpath), true);
                }
                // If import.types is missing, ReadLines throws and the method returns that
                // exception's message instead of "SUCCESS".
                List<string> lines = File.ReadLines(FormatFolderPath + "\\import.types").ToList();
                if (!(lines.Contains("dorridex Format (*.*)|*.*|dorridex.format")))
                {
                    StreamWriter SW = File.AppendText(FormatFolderPath + "\\import.types");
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
        public string Backfilldata(List<string> data)
        {
            try
            {
                if (AmiBroker.visible == 0)
                    AmiBroker.visible = 1;
                string fileName = string.Empty;
                fileName = Path.GetTempFileName();
                FileInfo file = new FileInfo(fileName);
                file.Attributes = FileAttributes.Temporary;
                System.IO.File.WriteAllLines(fileName, data.ToArray());
                // The format name passed here must match the entry registered in import.types by
                // StartAmiBroker.
                AmiBroker.Import(0, fileName, "dorridex.format");
                AmiBroker.RefreshAll();
              
                // The temp file is only deleted on success; if Import throws, it is left on disk.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                return "SUCCESS";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            finally
            {

            }
        }
        /// <summary>
        /// LTD is sent as "yyyy-MM-dd HH:mm:ss", so a tick at 9:15:03 on 5 Jan 2024 becomes
        /// "2024-01-05 09:15:03".
        /// </summary>
        public string Tick(string symbol, DateTime LTD,string LTP, string LQTY)
        {

            try
            {
                // AmiBroker must already be set by StartAmiBroker, or this throws and the message
                // is returned.
                stock = AmiBroker.Stocks.Add(symbol);
                quote = stock.Quotations.Add(LTD.ToString("yyyy-MM-dd HH:mm:ss"));
                // One tick carries a single price, so Open, High, Low and Close all take LTP.
                quote.High = quote.Low = quote.Close = quote.Open = LTP;
                quote.Volume = LQTY;
                AmiBroker.RefreshAll();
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
