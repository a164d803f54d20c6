using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Chat
{
    /// <summary>
    /// The chat windows' message text: a typed message flattened into the records ParseIMMessage
    /// writes ("font???size???style???weight???underlines???colour???KIND???text&gt;&gt;&gt;", KIND being
    /// RUN, LINEBREAK, HYPERLINK or UIC for a smiley), and such records shown again as runs.
    /// </summary>
    public static class ChatMessageText
    {
        public static string FromDocument(FlowDocument document)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Paragraph paragraph in document.Blocks.OfType<Paragraph>())
            {
                if (sb.Length > 0)
                    ParseIMMessage.ParseInlineNew(sb, new LineBreak());
                foreach (Inline inline in paragraph.Inlines)
                    ParseIMMessage.ParseInlineNew(sb, inline);
            }
            // A message of white space alone is no message.
            return document.Blocks.Count == 0 || new TextRange(document.ContentStart, document.ContentEnd).Text.Trim().Length == 0 ? string.Empty : sb.ToString();
        }

        /// <summary>Adds the records' runs to the paragraph; a record it cannot read is skipped.</summary>
        public static void AddToParagraph(Paragraph paragraph, string message)
        {
            foreach (string record in (message ?? string.Empty).Split(new[] { ">>>" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] field = record.Split(new[] { "???" }, StringSplitOptions.None);
                if (field.Length < 8) continue;
                Inline inline;
                switch (field[6].ToUpper())
                {
                    case "LINEBREAK": paragraph.Inlines.Add(new LineBreak()); continue;
                    case "HYPERLINK": inline = new Hyperlink(new Run(field[7])) { Tag = field[7] }; break;
                    case "UIC": inline = Smiley(field[7]); break;
                    default: inline = new Run(field[7]); break;
                }
                try
                {
                    inline.FontFamily = new FontFamily(field[0]);
                    inline.FontSize = Convert.ToDouble(field[1]);
                    inline.FontStyle = field[2] == "I" ? FontStyles.Italic : FontStyles.Normal;
                    inline.FontWeight = (FontWeight)new FontWeightConverter().ConvertFromString(field[3]);
                    if (Convert.ToInt32(field[4]) > 0) inline.TextDecorations = TextDecorations.Underline;
                    inline.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + field[5]));
                }
                catch (FormatException) { }
                paragraph.Inlines.Add(inline);
            }
        }

        /// <summary>A smiley record ("EMICON" and its file name) as its picture, or its text without one.</summary>
        static Inline Smiley(string text)
        {
            string name = text.StartsWith("EMICON") ? text.Substring(6).TrimStart('_') : text;
            string path = Path.Combine(Constants.SmileyPath, name + ".gif");
            if (!File.Exists(path)) return new Run(CSmileys.GetSmileySymbol(name) ?? text);
            AnimatedImage image = new AnimatedImage { Stretch = Stretch.None, FilePath = path, ImageSymbol = CSmileys.GetSmileySymbol(name) };
            image.LoadSmile(new System.Drawing.Bitmap(path));
            return new InlineUIContainer(image);
        }
    }
}
