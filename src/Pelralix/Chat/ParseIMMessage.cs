/*
 * Converts instant-message text in both directions. ProcessHTML parses incoming HTML, and
 * BuildTree walks it depth first, collecting MessageText entries in the static list lstMsg; Parse
 * sets their formatting and IsNewLineFound marks line breaks. ParseIMMsg then renders the entries
 * as WPF inlines and passes each inline to ParseInlineNew, which writes a flat record string.
 * ConstractHTML goes the other way, turning such records into entity-escaped font, b, i and u
 * markup with colours from HexToColor. lstMsg and the pending msgText are static, so ProcessHTML
 * calls must not overlap.
 */
using Pelralix.HTMLParser;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Documents;

namespace Pelralix.Chat
{
    public class ParseIMMessage
    {
        /// <summary>
        /// Entries BuildTree collects during one ProcessHTML call; the finally block in ProcessHTML
        /// clears it whether parsing succeeded or threw.
        /// </summary>
        private static List<MessageText> lstMsg = new List<MessageText>();
        /// <summary>
        /// Entry being filled: element formatting accumulates on it until a text node or br adds it
        /// to lstMsg and sets it back to null. Nothing resets it when a call ends, so formatting
        /// not yet attached to text carries into the next call.
        /// </summary>
        private static MessageText msgText = null;

        public static string ProcessHTML(string html)
        {
            try
            {
                HtmlDocument doc = HtmlDocument.Create(html, false);
                BuildTree(doc.Nodes);
                // Any exception that escapes parsing or the walk yields an empty string; BuildTree
                // and ParseIMMsg catch most of their own errors first.
                return ParseIMMsg(new List<MessageText>(lstMsg));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                lstMsg.Clear();
                return string.Empty;
            }
            finally { lstMsg.Clear(); }
        }

        /// <summary>
        /// Builds one Paragraph from the entries, then serialises its inlines in order. Each entry
        /// has its own try, so one bad entry, such as an unknown colour name, is dropped and the
        /// rest still render. The result is the concatenation of ParseInlineNew records, or an
        /// empty string if nothing was added.
        /// </summary>
        private static string ParseIMMsg(List<MessageText> Msg)
        {
            StringBuilder sb = new StringBuilder();
            Paragraph msgParagraph = new Paragraph();
            Inline run;

            try
            {
                // START OF LOOP .. .. .. ..for each (MessageText msg in Msg)
                foreach (MessageText msg in Msg)
                {
                    try
                    {
                        if (msg.IsNewLine)
                        {
                            msgParagraph.Inlines.Add(new LineBreak());
                            continue;
                        }

                        // Matched in escaped form because BuildTree stores raw text-node HTML. It
                        // is shown as bold red BUZZ, whatever the entry's own formatting.
                        if (msg.MsgText == "&lt;ding&gt;")
                        {
                            run = new Run("BUZZ");
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontStyle = System.Windows.FontStyles.Normal;
                            run.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 0, 0));
                            msgParagraph.Inlines.Add(run);
                            continue;
                        }


                        // GetSmileyMessage splits the text into pieces. Pieces containing EMICON_
                        // become images; all others become runs with the entry's formatting.
                        foreach (string s in CSmileys.GetSmileyMessage(msg.MsgText))
                            if (s.IndexOf("EMICON_") < 0)
                            {
                                run = new Run(s);

                                if (msg.IsBold) run.FontWeight = System.Windows.FontWeights.Bold;
                                if (msg.IsItalic) run.FontStyle = System.Windows.FontStyles.Italic;
                                if (msg.IsUnderlined) run.TextDecorations = System.Windows.TextDecorations.Underline;

                                // No colour gives black. Otherwise the upper-cased value goes to
                                // ColorConverter, e.g. #FF0000. An unrecognised value throws, and
                                // the catch below drops the rest of the entry.
                                if (msg.MessageColor == null)
                                    run.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));
                                else
                                    run.Foreground = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(msg.MessageColor.ToUpper()));
                                if (msg.MessageFace == null) run.FontFamily = new System.Windows.Media.FontFamily("Arial"); else run.FontFamily = new System.Windows.Media.FontFamily(msg.MessageFace);
                                // Size is scaled by 10/3: the default 4 that Parse sets gives
                                // 13.33, and an entry Parse never touched gets 11. ConstractHTML
                                // reverses this with *3/10.
                                if (msg.MsgSize == null) run.FontSize = 11; else run.FontSize = (Convert.ToDouble(msg.MsgSize) * 10) / 3;

