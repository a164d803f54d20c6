/*
 * Loads emoticon definitions from the XML file at Constants.SmileyXmlPath and uses them to split
 * chat text into plain text and emoticon markers. Each emoticon's first attribute value is mapped
 * to its symbol strings, and all symbols are also kept in one flat list, longest first, with
 * duplicates removed. Loading runs in the static constructor and again from GetSmileyMessage
 * whenever the map is empty. GetSmileyMessage resets the shared words list and isFound flag, then
 * RecursiveMethod fills words with plain text and "EMICON_" markers that carry the key found by
 * GetSmileyFileName. All state is static and shared by every caller, and errors are printed to the
 * console and swallowed.
 */
#region << usings >>

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

using Pelralix.TradeTiger.Global;

#endregion

namespace Pelralix.Chat
{
    /// <summary>
    /// This is smiley parser class
    /// </summary>
    public class CSmileys
    {
        #region << vars >>

        /// <summary>
        /// The key is the first attribute of an emoticon element, and the value holds its symbols,
        /// lowercased and with angle brackets escaped by ReplaceChar.
        /// </summary>
        private static Dictionary<string, List<string>> dicSmiley = new Dictionary<string, List<string>>();
        /// <summary>
        /// Holds every symbol from dicSmiley once, longest first, so a longer symbol is tried
        /// before a shorter one it contains.
        /// </summary>
        private static List<string> lstSmileys = new List<string>();

        /// <summary>
        /// Holds the result of the latest GetSmileyMessage call; the same list is returned to
        /// callers and is cleared by the next call.
        /// </summary>
        private static List<string> words = new List<string>();
        /// <summary>
        /// Set once RecursiveMethod has consumed the rest of the message; it makes every pending
        /// recursive frame return at once.
        /// </summary>
        private static bool isFound = false;

        #endregion

        #region << constructor >>
        /// <summary>
        /// static constructor
        /// </summary>
        static CSmileys()
        {
            ReadXML();
        }

        /// <summary>
        /// This method read complete xml file
        /// </summary>
        private static void ReadXML()
        {
            try
            {
                if (File.Exists(Constants.SmileyXmlPath))
                {
                    // Clearing first makes a reload replace earlier data instead of merging with
                    // it.
                    dicSmiley.Clear();
                    lstSmileys.Clear();

                    using (var reader = new XmlTextReader(Constants.SmileyXmlPath))
                    {
                    // A null resolver stops the reader from fetching external entities or DTDs.
                    reader.XmlResolver = null;
                    string fileName = string.Empty;
                    while (reader.Read())
                    {
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.CDATA:
                                // Symbols that appear before the first emoticon element have no
                                // key and are dropped; CDATA and plain text nodes are handled the
                                // same way.
                                if (dicSmiley.ContainsKey(fileName))
                                    dicSmiley[fileName].Add(ReplaceChar(reader.Value.ToString().ToLower()));
                                break;
                            case XmlNodeType.Element:
                                if (reader.Name.ToString() == "emoticon")
                                {
                                    // Dictionary.Add throws on a repeated first attribute value,
                                    // and the catch below then ends loading early.
                                    fileName = reader.GetAttribute(0);
                                    dicSmiley.Add(fileName, new List<string>());
                                }
                                break;
                            case XmlNodeType.Text:
                                if (dicSmiley.ContainsKey(fileName))
                                    dicSmiley[fileName].Add(ReplaceChar(reader.Value.ToString().ToLower()));
                                break;
                        }
                    }
                    }

                    //this code is to order by descending and remove duplicates.
                    var list = new List<string>();
                    for (int i = 0; i < dicSmiley.Values.Count; i++)
                    {
                        list.AddRange(dicSmiley.Values.ElementAt(i));
                    }
                    // Longest first: with ":-)" and ":)" both defined, ":-)" is searched for
                    // before ":)". Distinct keeps the first of equal strings, so this order
                    // survives.
                    IEnumerable<string> order = list.OrderByDescending(x => x.Length);
                    lstSmileys = order.Distinct().ToList();
                }
            }
            catch(Exception exception)
            {
                Console.WriteLine(exception);
            }
        }

