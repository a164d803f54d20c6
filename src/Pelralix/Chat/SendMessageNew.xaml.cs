using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Pelralix.Chat
{
    /// <summary>
    /// The conversation with one contact: the messages so far, the message being typed, and the
    /// archive of earlier conversations. A typed message goes out through the house messenger
    /// ("sski") as OnSendClick, or through the contact's outside service as OnNormalIMMsgSend.
    /// </summary>
    public partial class SendMessageNew : UserControl
    {
        public delegate void OnCloseHandler();
        public delegate void onSendHandler(string tologinId, string togroupId, string message);
        public delegate void OnRaiseErrorHandler(string message);
        public delegate void OnColorHandler();
        public delegate void OnSmileyHandler();
        public delegate void OnHyperLinkHandler(string messagetag);
        public delegate void OnSendasNormalHandler();
        public delegate void OnSendOrderHandler(string message);
        public delegate void OnSendasNormalIMHandler(string IM, string tologinId, string message);
        public delegate void OnTypingIMHandler(string IM, string tologinId);

        public event OnCloseHandler OnClose;
        public event onSendHandler OnSendClick;
        public event OnRaiseErrorHandler OnRaiseError;
        public event OnColorHandler OnColorClick;
        public event OnSmileyHandler OnSmileyClick;
        public event OnHyperLinkHandler OnHyperLinkClick;
        public event OnSendasNormalHandler OnNormalMsgSend;
        public event OnSendOrderHandler OnSendOrderMsg;
        public event OnSendasNormalIMHandler OnNormalIMMsgSend;
        public event OnTypingIMHandler OnTyping;

        bool showTimeStamp;

        public SendMessageNew()
        {
            InitializeComponent();
            rtbHistory.Document.Blocks.Clear();
        }

        public string SmileyFileName { get; set; }
        public string IMCode { get; set; }
        public string LoginName { get; set; }
        public string ToGroupName { get; set; }
        public string TologinName { get; set; }
        public string FileName { get; set; }
        public string ToDisplayName { get; set; }
        public string DisplayLoginName { set { lblHeader.Text = value; } }

        bool IsHouseMessenger { get { return string.Equals(IMCode, "sski", StringComparison.OrdinalIgnoreCase); } }

        void RaiseError(string message)
        {
            if (OnRaiseError != null) OnRaiseError(message);
        }

        /// <summary>Sends the typed message and shows it as the user's own.</summary>
        void Send()
        {
            try
            {
                string message = ChatMessageText.FromDocument(txtMsg.Document);
                if (message.Length == 0) return;
                if (IsHouseMessenger) { if (OnSendClick != null) OnSendClick(TologinName, ToGroupName, message); }
                else if (OnNormalIMMsgSend != null) OnNormalIMMsgSend(IMCode, TologinName, message);
                AddMessage(LoginName, message);
                txtMsg.Document.Blocks.Clear();
            }
            catch (Exception ex)
            {
                RaiseError("SendMessageNew.Send: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        public void SendasNormalMsg()
        {
            Send();
        }

        /// <summary>Shows a message of the contact's.</summary>
        public void AddtoParagraph(string message)
        {
            Dispatcher.Invoke(new Action(() => AddMessage(ToDisplayName, message)));
        }

        public void AddtoParagraphOfflineMsg(string message)
        {
            Dispatcher.Invoke(new Action(() => AddMessage(null, message)));
        }

        void AddMessage(string from, string message)
        {
            Paragraph paragraph = new Paragraph { Margin = new Thickness(0) };
            if (from != null)
                paragraph.Inlines.Add(new Run((showTimeStamp ? DateTime.Now.ToString("HH:mm:ss") + " " : string.Empty) + from + ": ") { FontWeight = FontWeights.Bold });
            ChatMessageText.AddToParagraph(paragraph, message);
            rtbHistory.Document.Blocks.Add(paragraph);
            rtbHistory.ScrollToEnd();
        }

        /// <summary>
        /// Shows a buy/sell call: from, order type, exchange, scrip, price, target 1, target 2, stop
        /// loss and message, as "Buy EX ABC@100 TGT1 .. TGT2 .. SL .. message"; the scrip opens
        /// from the link.
        /// </summary>
        public void AddBuySelltoParagraph(List<string> item)
        {
            string[] f = item.Concat(Enumerable.Repeat(string.Empty, 9)).ToArray();
            AddOrderLine(f[0], f[1] + " " + f[2] + " ", f[2] + "," + f[3], f[3] + "@" + f[4], " TGT1 " + f[5] + " TGT2 " + f[6] + " SL " + f[7] + " " + f[8]);
        }

        /// <summary>Shows a square-off call: from, exchange, scrip, price, order type and message.</summary>
        public void AddSquareOfftoParagraph(List<string> item)
        {
            string[] f = item.Concat(Enumerable.Repeat(string.Empty, 6)).ToArray();
            AddOrderLine(f[0], "Square off " + f[4] + " " + f[1] + " ", f[1] + "," + f[2], f[2] + "@" + f[3], " " + f[5]);
        }

        void AddOrderLine(string from, string before, string tag, string link, string after)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Paragraph paragraph = new Paragraph { Margin = new Thickness(0) };
                paragraph.Inlines.Add(new Run(from + ": ") { FontWeight = FontWeights.Bold });
                paragraph.Inlines.Add(new Run(before));
                paragraph.Inlines.Add(new Hyperlink(new Run(link)) { Tag = tag });
                paragraph.Inlines.Add(new Run(after));
                rtbHistory.Document.Blocks.Add(paragraph);
                rtbHistory.ScrollToEnd();
            }));
        }

        public void AddHyperLinktoParagraph(string tag, string text)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                rtbHistory.Document.Blocks.Add(new Paragraph(new Hyperlink(new Run(text)) { Tag = tag }) { Margin = new Thickness(0) });
                rtbHistory.ScrollToEnd();
            }));
        }

        void rtbHistory_HyperlinkClick(object sender, RoutedEventArgs e)
        {
            Hyperlink link = e.OriginalSource as Hyperlink;
            if (link != null && OnHyperLinkClick != null) OnHyperLinkClick(Convert.ToString(link.Tag));
        }

        /// <summary>Puts a smiley from the smiley window into the message being typed.</summary>
        public void SetImageinRTextBox(string key, string symbol)
        {
            string path = Path.Combine(Pelralix.TradeTiger.Global.Constants.SmileyPath, key);
            if (!File.Exists(path)) { txtMsg.CaretPosition.InsertTextInRun(symbol); return; }
            AnimatedImage image = new AnimatedImage { Stretch = Stretch.None, FilePath = path, ImageSymbol = symbol };
            image.LoadSmile(new System.Drawing.Bitmap(path));
            new InlineUIContainer(image, txtMsg.CaretPosition.GetInsertionPosition(LogicalDirection.Forward));
        }

        public void SetColor(byte a, byte r, byte g, byte b)
        {
            txtMsg.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, new SolidColorBrush(Color.FromArgb(a, r, g, b)));
            txtMsg.Foreground = new SolidColorBrush(Color.FromArgb(a, r, g, b));
        }

        /// <summary>The conversation file of today, in the contact's archive folder.</summary>
        string TodayFile { get { return Path.Combine(FileName, DateTime.Now.ToString("yyyyMMdd") + ".arc"); } }

        /// <summary>Keeps the conversation in today's archive file, after what it held.</summary>
        public void SaveMessage()
        {
            if (string.IsNullOrEmpty(FileName) || rtbHistory.Document.Blocks.Count == 0) return;
            FlowDocument document = new FlowDocument();
            if (File.Exists(TodayFile)) Load(document, TodayFile);
            TextRange history = new TextRange(rtbHistory.Document.ContentStart, rtbHistory.Document.ContentEnd);
            using (MemoryStream stream = new MemoryStream())
            {
                history.Save(stream, DataFormats.XamlPackage);
                new TextRange(document.ContentEnd, document.ContentEnd).Load(stream, DataFormats.XamlPackage);
            }
            using (FileStream file = File.Create(TodayFile))
                new TextRange(document.ContentStart, document.ContentEnd).Save(file, DataFormats.XamlPackage);
        }

        static void Load(FlowDocument document, string file)
        {
            using (FileStream stream = File.OpenRead(file))
                new TextRange(document.ContentStart, document.ContentEnd).Load(stream, DataFormats.XamlPackage);
        }

        /// <summary>Loads the latest archived conversation into the recent messages panel.</summary>
        public void LoadRecentMessage()
        {
            try
            {
                if (string.IsNullOrEmpty(FileName) || !Directory.Exists(FileName)) return;
                string last = Directory.GetFiles(FileName).OrderBy(x => x).LastOrDefault();
                if (last != null) Load(rtbRecent.Document, last);
            }
            catch (Exception ex)
            {
                RaiseError("LoadRecentMessage: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>Sets the recent messages link text and shows ("show") or hides the panel.</summary>
        public void ShowHidePanel(string text, string state)
        {
            lblRecent.Text = text;
            rtbRecent.Visibility = state == "show" && new TextRange(rtbRecent.Document.ContentStart, rtbRecent.Document.ContentEnd).Text.Trim().Length > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        public void ShowPreviousMsg()
        {
            rtbRecent.Visibility = rtbRecent.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }

        public void ShowTimeStampMsg()
        {
            showTimeStamp = !showTimeStamp;
        }

        void lblRecent_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) { ShowPreviousMsg(); }
        void btnSend_Click(object sender, RoutedEventArgs e) { Send(); }
        void btnColor_Click(object sender, RoutedEventArgs e) { if (OnColorClick != null) OnColorClick(); }
        void btnSmiley_Click(object sender, RoutedEventArgs e) { if (OnSmileyClick != null) OnSmileyClick(); }

        void txtMsg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && Keyboard.Modifiers != ModifierKeys.Shift) { e.Handled = true; Send(); }
            else if (e.Key == Key.Escape && OnClose != null) OnClose();
        }

        void txtMsg_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsHouseMessenger && OnTyping != null && txtMsg.IsKeyboardFocused) OnTyping(IMCode, TologinName);
        }
    }
}