                                msgParagraph.Inlines.Add(run);
                            }
                            else
                            {
                                // Strips the 7-character EMICON_ prefix, e.g. EMICON_wink becomes
                                // wink, which names a .gif in the smiley folder. If the folder is
                                // missing, the piece is skipped entirely.
                                string strFileName = s.Substring(7);
                                string FilePath = string.Empty;
                                if (System.IO.Directory.Exists(Constants.SmileyPath))
                                    FilePath = Constants.SmileyPath + "\\" + strFileName + ".gif";
                                else
                                    continue;

                                AnimatedImage img = new AnimatedImage();
                                img.Stretch = System.Windows.Media.Stretch.None;
                                img.ImageSymbol = CSmileys.GetSmileySymbol(strFileName);
                                img.FilePath = FilePath;
                                // A missing or unreadable gif throws here; the runs already added
                                // stay, and the remaining pieces of this entry are dropped.
                                System.Drawing.Image smilImage = System.Drawing.Image.FromFile(img.FilePath);
                                img.LoadSmile((System.Drawing.Bitmap)smilImage);

                                msgParagraph.Inlines.Add(img);
                            }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("ParseIMMessage_OnMessage: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }
                // END OF LOOP .. .. .. .. for each (MessageText msg in Msg)

                // START OF LOOP .. .. .. .. for (int iCount = 0; iCount < msgParagraph.Inlines.Count; iCount++)
                for (int iCount = 0; iCount < msgParagraph.Inlines.Count; iCount++)
                {
                    try
                    {
                        // A failing inline is skipped, and later inlines are still written.
                        ParseInlineNew(sb, msgParagraph.Inlines.ElementAt(iCount));
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("ParseIMMessage_OnMessage: " + ex.Message + "-->" + ex.StackTrace);
                    }
                }
                // END OF LOOP .. .. .. .. for (int iCount = 0; iCount < msgParagraph.Inlines.Count; iCount++)

            }
            catch (Exception ex)
            {
                Console.WriteLine("ParseIMMessage_OnMessage: " + ex.Message + "-->" + ex.StackTrace);
            }
            return sb.ToString();
        }

        private static string quot = "&quot;";
        private static string gt = "&gt;";
        private static string lt = "&lt;";
        /// <summary>
        /// Appends one record per inline: six ???-terminated fields (font family, size, first
        /// letter of the style, weight, decoration count, colour), then a type tag and the text
        /// closed by &gt;&gt;&gt;. For example, a bold, normal-style red Arial run of size 11 with
        /// text hi gives Arial???11???N???Bold???0???FFFF0000???RUN???hi&gt;&gt;&gt;. Types are
        /// compared exactly, so a subclass matches no branch.
        /// </summary>
        internal static void ParseInlineNew(StringBuilder sb, Inline inline)
        {
            try
            {
                Type InlineType = inline.GetType();
                sb.Append(inline.FontFamily.Source).Append("???");// Fontname 
                sb.Append(inline.FontSize).Append("???");// fontsize
                sb.Append(inline.FontStyle.ToString().Substring(0, 1)).Append("???");//Fontstyle
                sb.Append(inline.FontWeight.ToString()).Append("???");//Fontweight
                sb.Append(inline.TextDecorations.Count.ToString()).Append("???");//Text Decoration
                // SolidColorBrush prints as #AARRGGBB; dropping # leaves eight hex digits, which
                // HexToColor later cuts to the last six.
                sb.Append(inline.Foreground.ToString().Substring(1)).Append("???");//Color
                if (InlineType == typeof(Span))
                {
                    sb.Append("RUN").Append("???");
                    TextRange tr = new TextRange(inline.ContentStart, inline.ContentEnd);
                    sb.Append(tr.Text).Append(">>>");
                }
                else if (InlineType == typeof(Run))
                {
                    sb.Append("RUN").Append("???");
                    TextRange tr = new TextRange(inline.ContentStart, inline.ContentEnd);
                    sb.Append(tr.Text).Append(">>>");
                }
                else if (InlineType == typeof(InlineUIContainer)) //when using smileys in textbox for sending auto UIContainer is created
                {
                    InlineUIContainer _img = (InlineUIContainer)inline;
                    if (_img.Child.GetType() == typeof(System.Windows.Controls.Image) || _img.Child.GetType() == typeof(AnimatedImage))
                    {
                        AnimatedImage img = (AnimatedImage)_img.Child;
                        // Reduces the path to the bare file name, e.g. C:\s\wink.gif becomes wink,
                        // written as EMICONwink without an underscore.
                        string _filepath = img.FilePath.Substring(img.FilePath.LastIndexOf("\\") + 1);
                        _filepath = _filepath.Substring(0, _filepath.LastIndexOf('.'));
                        sb.Append("UIC").Append("???");
                        sb.Append("EMICON" + _filepath).Append(">>>");
                    }
                }
                else if (InlineType == typeof(LineBreak))
                {
                    sb.Append("LINEBREAK").Append("???");
                    // The empty text keeps the record at eight fields, so ConstractHTML reaches
                    // its LINEBREAK test and emits %0A.
                    sb.Append("").Append(">>>");
                }
                else if (InlineType == typeof(Hyperlink))
                {
                    sb.Append("HYPERLINK").Append("???");
                    TextRange tr = new TextRange(inline.ContentStart, inline.ContentEnd);
                    sb.Append(tr.Text).Append(">>>");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ParseInlineNew: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Construct HTML for Instant Messengers
        /// </summary>
        /// <param name="IM"></param>
        /// <param name="messagestr"></param>
        /// <returns></returns>
        public static string ConstractHTML(string IM, string messagestr)
        {
            // Two modes. For jab and msn, one set of formatting gathered across all records wraps
            // the whole text. For any other IM, each record gets its own tags. jab never gets the
            // face/size font tag; every other IM does.
            StringBuilder sb = new StringBuilder();
            try
            {
                // Records are split on the whole ">>>" string and fields on the whole "???" string,
                // with the text field taking the rest of the record.
                string[] strTemp = messagestr.Split(new string[] { ">>>" }, StringSplitOptions.RemoveEmptyEntries);
                bool bIsBold = false;
                bool bIsItalic = false;
                bool bIsUnderline = false;

                string strQuote = string.Empty;
                string strFontFace = string.Empty;
                string strFontSize = string.Empty;
                if (IM.ToLower() == "jab".ToLower() || IM.ToLower() == "msn".ToLower())
                {
                    for (int iCount = 0; iCount < strTemp.Length; iCount++)
                    {
                        // Fields 0 to 5 are face, size, style letter, weight, decoration count and
                        // colour, as ParseInlineNew writes them. A record with fewer than six
                        // fields throws here, and the method returns the still-empty builder.
                        string[] strRow = strTemp[iCount].Split(new string[] { "???" }, 8, StringSplitOptions.None);
                        // Each flag latches once any record sets it, while colour, face and size
                        // come from the first record with a non-empty value. For example, a Bold
                        // record followed by a Normal one still makes the whole message bold.
                        if (!bIsBold)
                            bIsBold = strRow[3] == "Bold" ? true : false;

                        if (!bIsItalic)
                            bIsItalic = strRow[2] == "I" ? true : false;

                        if (!bIsUnderline)
                            bIsUnderline = Convert.ToInt32(strRow[4]) > 0 ? true : false;

                        if (string.IsNullOrEmpty(strQuote))
                            strQuote = strRow[5];
                        if (string.IsNullOrEmpty(strFontFace))
                            strFontFace = strRow[0];
                        if (string.IsNullOrEmpty(strFontSize))
                            strFontSize = strRow[1];

                        // Leaves the scan once all three flags are set, keeping the colour, face
                        // and size found so far.
                        if (bIsBold != false && bIsItalic != false && bIsUnderline)
                            break;
                    }

                    // The tags are written entity-escaped with &lt; &gt; &quot;, not as raw HTML.
                    sb.Append(lt).Append("font color=").Append(quot).Append(HexToColor(strQuote)).Append(quot).Append(gt);
                    if (bIsItalic) sb.Append(lt).Append("i").Append(gt);
                    if (bIsUnderline) sb.Append(lt).Append("u").Append(gt);
                    if (bIsBold) sb.Append(lt).Append("b").Append(gt);

                    if (IM.ToLower() != "jab".ToLower())
                    {
                        sb.Append(lt).Append("font face=").Append(quot).Append(strFontFace).Append(quot);
                        // Reverses the display scaling: 13.33 becomes about 4, and 11 becomes 3.3.
                        sb.Append(" size=").Append(quot).Append((Convert.ToDouble(strFontSize) * 3) / 10).Append(quot).Append(gt);
                    }



                    for (int iCount = 0; iCount < strTemp.Length; iCount++)
                    {
                        string[] strRow = strTemp[iCount].Split(new string[] { "???" }, 8, StringSplitOptions.None);
                        // Records with fewer than 8 fields contribute nothing.
                        if (strRow.Length < 8)
                        {
                        }
                        else if (strRow[6].ToString().ToUpper() == "LINEBREAK")
                        {
                            // Line breaks are written as %0A, the percent-encoded newline, in both
                            // modes.
                            sb.Append("%0A");
                        }
                        else
                            sb.Append(strRow[7]);
                    }
                    // Closes b, u and i in reverse of their opening order; msn also closes the
                    // inner face/size font tag.
                    if (bIsBold) sb.Append(lt).Append("/b").Append(gt);
                    if (bIsUnderline) sb.Append(lt).Append("/u").Append(gt);
                    if (bIsItalic) sb.Append(lt).Append("/i").Append(gt);
                    sb.Append(lt).Append("/font").Append(gt);
                    if (IM.ToLower() != "jab") sb.Append(lt).Append("/font").Append(gt);
                }
                else
                {
                    for (int iCount = 0; iCount < strTemp.Length; iCount++)
                    {
                        string[] strRow = strTemp[iCount].Split(new string[] { "???" }, 8, StringSplitOptions.None);
                        if (strRow.Length < 8)
                        {
                        }
                        else if (strRow[6].ToString().ToUpper() == "LINEBREAK")
                        {
                            sb.Append("%0A");
                        }
                        else
                        {
                            // Per-record mode: each record's text is wrapped in its own colour, b,
                            // i, u and face/size tags, taken from that record's fields.
                            sb.Append(lt).Append("font color=").Append(quot).Append(HexToColor(strRow[5])).Append(quot).Append(gt);
                            if (strRow[3].ToString() == "Bold") sb.Append(lt).Append("b").Append(gt);
                            if (strRow[2].ToString() == "I") sb.Append(lt).Append("i").Append(gt);
                            if (Convert.ToInt32(strRow[4]) > 0) sb.Append(lt).Append("u").Append(gt);

                            if (IM.ToLower() != "jab".ToLower())
                            {
                                sb.Append(lt).Append("font face=").Append(quot).Append(strRow[0]).Append(quot);
                                sb.Append(" size=").Append(quot).Append((Convert.ToDouble(strRow[1]) * 3) / 10).Append(quot).Append(gt);
                            }
                            sb.Append(strRow[7]);
                            if (strRow[3].ToString() == "Bold") sb.Append(lt).Append("/b").Append(gt);
                            if (strRow[2].ToString() == "I") sb.Append(lt).Append("/i").Append(gt);
                            if (Convert.ToInt32(strRow[4]) > 0) sb.Append(lt).Append("/u").Append(gt);
                            sb.Append(lt).Append("/font").Append(gt);
                            if (IM.ToLower() != "jab") sb.Append(lt).Append("/font").Append(gt);
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Normalises a colour to #RRGGBB. It drops any #, keeps six digits as they are, and for
        /// any other length drops the first two (the alpha of #AARRGGBB). White maps to black. For
        /// example, FFFF0000 gives #FF0000 and #FFFFFF gives #000000. Fewer than two characters
        /// left after removing # throws.
        /// </summary>
        public static string HexToColor(string hexString)
        {
            hexString = hexString.Replace("#", "");
            if (hexString.Length == 6)
            {
                if (hexString.ToUpper() == "FFFFFF") return "#000000"; else return "#" + hexString;
            }
            else
            {
                if (hexString.Substring(2).ToUpper() == "FFFFFF") return "#000000"; else return "#" + hexString.Substring(2);
            }
        }

        /// <summary>
        /// Build Tree for parsing
        /// </summary>
        /// <param name="nodes"></param>
        private static void BuildTree(HtmlNodeCollection nodes)
        {

            // Depth-first walk. An element adds formatting to the pending msgText and recurses
            // into its children. A br completes the entry as a line break, and a text node
            // completes it with its HTML. Formatting therefore flows from enclosing tags down to
            // the next text node.
            foreach (HtmlNode node in nodes)
            {
                try
                {
                    if (msgText == null) msgText = new MessageText();
                    if (node.GetType().ToString() == typeof(HtmlElement).ToString())
                    {
                        Console.Write(node.ToString());
                        // Parsing the parent first restores its tags on an entry newly created
                        // after a sibling text node consumed the previous one; this reaches only
                        // one level up.
                        if (node.Parent != null) Parse(node.Parent, ref  msgText);
                        if (IsNewLineFound((HtmlElement)node, ref  msgText))
                        {
                            // A br is stored without recursing, and ParseIMMsg ignores any
                            // formatting already on that entry.
                            lstMsg.Add(msgText);
                            msgText = null;
                            continue;
                        }
                        Parse((HtmlElement)node, ref  msgText);
                        BuildTree(((HtmlElement)node).Nodes);
                    }
                    else
                    {
                        // A text node takes its raw HTML as the message text, so entities such as
                        // &lt;ding&gt; stay escaped.
                        msgText.MsgText = node.HTML;
                        lstMsg.Add(msgText);
                        msgText = null;
                        Console.Write(node.HTML);
                    }
                }
                catch (Exception ex)
                {
                    // A failing node is skipped; the pending entry is kept and the walk continues
                    // with the next sibling.
                    Console.WriteLine(ex);
                }
            }
        }

        /// <summary>
        /// New Line Found ??
        /// </summary>
        /// <param name="node"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        static bool IsNewLineFound(HtmlElement node, ref MessageText msg)
        {
            // Compares the element's lower-cased text with four spellings of a br tag; on a match
            // it marks msg, which BuildTree then stores.
            bool bIsNewLineFound = false;
            try
            {
                switch (node.ToString().ToLower())
                {
                    case "<br >":
                    case "<br>":
                    case "<br />":
                    case "<br/>":
                        msg.IsNewLine = true;
                        bIsNewLineFound = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                bIsNewLineFound = false;
            }
            return bIsNewLineFound;
        }

        /// <summary>
        /// Parse element formatting
        /// </summary>
        /// <param name="node"></param>
        /// <param name="msg"></param>
        static void Parse(HtmlElement node, ref MessageText msg)
        {
            try
            {
                // b, u and i set their flag and return before the size and colour checks, so these
                // tags leave the size as it was.
                switch (node.ToString().ToLower())
                {
                    case "<b>":
                        msg.IsBold = true;
                        return;
                    case "<u>":
                        msg.IsUnderlined = true;
                        return;
                    case "<i>":
                        msg.IsItalic = true;
                        return;
                }

                // Any other element sets the size, using 4 when no size= appears; a font color tag
                // without size therefore resets an inherited size to 4.
                int iSizeIndex = node.ToString().ToLower().IndexOf("size=");
                if (iSizeIndex < 0) msg.MsgSize = "4";
                else
                {
                    // Takes the value after size= up to the next space, e.g. <font size="3"> gives "3".
                    msg.MsgSize = node.ToString().ToLower().Substring(iSizeIndex + 5).Trim().Split(' ')[0];
                    msg.MsgSize = msg.MsgSize.Trim("\">".ToCharArray());
                }

                // The value is the text after the first =, trimmed of quotes and >, so <font
                // color="#ff0000"> gives #ff0000 in lower case. ParseIMMsg upper-cases it later.
                if (node.ToString().ToLower().IndexOf("font color=") > 0)
                {
                    string[] temp = node.ToString().ToLower().Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    msg.MessageColor = temp[1].Trim("\">".ToCharArray());
                }
                else if (node.ToString().ToLower().IndexOf("font face=") > 0)
                {
                    string[] temp = node.ToString().ToLower().Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    string[] temp1 = temp[1].Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    msg.MessageFace = temp1[1].Trim("\">".ToCharArray());
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
    }
}
