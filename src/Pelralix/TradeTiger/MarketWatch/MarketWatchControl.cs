/*
 * Loads a saved market-watch scrip list into this control, either from a comma-separated text file
 * or from a binary-serialized list, and can restore a saved grid layout first. Each text line is
 * mapped to a canonical exchange segment and then matched against the in-memory scrip masters by
 * token, trading symbol, expiry-and-name pattern or instrument ID. Lines that cannot be matched
 * are counted and reported in one message. Binary lists are deserialized through a nested binder
 * that accepts only a fixed set of types, then filtered by application ID and refreshed from the
 * masters. On both paths, items that fail ContainsItem are removed before the list goes to
 * LoadMarketwatch, followed by SetScripDefinition when requested and UpdateCaption; any exception
 * is logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Pelralix.TradeTiger.Global;
using System.Windows;
namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class MarketWatchControl : UserControl
    {
        /// <summary>
        /// Builds a list of MarketWatchItem from fileName and hands it to LoadMarketwatch.
        /// isSchemeLoad restores the grid layout before any scrips are read, and IsPreDefinedScrip
        /// adds a SetScripDefinition call once the list is loaded. The file's extension chooses
        /// between the text parser and the binary deserializer. All work runs inside one try block,
        /// so a failure at any step stops the load before LoadMarketwatch runs, and the exception
        /// is only logged.
        /// </summary>
        public void AsyncLoadScripList(string fileName, bool isSchemeLoad, bool IsPreDefinedScrip)
        {

            // Receives the integer parsed from the second field of each text line as a side effect
            // of TryParse.
            int count = 0;
            try
            {
                ///Load the scheme for market watch
                if (isSchemeLoad)
                {
                    // The layout path comes from GetIniFilepath using the scrip file name and the
                    // "SCRIPTHEADER" key. If no file exists at that path, the grid keeps its
                    // current layout and the scrip list still loads.
                    String schemePath = GetIniFilepath(fileName, "SCRIPTHEADER");
                    if (File.Exists(schemePath))
                    {
                        gridControl.RestoreLayoutFromXml(schemePath);
                        // Set after the restore, so the global horizontal-grid-line setting
                        // overrides whatever the saved layout contains.
                        grdView.ShowGridLines = GeneralSettings.Instance.GridHorzLines;
                        // A restored layout may bring back a column named "ColumnName". It is
                        // removed whenever it is present, and the Boolean result of Remove is not
                        // used.
                        if (gridControl.Columns["ColumnName"] != null)
                        {
                            bool removed = gridControl.Columns.Remove(gridControl.Columns["ColumnName"]);
                        }
                    }
                }
                // Starts empty, so an empty text file or a zero-length binary file still reaches
                // LoadMarketwatch, with no items.
                List<MarketWatchItem> scripList = new List<MarketWatchItem>();
                string[] parsedScrips = null;
                string c = string.Empty;
                // GetExtension returns the extension including its dot, and the test is
                // case-sensitive. Only extensions containing ".TEXT" in upper case take the text
                // parser; every other file goes to the binary branch.
                if (System.IO.Path.GetExtension(fileName).Contains(".TEXT"))
                {
                    // FileShare.ReadWrite lets the file be opened even while another handle has it
                    // open for writing.
                    using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        using (StreamReader sr = new StreamReader(fs))
                        {
                            string si = string.Empty;
                            // Counts lines that were rejected, so that a single summary message
                            // can be shown after the whole file has been read.
                            int wrongScripCount = 0;
                            while (!sr.EndOfStream)
                            {
                                si = sr.ReadLine();
                                // A blank line ends reading, so any lines after the first empty
                                // one are ignored and not counted as wrong.
                                if (si == null || si.Length == 0) break;
                                // Fields are comma-separated: segment code, then token, then an
                                // optional name or pattern, then an optional fourth field used
                                // only for the cash segment.
                                parsedScrips = si.Split(',');
                                for (int i = 0; i < parsedScrips.Length; i++)
                                {
                                    // Every field is trimmed here, so later comparisons work on
                                    // values without padding.
                                    parsedScrips[i] = Utility.ConvertToString(parsedScrips[i]).Trim();
                                }
                                c = string.Empty;
                                // A line with fewer than two fields cannot name a scrip and is
                                // counted as wrong in the else branch.
                                if (parsedScrips.Length >= 2)
                                {
                                    if (parsedScrips[0].Trim().Length > 0)
                                    {
                                        // Maps the several accepted spellings of each segment to
                                        // one canonical code. For example "N", "NF" and "NFO" all
                                        // become "NFO", and "CURRENCY NF" becomes "CDX-NF". An
                                        // unrecognised code leaves c empty, and the line is then
                                        // counted as wrong after the segment block.
                                        switch (Utility.ConvertToString(parsedScrips[0]))
                                        {
                                            case "NCO":
                                            case "NC":
                                                c = "NCO";
                                                break;
                                            case "BCO":
                                            case "BC":
                                                c = "BCO";
                                                break;
                                            case "NFO":
                                            case "NF":
                                            case "N":
                                                c = "NFO";
                                                break;
                                            case "BFO":
                                            case "BF":
                                            case "B":
                                                c = "BFO";
                                                break;
                                            case "CURRENCY NF":
                                            case "CR-NF":
                                            case "CNF":
                                            case "CDX-NF":
                                                c = "CDX-NF";
                                                break;
                                            case "CRM":
                                            case "CDX-RM":
                                                c = "CDX-RM";
                                                break;
                                            case "NMX":
                                            case "NM":
                                            case "NX":
                                                c = "NMX";
                                                break;
                                            case "BMX":
                                            case "BM":
                                            case "BX":
                                                c = "BMX";
                                                break;
                                        }
                                    }
                                    bool isNumeric = false;
                                    if (!string.IsNullOrEmpty(c))
                                    {
                                        if (c.Length > 0 && parsedScrips.Length >= 2)
                                        {
                                            if (parsedScrips[1].Length > 0)
                                            {
                                                if (!string.IsNullOrEmpty(parsedScrips[1]))
                                                {
                                                    // isNumeric is true only when the second field
                                                    // parses as an int. For example, "35000" gives true
                                                    // while "ABC" gives false, which sends three- and
                                                    // four-field lines on to name matching.
                                                    isNumeric = int.TryParse(parsedScrips[1], out count);
                                                }
                                            }
                                            // The number of fields chooses the strategy. Two
                                            // fields means a lookup by token only; three adds
                                            // trading-symbol or expiry-pattern matching; four or
                                            // more adds an instrument-ID lookup for "NCO". Every
                                            // branch ends in continue or a goto, so no line that
                                            // has a recognised segment reaches the counter after
                                            // this switch.
                                            switch (parsedScrips.Length)
                                            {
                                                case 2:
                                                    // A token is accepted only when
                                                    // MarketData.FetchScrip finds it in that segment's
                                                    // master. The Token is stored as the second field's
                                                    // text, and ExchangeSegment and Exchange both get
                                                    // the canonical code.
                                                    if (isNumeric && MarketData.FetchScrip(c, parsedScrips[1]) != null)
                                                    {
                                                        scripList.Add(new MarketWatchItem() { ExchangeSegment = c, Token = Utility.ConvertToString(parsedScrips[1]), Exchange = c });
                                                        continue;
                                                    }
                                                    wrongScripCount++;
                                                    continue;
                                                // The token lookup is tried first. Only when it
                                                // fails is the third field treated as a trading
                                                // symbol or an expiry pattern.
                                                case 3:
                                                    if (isNumeric && MarketData.FetchScrip(c, parsedScrips[1]) != null)
                                                    {
                                                        // Jumps to the two-field branch, which repeats the
                                                        // lookup and adds the item using the token alone.
                                                        goto case 2;
                                                    }
                                                    // A three-field line whose token did not resolve
                                                    // needs a non-empty third field; otherwise it is
                                                    // counted as wrong below the block.
                                                    if (!string.IsNullOrEmpty(parsedScrips[2]))
                                                    {
                                                        if (parsedScrips[2].Length > 0)
                                                        {
                                                            // Name-based matching applies only to the NFO, BFO,
                                                            // CDX-NF and CDX-RM segments. Lines for other
                                                            // segments are skipped here without being added to
                                                            // wrongScripCount.
                                                            if (!(c.Equals("NFO") || c.Equals("BFO") || c.Equals("CDX-NF") || c.Equals("CDX-RM")))
                                                            {
                                                                continue;
                                                            }
                                                            // First tries the whole third field as a trading
                                                            // symbol. On success, GetTradingSymbol's result
                                                            // becomes the Token and the raw field becomes the
                                                            // Series.
                                                            if (!string.IsNullOrEmpty(GetTradingSymbol(c, parsedScrips[2])))
                                                            {
                                                                scripList.Add(new MarketWatchItem() { ExchangeSegment = c, Token = GetTradingSymbol(c, Utility.ConvertToString(parsedScrips[2])), Series = Utility.ConvertToString(parsedScrips[2]), Exchange = c });
                                                                continue;
                                                            }
                                                            ScripMaster scripDefinition = null;
                                                            // The third field is split on hyphens to build the
                                                            // name prefix that the master's ScripName must start
                                                            // with.
                                                            var expParts = parsedScrips[2].Split('-');
                                                            string expiry = string.Empty;
                                                            // When there are exactly three hyphen parts and the
                                                            // last one contains a month code, the first two
                                                            // parts are joined with a space. For example
                                                            // "ABC-X-JAN" gives the prefix "ABC X". Any other
                                                            // shape uses only the first part, so "ABC-JAN FUT
                                                            // 100" gives "ABC".
                                                            if (expParts.Length == 3
                                                                && (Utility.ConvertToString(expParts[2]).Contains("JAN") || Utility.ConvertToString(expParts[2]).Contains("FEB") || Utility.ConvertToString(expParts[2]).Contains("MAR")))
                                                            {
                                                                expiry = expParts[0] + " " + expParts[1];
                                                            }
                                                            else
                                                            {
                                                                expiry = expParts[0];
                                                            }
                                                            // Pattern matching needs more than two characters
                                                            // and at least one hyphen. Fields without a hyphen
                                                            // fall through to the second trading-symbol attempt
                                                            // further down.
                                                            if (parsedScrips[2].Length > 2 && expParts.Length > 1)
                                                            {
                                                                string[] spaceParts = null;
                                                                // Selects the search by the last hyphen part. An
                                                                // exact month code matches on month alone, and any
                                                                // other text is tried as a "month FUT/OPT value"
                                                                // triple.
                                                                switch (Utility.ConvertToString(expParts[expParts.Length - 1]))
                                                                {
                                                                    case "JAN":
                                                                        if (c == "NFO")
                                                                        {
                                                                            // FirstOrDefault returns the first master entry, in
                                                                            // the dictionary's enumeration order, whose
                                                                            // ScripName starts with the prefix and whose
                                                                            // upper-cased Expiry contains the month. If several
                                                                            // contracts match, the order of that enumeration
                                                                            // decides which one is chosen. The same search is
                                                                            // repeated against each segment's own master.
                                                                            scripDefinition = MarketData.NFScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("JAN"));
                                                                        }
                                                                        else if (c == "BFO")
                                                                        {
                                                                            scripDefinition = MarketData.BFScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("JAN"));
                                                                        }
                                                                        else if (c == "CDX-NF")
                                                                        {
                                                                            scripDefinition = MarketData.NRScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("JAN"));
                                                                        }
                                                                        else if (c == "CDX-RM")
                                                                        {
                                                                            scripDefinition = MarketData.RMScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("JAN"));
                                                                        }
                                                                        break;
                                                                    case "FEB":
                                                                        if (c == "NFO")
                                                                        {
                                                                            scripDefinition = MarketData.NFScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("FEB"));
                                                                        }
                                                                        else if (c == "BFO")
                                                                        {
                                                                            scripDefinition = MarketData.BFScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("FEB"));
                                                                        }
                                                                        else if (c == "CDX-NF")
                                                                        {
                                                                            scripDefinition = MarketData.NRScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("FEB"));
                                                                        }
                                                                        else if (c == "CDX-RM")
                                                                        {
                                                                            scripDefinition = MarketData.RMScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("FEB"));
                                                                        }
                                                                        break;
                                                                    case "MAR":
                                                                        if (c == "NFO")
                                                                        {
                                                                            scripDefinition = MarketData.NFScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("MAR"));
                                                                        }
                                                                        else if (c == "BFO")
                                                                        {
                                                                            scripDefinition = MarketData.BFScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("MAR"));
                                                                        }
                                                                        else if (c == "CDX-NF")
                                                                        {
                                                                            scripDefinition = MarketData.NRScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("MAR"));
                                                                        }
                                                                        else if (c == "CDX-RM")
                                                                        {
                                                                            scripDefinition = MarketData.RMScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("MAR"));
                                                                        }
                                                                        break;
                                                                    default:
                                                                        // For "ABC-JAN FUT 100" the last part splits into
                                                                        // "JAN", "FUT" and "100". The search then also
                                                                        // requires ScripName to contain "100", which narrows
                                                                        // the match to one strike or variant within that
                                                                        // month.
                                                                        spaceParts = expParts[expParts.Length - 1].Split(' ');
                                                                        // Only a three-token last part with FUT or OPT in
                                                                        // the middle is searched. Anything else leaves
                                                                        // scripDefinition null, and the line moves on to the
                                                                        // checks below.
                                                                        if (spaceParts.Length == 3
                                                                            && (Utility.ConvertToString(spaceParts[1]) == "FUT" || Utility.ConvertToString(spaceParts[1]) == "OPT"))
                                                                        {
                                                                            if (Utility.ConvertToString(spaceParts[0]) == "JAN")
                                                                            {
                                                                                if (c == "NFO")
                                                                                {
                                                                                    scripDefinition = MarketData.NFScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("JAN") && k.ScripName.Contains(spaceParts[2]));
                                                                                }
                                                                                else if (c == "BFO")
                                                                                {
                                                                                    scripDefinition = MarketData.BFScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("JAN") && k.ScripName.Contains(spaceParts[2]));
                                                                                }
                                                                                else if (c == "CDX-NF")
                                                                                {
                                                                                    scripDefinition = MarketData.NRScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("JAN") && k.ScripName.Contains(spaceParts[2]));
                                                                                }
                                                                                else if (c == "CDX-RM")
                                                                                {
                                                                                    scripDefinition = MarketData.RMScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("JAN") && k.ScripName.Contains(spaceParts[2]));
                                                                                }
                                                                            }
                                                                            else if (Utility.ConvertToString(spaceParts[0]) == "FEB")
                                                                            {
                                                                                if (c == "NFO")
                                                                                {
                                                                                    scripDefinition = MarketData.NFScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("FEB") && k.ScripName.Contains(spaceParts[2]));
                                                                                }
                                                                                else if (c == "BFO")
                                                                                {
                                                                                    scripDefinition = MarketData.BFScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("FEB") && k.ScripName.Contains(spaceParts[2]));
                                                                                }
                                                                                else if (c == "CDX-NF")
                                                                                {
                                                                                    scripDefinition = MarketData.NRScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("FEB") && k.ScripName.Contains(spaceParts[2]));
                                                                                }
                                                                                else if (c == "CDX-RM")
                                                                                {
                                                                                    scripDefinition = MarketData.RMScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("FEB") && k.ScripName.Contains(spaceParts[2]));
                                                                                }
                                                                            }
                                                                            else if (Utility.ConvertToString(spaceParts[0]) == "MAR")
                                                                            {
                                                                                if (c == "NFO")
                                                                                {
                                                                                    scripDefinition = MarketData.NFScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("MAR") && k.ScripName.Contains(spaceParts[2]));
                                                                                }
                                                                                else if (c == "BFO")
                                                                                {
                                                                                    scripDefinition = MarketData.BFScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("MAR") && k.ScripName.Contains(spaceParts[2]));
                                                                                }
                                                                                else if (c == "CDX-NF")
                                                                                {
                                                                                    scripDefinition = MarketData.NRScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("MAR") && k.ScripName.Contains(spaceParts[2]));
                                                                                }
                                                                                else if (c == "CDX-RM")
                                                                                {
                                                                                    scripDefinition = MarketData.RMScripmaster.Values.FirstOrDefault(k => k.ScripName.StartsWith(expiry) && Utility.ConvertToString(k.Expiry).ToUpper().Contains("MAR") && k.ScripName.Contains(spaceParts[2]));
                                                                                }
                                                                            }
                                                                        }
                                                                        break;
                                                                }
                                                                // A pattern match stores the master's ScripCode as
                                                                // the Token and its ScripName as the Series, instead
                                                                // of the text from the file.
                                                                if (scripDefinition != null)
                                                                {
                                                                    scripList.Add(new MarketWatchItem() { ExchangeSegment = c, Token = scripDefinition.ScripCode, Series = scripDefinition.ScripName, Exchange = c });
                                                                    continue;
                                                                }
                                                                // When the third field has no month code at all, the
                                                                // trading-symbol lookup is tried again before the
                                                                // line is counted as wrong.
                                                                if (!parsedScrips[2].Contains("JAN")
                                                                    && !parsedScrips[2].Contains("FEB")
                                                                    && !parsedScrips[2].Contains("MAR"))
                                                                {
                                                                    if (!string.IsNullOrEmpty(GetTradingSymbol(c, Utility.ConvertToString(parsedScrips[2]))))
                                                                    {
                                                                        scripList.Add(new MarketWatchItem() { ExchangeSegment = c, Token = GetTradingSymbol(c, Utility.ConvertToString(parsedScrips[2])), Series = Utility.ConvertToString(parsedScrips[2]), Exchange = c });
                                                                        continue;
                                                                    }
                                                                }
                                                                // A month-bearing pattern that found no contract is
                                                                // counted as wrong.
                                                                wrongScripCount++;
                                                                continue;
                                                            }
                                                            // Reached when the third field is too short or has
                                                            // no hyphen, so only a trading-symbol match can
                                                            // accept it.
                                                            if (!string.IsNullOrEmpty(GetTradingSymbol(c, Utility.ConvertToString(parsedScrips[2]))))
                                                            {
                                                                scripList.Add(new MarketWatchItem() { ExchangeSegment = c, Token = GetTradingSymbol(c, Utility.ConvertToString(parsedScrips[2])), Series = Utility.ConvertToString(parsedScrips[2]), Exchange = c });
                                                                continue;
                                                            }
                                                            wrongScripCount++;
                                                            continue;
                                                        }
                                                    }
                                                    // A three-field line with an empty third field ends
                                                    // here and is counted as wrong.
                                                    wrongScripCount++;
                                                    continue;
                                                case 4:
                                                default:
                                                    // Lines with four or more fields try the token
                                                    // first, reusing the two-field branch.
                                                    if (isNumeric && MarketData.FetchScrip(c, parsedScrips[1]) != null)
                                                    {
                                                        goto case 2;
                                                    }
                                                    // A non-empty third field sends the line through the
                                                    // whole three-field logic, so the fourth field is
                                                    // used only when the third is empty.
                                                    if (!string.IsNullOrEmpty(parsedScrips[2]) && parsedScrips[2].Length > 0)
                                                    {
                                                        goto case 3;
                                                    }
                                                    // At this point the third field is empty, and the
                                                    // fourth field is the only remaining way to identify
                                                    // the scrip.
                                                    if (!string.IsNullOrEmpty(parsedScrips[3]))
                                                    {
                                                        if (parsedScrips[3].Length > 0)
                                                        {
                                                            // Only the NCO segment is looked up by the fourth
                                                            // field. Every other segment drops through and is
                                                            // counted as wrong.
                                                            if (c == "NCO")
                                                            {
                                                                CashScripMaster scripDefinition = null;

                                                                // The fourth field is compared with
                                                                // ExchangeInstrumentID after an int conversion. The
                                                                // third field is empty here, and String.Contains
                                                                // treats an empty substring as a match, so in
                                                                // practice the Expiry condition accepts every entry.
                                                                scripDefinition = MarketData.NCScripmaster.Values.Where(k =>
                                                                    Utility.ConvertToString(k.Expiry).ToUpper().Contains(Utility.ConvertToString(parsedScrips[2]).ToUpper()) &&
                                                                    k.ExchangeInstrumentID == Convert.ToInt32(Utility.ConvertToString(parsedScrips[3]))).FirstOrDefault();

                                                                // When no cash scrip has that instrument ID, the
                                                                // line is skipped without being added to
                                                                // wrongScripCount.
                                                                if (scripDefinition == null)
                                                                {
                                                                    continue;
                                                                }

                                                                scripList.Add(new MarketWatchItem() { ExchangeSegment = c, Token = scripDefinition.ScripCode, Series = scripDefinition.ScripName, Exchange = c });
                                                                continue;
                                                            }
                                                        }
                                                    }
                                                    wrongScripCount++;
                                                    continue;
                                            }
                                        }
                                    }
                                    wrongScripCount++;
                                }
                                else
                                {
                                    wrongScripCount++;
                                }
                            }
                            // Shown once, after the whole file has been read. Lines that were
                            // accepted are still loaded, even when some were rejected.
                            if (wrongScripCount > 0)
                            {
                                var mb = CustomMessageBox.CustomMessageBox.Show(string.Concat("There are ", Convert.ToString(wrongScripCount), " scrips in the mentioned file which cannot be loaded. Kindly correct the file and load."), string.Empty, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            }
                        }
                    }
                }
                else
                {
                    // Non-text files are read as a List<MarketWatchItem> written with
                    // BinaryFormatter. A zero-length file leaves the empty list in place.
                    using (Stream stream = System.IO.File.Open(fileName, FileMode.Open, FileAccess.Read))
                    {
                        if (stream.Length != 0)
                        {
                            BinaryFormatter formatter = new BinaryFormatter();
                            // The binder decides which types may be created while reading the
                            // stream. Any type it rejects throws, which stops the load at the
                            // outer catch.
                            formatter.Binder = new ScripListBinder();
                            // The cast requires the root object in the stream to be a
                            // List<MarketWatchItem>.
                            scripList = (List<MarketWatchItem>)formatter.Deserialize(stream);
                        }
                    }

                    // For two application IDs, items in one pair of segments are removed straight
                    // after reading, so they never reach the validation below or the grid.
                    switch (Constants.AppID)
                    {
                        case Constants.AppIDs.BankingMonk:
                            scripList.RemoveAll(s => s.ExchangeSegment.Equals("CDX-NF") || s.ExchangeSegment.Equals("CDX-RM"));
                            break;
                        case Constants.AppIDs.TradermentorObbezo:
                            scripList.RemoveAll(s => s.ExchangeSegment.Equals("NFO") || s.ExchangeSegment.Equals("BFO"));
                            break;
                    }

                    var invalidScrips = new List<MarketWatchItem>();

                    // Every remaining item is checked against the current scrip master for its
                    // segment. Items whose token is still known have Series refreshed from the
                    // master's ScripName, and Symbol filled in only when it is empty. Items in
                    // segments not listed in the switch are kept unchanged.
                    foreach (var s in scripList)
                    {
                        switch (s.ExchangeSegment)
                        {
                            case "NCO":
                            case "BCO":
                                // The master entry is cast to the type that belongs to its segment
                                // family, so each case reads the name fields of that type.
                                var scripDefinition = (CashScripMaster)MarketData.FetchScrip(s.ExchangeSegment, s.Token);
                                if (scripDefinition == null)
                                {
                                    invalidScrips.Add(s);
                                    continue;
                                }

                                s.Series = scripDefinition.ScripName;
                                // A Symbol already stored in the list is kept; the master's value
                                // is used only when the stored one is null or empty.
                                if (string.IsNullOrEmpty(s.Symbol))
                                {
                                    s.Symbol = scripDefinition.Symbol;
                                }

                                continue;
                            case "NMX":
                            case "BMX":
                                var scripDefinition2 = (CommScripMaster)MarketData.FetchScrip(s.ExchangeSegment, s.Token);
                                if (scripDefinition2 == null)
                                {
                                    invalidScrips.Add(s);
                                    continue;
                                }

                                s.Series = scripDefinition2.ScripName;
                                if (string.IsNullOrEmpty(s.Symbol))
                                {
                                    s.Symbol = scripDefinition2.Symbol;
                                }

                                continue;
                            case "NFO":
                            case "BFO":
                                var scripDefinition3 = (DerScripMaster)MarketData.FetchScrip(s.ExchangeSegment, s.Token);
                                if ((scripDefinition3 == null) || scripDefinition3.ScripName.Equals(s.Series))
                                {
                                    invalidScrips.Add(s);
                                    continue;
                                }

                                s.Series = scripDefinition3.ScripName;
                                if (string.IsNullOrEmpty(s.Symbol))
                                {
                                    s.Symbol = scripDefinition3.Symbol;
                                }

                                continue;
                            // For the "MF" segment the fallback Symbol is taken from SchemeName
                            // instead of a Symbol field.
                            case "MF":
                                var scripDefinition5 = (MFMaster)MarketData.FetchScrip(s.ExchangeSegment, s.Token);
                                if (scripDefinition5 == null)
                                {
                                    invalidScrips.Add(s);
                                    continue;
                                }

                                s.Series = scripDefinition5.ScripName;
                                if (string.IsNullOrEmpty(s.Symbol))
                                {
                                    s.Symbol = scripDefinition5.SchemeName;
                                }

                                continue;
                            // Same refresh as the other cases, written as if/else followed by
                            // break instead of continue. The effect is the same, because this is
                            // the last statement in the loop body.
                            case "CDX-NF":
                            case "CDX-RM":
                                var scripDefinition4 = (CurrencyScripMaster)MarketData.FetchScrip(s.ExchangeSegment, s.Token);
                                if (scripDefinition4 == null)
                                {
                                    invalidScrips.Add(s);
                                }
                                else
                                {
                                    s.Series = scripDefinition4.ScripName;
                                    if (string.IsNullOrEmpty(s.Symbol))
                                    {
                                        s.Symbol = scripDefinition4.Symbol;
                                    }
                                }
                                break;
                        }
                    }

                    // Items are removed only after the loop finishes, because removing from
                    // scripList while the foreach is still enumerating it would throw.
                    if (invalidScrips.Count > 0)
                    {
                        foreach (MarketWatchItem o in invalidScrips)
                        {
                            bool found = scripList.Remove(o);
                        }
                    }
                }
                // Iterates over a copy so that items can be removed from scripList during the
                // loop. Both branches pass through here, and only items for which
                // ContainsItem(this, o) returns true are kept.
                foreach (MarketWatchItem o in new List<MarketWatchItem>(scripList))
                {
                    if (!(ContainsItem(this, o)))
                    {
                        bool found = scripList.Remove(o);
                    }
                }

                // The file name without directory or extension is passed along with the filtered
                // list.
                LoadMarketwatch(this, scripList, System.IO.Path.GetFileNameWithoutExtension(fileName));
                if (IsPreDefinedScrip)
                {
                    // Runs only for predefined scrip lists, and after LoadMarketwatch has been
                    // called.
                    SetScripDefinition(preDefinedScripMenu, false);
                }
                // Called as the last step of a load that did not throw, after the list and any
                // scrip-definition setting have been applied.
                UpdateCaption();
            }
            catch (Exception ex)
            {
                // Every failure on either path ends here, including file, parse, cast and binder
                // errors. The exception text is logged, and the method returns without loading the
                // list.
                GeneralEvents.Reference.LogException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Used as the BinaryFormatter binder, so every type named in the stream passes through
        /// BindToType before an instance of it is created.
        /// </summary>
        private sealed class ScripListBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Resolves the type from the type and assembly names recorded in the stream. A
                // name that cannot be resolved gives null and is rejected in the same way as a
                // type that is not allowed.
                Type type = Type.GetType(string.Concat(typeName, ", ", assemblyName));
                if (type == null || !IsAllowedType(type))
                {
                    // Throwing here stops deserialization of the whole stream, so no partial list
                    // is returned to the caller.
                    throw new SerializationException(string.Concat("Type not allowed in scrip list: ", typeName));
                }
                return type;
            }

            /// <summary>
            /// Checks a type recursively. Arrays are allowed when their element type is allowed,
            /// and generics only as List&lt;&gt; or Nullable&lt;&gt; with allowed arguments. For
            /// example List&lt;MarketWatchItem&gt; passes, because MarketWatchItem comes from the
            /// allowed assembly, while Dictionary&lt;string, int&gt; fails on its generic
            /// definition.
            /// </summary>
            private static bool IsAllowedType(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowedType(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    Type definition = type.GetGenericTypeDefinition();
                    return (definition == typeof(List<>) || definition == typeof(Nullable<>)) && type.GetGenericArguments().All(IsAllowedType);
                }
                // Non-generic types pass only when they come from the same assembly as
                // MarketWatchItem, or are primitives, enums, string, decimal, DateTime or
                // TimeSpan.
                return type.Assembly == typeof(MarketWatchItem).Assembly
                    || type.IsPrimitive
                    || type.IsEnum
                    || type == typeof(string)
                    || type == typeof(decimal)
                    || type == typeof(DateTime)
                    || type == typeof(TimeSpan);
            }
        }
    }
}
