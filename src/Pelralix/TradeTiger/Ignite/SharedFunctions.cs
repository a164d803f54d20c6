using System;
using System.Collections.Generic;
using System.IO;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// The odd enhancer editor's (OddEnhancerCalc) shared helpers: its trace and error logs, the enhancer rows of the
    /// Ignite (HMASter) and board (HOPro) lists, the delimiter of the values it joins and splits, and its status texts.
    /// </summary>
    public class SharedFunctions
    {
        private static readonly SharedFunctions instance = new SharedFunctions();

        public static SharedFunctions Instance
        {
            get { return instance; }
        }

        /// <summary>The caption of the editor's messages.</summary>
        public string AppName
        {
            get { return Constants.ApplicationTitle; }
        }

        /// <summary>Between the enhancer values of a call (a chosen text).</summary>
        public string ODDEnhancerDelimiter
        {
            get { return ","; }
        }

        /// <summary>The status shown for a call with no enhancer values (the key holds its name).</summary>
        public string Peculiar
        {
            get { return "Peculiar"; }
        }

        /// <summary>The status text of a normalised-score band (0: 9 to 10, 1: 7 to 9, 2: below 7, 3: above 10); each
        /// key holds its own name.</summary>
        public string TradeStatusVal(int band)
        {
            return "TradeStatusVal" + band;
        }

        /// <summary>The Ignite odd enhancer rows (the editor's HMASter list).</summary>
        public List<IgniteOddEnhancer> GetOddEnhancerMaster()
        {
            return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteOddEnhancer();
        }

        /// <summary>The other (board) odd enhancer rows (the editor's HOPro list).</summary>
        public List<IgniteOddEnhancer> GetOddEnhancerHo()
        {
            return IgniteBusinessObjects.IgcBusinessObjects.GetXltOddEnhancer();
        }

        /// <summary>The module's trace log, beside the program.</summary>
        public string GetBinPath(Constants.eAccessModule module)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, module + "_Trace.log");
        }

        /// <summary>Adds a timed line to the trace log at the path.</summary>
        public void WriteTraceLog(string path, string text)
        {
            File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
        }

        /// <summary>The method an exception came from, with its message.</summary>
        public string GetMethodName(Exception ex)
        {
            if (ex.TargetSite == null)
                return ex.Message;
            return ex.TargetSite.DeclaringType?.Name + "." + ex.TargetSite.Name + " : " + ex.Message;
        }

        public void WriteErrorLog(string text)
        {
            GeneralEvents.Reference.LogError(text);
        }

        public void WriteErrorLog(string text, Exception ex)
        {
            GeneralEvents.Reference.LogError(text, ex);
        }
    }
}
