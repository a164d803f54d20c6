using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Pelralix.Chat
{
    /// <summary>A member of a conference: login and the name shown for it.</summary>
    public class Contacts
    {
        public string ContactName { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// A conference: its members, its messages and the message being typed, which goes out to
    /// every member as OnSendClick once someone has joined.
    /// </summary>
    public partial class ChatConference : UserControl
    {
        public delegate void OnCloseHandler();
        public delegate void onSendHandler(string message);
        public delegate void OnRaiseErrorHandler(string message);
        public delegate void OnColorHandler();
        public delegate void OnSmileyHandler();
        public delegate void OnHyperLinkHandler(string messagetag);
        public delegate void OnNoClientHandler();
        public delegate void OnSendasNormalHandler();
        public delegate void OnSendOrderHandler(string message);

        public event OnCloseHandler OnClose;
        public event onSendHandler OnSendClick;
        public event OnRaiseErrorHandler OnRaiseError;
        public event OnColorHandler OnColorClick;
        public event OnSmileyHandler OnSmileyClick;
        public event OnHyperLinkHandler OnHyperLinkClick;
        public event OnNoClientHandler OnNoClientList;
        public event OnSendasNormalHandler OnNormalMsgSend;
        public event OnSendOrderHandler OnSendOrderMsg;

        public ObservableCollection<Contacts> lContacts = new ObservableCollection<Contacts>();

        public ChatConference()
        {
            InitializeComponent();
            rtbHistory.Document.Blocks.Clear();
        }

        public string SmileyFileName { get; set; }
        public string ToDisplayName { get; set; }
        public string LoginName { get; set; }
        public string ToGroupName { get; set; }

        public void BindContact()
        {
            lstMembers.ItemsSource = lContacts;
        }

        /// <summary>Sends the typed message to the conference, if anyone besides the user is in it.</summary>
        void Send()
        {
            try
            {
                string message = ChatMessageText.FromDocument(txtMsg.Document);
                if (message.Length == 0) return;
                if (lContacts.Count < 2) { if (OnNoClientList != null) OnNoClientList(); return; }
                if (OnSendClick != null) OnSendClick(message);
                Paragraph paragraph = new Paragraph(new Run(LoginName + ": ") { FontWeight = FontWeights.Bold }) { Margin = new Thickness(0) };
                ChatMessageText.AddToParagraph(paragraph, message);
                rtbHistory.Document.Blocks.Add(paragraph);
                rtbHistory.ScrollToEnd();
                txtMsg.Document.Blocks.Clear();
            }
            catch (Exception ex)
            {
                if (OnRaiseError != null) OnRaiseError("ChatConference.Send: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        public void SendasNormalMsg()
        {
            Send();
        }

        public void AddtoParagraph(string message)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Paragraph paragraph = new Paragraph { Margin = new Thickness(0) };
                ChatMessageText.AddToParagraph(paragraph, message);
                rtbHistory.Document.Blocks.Add(paragraph);
                rtbHistory.ScrollToEnd();
            }));
        }

        public void AddHyperLinktoParagraph(string tag, string text)
        {
            Dispatcher.Invoke(new Action(() => rtbHistory.Document.Blocks.Add(new Paragraph(new Hyperlink(new Run(text)) { Tag = tag }) { Margin = new Thickness(0) })));
        }

        /// <summary>Puts the smiley file's picture into the message being typed.</summary>
        public void SetImageinRTextBox(string fileName)
        {
            string path = Path.Combine(Pelralix.TradeTiger.Global.Constants.SmileyPath, fileName);
            if (!File.Exists(path)) return;
            AnimatedImage image = new AnimatedImage { Stretch = Stretch.None, FilePath = path, ImageSymbol = CSmileys.GetSmileySymbol(Path.GetFileNameWithoutExtension(fileName)) };
            image.LoadSmile(new System.Drawing.Bitmap(path));
            new InlineUIContainer(image, txtMsg.CaretPosition.GetInsertionPosition(LogicalDirection.Forward));
        }

        public void SetColor(byte a, byte r, byte g, byte b)
        {
            txtMsg.Foreground = new SolidColorBrush(Color.FromArgb(a, r, g, b));
        }

        void rtbHistory_HyperlinkClick(object sender, RoutedEventArgs e)
        {
            Hyperlink link = e.OriginalSource as Hyperlink;
            if (link != null && OnHyperLinkClick != null) OnHyperLinkClick(Convert.ToString(link.Tag));
        }

        void btnSend_Click(object sender, RoutedEventArgs e) { Send(); }
        void btnColor_Click(object sender, RoutedEventArgs e) { if (OnColorClick != null) OnColorClick(); }
        void btnSmiley_Click(object sender, RoutedEventArgs e) { if (OnSmileyClick != null) OnSmileyClick(); }

        void txtMsg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && Keyboard.Modifiers != ModifierKeys.Shift) { e.Handled = true; Send(); }
            else if (e.Key == Key.Escape && OnClose != null) OnClose();
        }
    }
}
