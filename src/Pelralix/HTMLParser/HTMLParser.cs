using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Pelralix.HTMLParser
{
    /// <summary>
    /// The node tree ParseIMMessage walks over received IM HTML: elements (tags with their children)
    /// and text. An element's ToString is its start tag as written ("&lt;font color="#ff0000"&gt;");
    /// a text node keeps its raw HTML, so entities stay escaped.
    /// </summary>
    public abstract class HtmlNode
    {
        public HtmlElement Parent { get; internal set; }
        public abstract string HTML { get; }
    }

    public class HtmlText : HtmlNode
    {
        readonly string text;
        internal HtmlText(string text) { this.text = text; }
        public override string HTML { get { return text; } }
        public override string ToString() { return text; }
    }

    public class HtmlElement : HtmlNode
    {
        readonly string startTag;
        internal HtmlElement(string name, string startTag) { Name = name; this.startTag = startTag; Nodes = new HtmlNodeCollection(); }
        public string Name { get; private set; }
        public HtmlNodeCollection Nodes { get; private set; }
        public override string HTML
        {
            get
            {
                string inner = string.Empty;
                foreach (HtmlNode node in Nodes) inner += node.HTML;
                return startTag + inner + (IsEmpty(Name, startTag) ? string.Empty : "</" + Name + ">");
            }
        }
        public override string ToString() { return startTag; }

        /// <summary>br, img and the like, or a tag closed with "/&gt;", hold no children.</summary>
        internal static bool IsEmpty(string name, string startTag)
        {
            return startTag.EndsWith("/>") || Array.IndexOf(new[] { "br", "img", "hr", "input", "meta", "link" }, name) >= 0;
        }
    }

    public class HtmlNodeCollection : List<HtmlNode>
    {
    }

    public class HtmlDocument
    {
        static readonly Regex tokens = new Regex(@"<(/?)([A-Za-z][A-Za-z0-9]*)[^>]*>|[^<]+|<", RegexOptions.Compiled);

        public HtmlNodeCollection Nodes { get; private set; }

        /// <summary>
        /// Parses the text into a tree. An end tag closes the nearest open element of its name and
        /// any opened inside it; an end tag with no open match is dropped, as are unclosed
        /// elements' missing end tags. Without wantSpaces, text made only of white space is left out.
        /// </summary>
        public static HtmlDocument Create(string html, bool wantSpaces)
        {
            HtmlDocument doc = new HtmlDocument { Nodes = new HtmlNodeCollection() };
            List<HtmlElement> open = new List<HtmlElement>();
            foreach (Match m in tokens.Matches(html ?? string.Empty))
            {
                HtmlNodeCollection target = open.Count == 0 ? doc.Nodes : open[open.Count - 1].Nodes;
                HtmlElement parent = open.Count == 0 ? null : open[open.Count - 1];
                if (!m.Groups[2].Success)
                {
                    if (wantSpaces || m.Value.Trim().Length > 0)
                        target.Add(new HtmlText(m.Value) { Parent = parent });
                    continue;
                }
                string name = m.Groups[2].Value.ToLower();
                if (m.Groups[1].Value == "/")
                {
                    int index = open.FindLastIndex(x => x.Name == name);
                    if (index >= 0) open.RemoveRange(index, open.Count - index);
                    continue;
                }
                HtmlElement element = new HtmlElement(name, m.Value) { Parent = parent };
                target.Add(element);
                if (!HtmlElement.IsEmpty(name, m.Value))
                    open.Add(element);
            }
            return doc;
        }
    }
}