        /// <summary>
        /// This is to replace < and > with its html code
        /// </summary>
        /// <param name="mesage"></param>
        /// <returns></returns>
        private static string ReplaceChar(string mesage)
        {
            string pid = string.Empty;
            try
            {
                // Escaping both characters makes symbols comparable with HTML-escaped text. On a
                // null argument, the exception is printed and an empty string is returned.
                pid = mesage.Replace("<", "&lt;");
                pid = pid.Replace(">", "&gt;");
            }
            catch(Exception exception)
            {
                Console.WriteLine(exception);
            }
            return pid;
        }

        /// <summary>
        /// This returns smiley symbol
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetSmileySymbol(string fileName)
        {
            string symbol = string.Empty;
            try
            {
                // Returns the first symbol listed for the key, or an empty string when the key is
                // unknown or has no symbols, because the index exception is caught.
                if (dicSmiley.ContainsKey(fileName))
                    return dicSmiley[fileName][0];
            }
            catch(Exception exception)
            {
                Console.WriteLine(exception);
            }
            return symbol;
        }

        /// <summary>
        /// This gives filename corresponds to particular string
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        public static string GetSmileyFileName(string symbol)
        {
            string file = string.Empty;
            try
            {
                // Searches every entry for an exact match of the symbol and returns an empty
                // string when no key contains it.
                var foundDic = dicSmiley.Where(x => x.Value.Contains(symbol)).Select(x => x.Key);
                if (foundDic.Count() > 0)
                {
                    return foundDic.First();
                }
            }
            catch(Exception exception)
            {
                Console.WriteLine(exception);
            }
            return file;
        }

        /// <summary>
        /// This returns list of words with emoticon
        /// </summary>
        /// <param name="msgstr"></param>
        /// <returns></returns>
        public static List<string> GetSmileyMessage(string msgstr)
        {
            try
            {
                // Retries loading when the static constructor found no file or read nothing.
                if(dicSmiley.Count==0)
                {
                    ReadXML();
                }
                // Both shared fields must be reset before RecursiveMethod runs, since it stops as
                // soon as isFound is true.
                isFound = false;
                if (words == null)
                    words = new List<string>();
                else
                    words.Clear();

                RecursiveMethod(msgstr);
                return words;
            }
            catch(Exception exception)
            {
                Console.WriteLine(exception);
                return null;
            }
        }       

        /// <summary>
        /// This performs recursive searching
        /// </summary>
        /// <param name="msgstr"></param>
        private static void RecursiveMethod(string msgstr)
        {
            try
            {
                int i = 0;
                if (isFound)
                    return;

                // Each frame restarts from the longest symbol on the remaining text. Example with
                // symbols ":-)" and ":)" and the message "hi :) there": ":-)" is absent and ":)"
                // is found at index 3, so "hi " and the marker are added. The frame then recurses
                // on " there", which matches nothing, so it adds " there" and sets isFound.
                for (int j = 0; j < lstSmileys.Count; j++)
                {
                    if (isFound)
                        return;

                    int num = msgstr.IndexOf(lstSmileys[j]);
                    if (num > -1)
                    {
                        // The text before the match is added even when it is empty, so a message
                        // that starts with a symbol produces an empty first entry.
                        words.Add(msgstr.Substring(0, num));
                        words.Add("EMICON_" + GetSmileyFileName(lstSmileys[j]));
                        msgstr = msgstr.Substring(num + lstSmileys[j].Length);
                        RecursiveMethod(msgstr);
                        if (isFound)
                            return;
                    }
                    i++;
                }

                // i reaches the count only when the loop tried every symbol without finding one;
                // with an empty symbol list, the whole message is kept as one entry.
                if (i == lstSmileys.Count)
                {
                    // An empty remainder adds nothing, so an empty message yields an empty list.
                    if (msgstr.Length > 0)
                    {
                        words.Add(msgstr);
                    }
                    isFound = true;
                }
            }
            catch(Exception exception)
            {
                Console.WriteLine(exception);
            }
        }

        #endregion
    }
}
