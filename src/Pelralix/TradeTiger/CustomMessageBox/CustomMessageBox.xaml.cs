/*
 * Shows a message window whose text can carry inline markers that become links or bold underlined
 * runs, with up to three buttons whose labels come from the chosen button set. The constructors
 * set text, caption, buttons and icon through property setters, then pick the window width from
 * the measured text. A button click maps the button's label back to a result value, which the
 * caller reads through Action. It also records the don't-show-again choice on the attached
 * CustomMsg and closes the window. Link clicks go through one shared handler that reports the
 * target through OnOpenLink and then closes, and the static Show overloads forward to another
 * message-box class.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.CustomMessageBox
{
    /// <summary>
    /// Interaction logic for CustomMessageBox.xaml
    /// </summary>
    public partial class CustomMessageBox : Window
    {
        #region Declaration

        /// <summary>
        /// Subscribers receive the target of a clicked link: its NavigateUri when set, otherwise
        /// the text stored in WebsiteURL.
        /// </summary>
        public delegate void OnOpenLinkHander(string source);
        /// <summary>
        /// Set to null by btn1_Click and hl_Click before the window closes, so a link can raise it
        /// at most once per window.
        /// </summary>
        public event OnOpenLinkHander OnOpenLink;
        /// <summary>
        /// Holds the value of IsHyperLinkMsg; text parsing picks its mode from the markers in the
        /// text, not from this flag.
        /// </summary>
        private bool _IsHyperLinkMsg = false;

        #region Enum

        /// <summary>
        /// The MessageType setter uses this to set the labels, visibility, width and focus of btn1
        /// to btn3; the click handlers then map the label text back to a MessageBoxResult.
        /// </summary>
        public enum MessageBoxButton
        {
            OK,
            OKCancel,
            YesNo,
            YesNoCancel,
            IAgreeCancel,
            Reconfirm,
            ReconfirmRemindlater,
            YesIAgreeCancel,
            ProceedCancel,
            Proceed,
            Submit,
            Continue,
            Close,
            DpToPledgeContinue
        }

        /// <summary>
        /// Chooses the image in MessageBoxImage; Asterisk, None and Hand show no image.
        /// </summary>
        public enum MessageBoxIcon
        {
            Asterisk,
            Error,
            Exclamation,
            Hand,
            Information,
            None,
            Question,
            Stop,
            Warning
        }

        /// <summary>
        /// The value left in Action after the window closes; None remains when the window closes
        /// through the title close button or a link.
        /// </summary>
        public enum MessageBoxResult
        {
            Cancel,
            No,
            None,
            OK,
            Yes,
            IAgree,
            Reconfirm,
            YesIAgree,
            Proceed,
            Submit,
            Continue,
            Close,
            DpToPledge
        }

        /// <summary>
        /// Read only by the YesNo button set: First focuses btn1, and any other value focuses btn2.
        /// </summary>
        public enum SetButtonFocus
        {
            None, First, Second, Thrid
        }

        #endregion Enum

        /// <summary>
        /// Static, so MySource is shared by every instance rather than held per window.
        /// </summary>
        private static string windowName;

        /// <summary>
        /// Null when the box is built from plain text; SetIsDontShowMsg, MsgUniqueId and the
        /// checkbox visibility read it.
        /// </summary>
        public Global.CustomMsg customMsg;
        /// <summary>
        /// Starts at None and is set only by the button handlers, just before the window closes.
        /// </summary>
        private MessageBoxResult cmsAction = MessageBoxResult.None;
        private MessageBoxIcon mbImg = MessageBoxIcon.None;
        private SetButtonFocus buttonFocus;
        private MessageBoxButton type;

        #endregion Declaration

        #region Properties

        public bool IsHyperLinkMsg
        {
            get { return _IsHyperLinkMsg; }
            set { _IsHyperLinkMsg = value; }
        }


        public static string MySource
        {
            get { return windowName; }
            set { windowName = value; }
        }

        /// <summary>
        /// Read after the window closes to learn which button ended it.
        /// </summary>
        public MessageBoxResult Action
        {
            get { return cmsAction; }
        }

        /// <summary>
        /// Maps each icon to a relative resource path and loads it into IcnMsgBox; an empty path
        /// clears the image instead of building a bitmap, so Asterisk, None and Hand, which has no
        /// case, show nothing.
        /// </summary>
        public CustomMessageBox.MessageBoxIcon MessageBoxImage
        {
            get { return mbImg; }
            set
            {
                string soryce = "";
                mbImg = value;
                switch (value)
                {
                    case MessageBoxIcon.Asterisk: soryce = ""; break;
                    case MessageBoxIcon.Error: soryce = "Resources/ErrorIcon.png"; break;
                    case MessageBoxIcon.Exclamation: soryce = "Resources/WarningIcon.png"; break;
                    case MessageBoxIcon.Information: soryce = "Resources/info.png"; break;
                    case MessageBoxIcon.None: soryce = ""; break;
                    case MessageBoxIcon.Question: soryce = "Resources/QuestionIcon.png"; break;
                    case MessageBoxIcon.Stop: soryce = "Resources/stop.png"; break;
                    case MessageBoxIcon.Warning: soryce = "Resources/WarningIcon.png"; break;

                }
                Uri uri = new Uri(soryce, UriKind.Relative);
                this.IcnMsgBox.Source = soryce.Length == 0 ? null : new BitmapImage(uri);
            }
        }

        /// <summary>
        /// One field shared by all links in the message; parsing leaves it holding the last link
        /// piece, and hl_Click reports it only for links without a NavigateUri.
        /// </summary>
        string WebsiteURL;



        /// <summary>
        /// btn3 carries a label only in the YesNoCancel set, where it is Cancel, so its result is
        /// always Cancel.
        /// </summary>
        private void btn3_Click(object sender, RoutedEventArgs e)
        {
            cmsAction = MessageBoxResult.Cancel;
            SetIsDontShowMsg();
            this.Close();
        }

        /// <summary>
        /// Maps btn2's label: Cancel and Continue keep their own results, while any other label,
        /// such as No or Remind Later, gives No.
        /// </summary>
        private void btn2_Click(object sender, RoutedEventArgs e)
        {
            if (btn2.Content.ToString() == "Cancel")
                cmsAction = MessageBoxResult.Cancel;
            else if (btn2.Content.ToString() == MessageBoxButton.Continue.ToString())
                cmsAction = MessageBoxResult.Continue;
            else
                cmsAction = MessageBoxResult.No;
            SetIsDontShowMsg();
            this.Close();
        }

        /// <summary>
        /// Maps btn1's label back to a result by exact string match; Submit, Continue and Close are
        /// compared with the enum names that the MessageType setter writes as labels, and the final
        /// fallback gives Yes, the label of the YesNo sets.
        /// </summary>
        private void btn1_Click(object sender, RoutedEventArgs e)
        {
            if (btn1.Content.ToString() == "OK")
                cmsAction = MessageBoxResult.OK;
            else if (btn1.Content.ToString() == "I AGREE")
                cmsAction = MessageBoxResult.IAgree;
            else if (btn1.Content.ToString() == "Reconfirm")
                cmsAction = MessageBoxResult.Reconfirm;
            else if (btn1.Content.ToString() == "YES, I AGREE")
                cmsAction = MessageBoxResult.YesIAgree;
            else if (btn1.Content.ToString() == "PROCEED")
                cmsAction = MessageBoxResult.Proceed;
            else if (btn1.Content.ToString() == MessageBoxButton.Submit.ToString())
                cmsAction = MessageBoxResult.Submit;
            else if (btn1.Content.ToString() == MessageBoxButton.Continue.ToString())
                cmsAction = MessageBoxResult.Continue;
            else if (btn1.Content.ToString() == MessageBoxButton.Close.ToString())
                cmsAction = MessageBoxResult.Close;
            else if (btn1.Content.ToString() == "DP TO PLEDGE")
                cmsAction = MessageBoxResult.DpToPledge;
            else
                cmsAction = MessageBoxResult.Yes;

            // Dropping subscribers keeps a link handler from firing once a button choice is made.
            OnOpenLink = null;
            SetIsDontShowMsg();
            this.Close();
        }

        string Texttemp;
        /// <summary>
        /// Builds the message as inlines in customMsgContainer; a null value is ignored and leaves
        /// the previous text and content in place.
        /// </summary>
        public string MessageBoxText
        {
            get { return Texttemp; }
            set
            {
                if (value != null)
                {
                    Texttemp = value;
                    // Clearing Text first removes the inlines of any earlier message before new
                    // ones are added.
                    customMsgContainer.Text = String.Empty;

                    // The '$' form is checked before '#' and the bold/underline marker, so a
                    // message that holds more than one kind of marker is split only on the first.
                    // Pieces are numbered after empty ones are dropped, and odd pieces become
                    // links. For example, "Pay at $url$ today" gives ["Pay at ", "url", " today"],
                    // and only "url" becomes a link. When the message starts with '$', even
                    // pieces become links instead.
                    if (Texttemp.Contains("$"))
                    {
                        string[] ArrString = Texttemp.Split("$".ToArray(),
                                  StringSplitOptions.RemoveEmptyEntries);

                        for (int i = 0; i < ArrString.Length; i++)
                        {
                            if (i % 2 == (Texttemp.IndexOf("$") == 0 ? 0 : 1))
                            {
                                // These links show Click Here as their text, not the piece they
                                // carry.
                                Hyperlink hl = new Hyperlink(new Run("Click Here"));
                                hl.ToolTip = "Click Here";
                                // These links get no NavigateUri, so a click reports WebsiteURL.
                                // Each click first sets that field to the piece of its own link.
                                WebsiteURL = Convert.ToString(ArrString[i]);
                                string linkUrl = WebsiteURL;
                                hl.Click += (s, e) => { WebsiteURL = linkUrl; hl_Click(s, e); };
                                customMsgContainer.Inlines.Add(hl);
                            }
                            else
                            {
                                customMsgContainer.Inlines.Add(ArrString[i]);
                            }
                        }
                    }
                    else if (Texttemp.Contains("#"))
                    {
                        // Unlike the '$' form, odd pieces always become links whatever the first
                        // character is; for example "#help# now" splits to ["help", " now"], so
                        // "help" shows as text and " now" becomes the link.
                        string[] ArrString = Texttemp.Split("#".ToArray(),
                              StringSplitOptions.RemoveEmptyEntries);

                        for (int i = 0; i < ArrString.Length; i++)
                        {
                            if (i % 2 == 1)
                            {
                                Hyperlink hl = new Hyperlink(new Run("Click Here"));
                                hl.Foreground = GetColor();
                                // A piece that is not a valid Uri is logged, and the link keeps no
                                // NavigateUri, so its click reports WebsiteURL.
                                try
                                { hl.NavigateUri = new Uri(Convert.ToString(ArrString[i]), UriKind.RelativeOrAbsolute); }
                                catch (Exception ex)
                                { GeneralEvents.Reference.Raise_Log_Entry(null, ex.ToString()); }
                                // Every link piece overwrites WebsiteURL, so the field ends up
                                // holding the last one.
                                WebsiteURL = Convert.ToString(ArrString[i]);
                                hl.ToolTip = "Click Here";
                                hl.Click += hl_Click;
                                customMsgContainer.Inlines.Add(hl);
                            }
                            else
                            {
                                customMsgContainer.Inlines.Add(ArrString[i]);
                            }
                        }
                    }
                    else if (Texttemp.Contains(Global.Constants.BoldUnterLineSplit))
                    {
                        UnterLineAndBoldMessage();
                    }
                    else
                        customMsgContainer.Text = Texttemp;
                }
            }
        }

        /// <summary>
        /// Splits Texttemp on the bold/underline marker. Pieces at the parity given by startNo
        /// become bold underlined runs; the rest are plain text unless they hold '{', which marks
        /// links. Any failure is logged and keeps the inlines added so far.
        /// </summary>
        private void UnterLineAndBoldMessage()
        {
            try
            {
                string[] ArrString = Texttemp.Split(new string[] { Global.Constants.BoldUnterLineSplit },
                                  StringSplitOptions.RemoveEmptyEntries);
                // 0 when the text opens with the marker, because the leading empty piece is
                // dropped and the first bold piece becomes index 0; otherwise bold pieces sit at
                // odd indexes. For example, "See " + marker + "Terms" + marker + " now" gives
                // ["See ", "Terms", " now"] and startNo 1, so "Terms" is bold.
                int startNo = Texttemp.IndexOf(Global.Constants.BoldUnterLineSplit) == 0 ? 0 : 1;
                for (int i = 0; i < ArrString.Length; i++)
                {
                    if (i % 2 == startNo)
                    {
                        customMsgContainer.Inlines.Add(new Bold(new Underline(new Run(ArrString[i]))));
                        continue;
                    }
                    else if (ArrString[i].Contains("{"))
                    {
                        string[] ArrStringLink = ArrString[i].Split(new string[] { "{" }, StringSplitOptions.RemoveEmptyEntries);
                        // Same parity rule as startNo: a piece that opens with '{' has its first
                        // link at index 0.
                        int j = ArrString[i].IndexOf("{") == 0 ? 0 : 1;
                        for (int k = 0; k < ArrStringLink.Length; k++)
                        {
                            if (k % 2 == j)
                            {
                                string[] href = ArrStringLink[k].Split(new string[] { "}" }, StringSplitOptions.RemoveEmptyEntries);
                                // A bad target is logged and skips only this link; the loop goes
                                // on with the next piece.
                                try
                                {
                                    Hyperlink hl;
                                    // Example: "see {help}Read{ on" splits to ["see ",
                                    // "help}Read", " on"], with j = 1; piece 1 splits on '}' to
                                    // ["help", "Read"], giving a link labelled Read that targets
                                    // help.
                                    if (href.Length == 2)
                                    {
                                        hl = new Hyperlink(new Run(href[1]));
                                        hl.NavigateUri = new Uri(href[0].ToString(), UriKind.RelativeOrAbsolute);
                                        WebsiteURL = href[0].ToString();
                                    }
                                    else
                                    {
                                        // When the piece does not split into exactly two parts,
                                        // the whole piece is the target and the label is Click
                                        // Here.
                                        hl = new Hyperlink(new Run("Click Here"));
                                        hl.NavigateUri = new Uri(ArrStringLink[k].ToString(), UriKind.RelativeOrAbsolute);
                                        WebsiteURL = ArrStringLink[k].ToString();
                                    }
                                    hl.Foreground = GetColor();
                                    hl.ToolTip = "Click Here";
                                    hl.Click += hl_Click;
                                    customMsgContainer.Inlines.Add(hl);
                                }
                                catch (Exception ex)
                                { GeneralEvents.Reference.Raise_Log_Entry(null, ex.ToString()); }

                            }
                            else
                            {
                                customMsgContainer.Inlines.Add(ArrStringLink[k]);
                            }
                        }
                    }
                    else
                    {
                        customMsgContainer.Inlines.Add(ArrString[i]);
                    }

                }
            }
            catch (Exception ex)
            { GeneralEvents.Reference.Raise_Log_Entry(null, ex.ToString()); }
        }

        /// <summary>
        /// Derives the link colour from the application resource HyperLinkColorBrush. A solid brush
        /// is copied as an opaque colour with the same red, green and blue, and a gradient brush
        /// gives white. Anything else, or a failure, leaves a new default brush.
        /// </summary>
        private SolidColorBrush GetColor()
        {
            SolidColorBrush HyperLinkColor = new SolidColorBrush();
            try
            {
                SolidColorBrush s1 = Application.Current.Resources["HyperLinkColorBrush"] as SolidColorBrush;
                LinearGradientBrush l1 = Application.Current.Resources["HyperLinkColorBrush"] as LinearGradientBrush;
                if (s1 != null)
                {
                    byte blue = s1.Color.B;
                    byte green = s1.Color.G;
                    byte red = s1.Color.R;
                    HyperLinkColor = new SolidColorBrush(Color.FromRgb(red, green, blue));
                }
                if (l1 != null)
                {
                    HyperLinkColor = new SolidColorBrush(Color.FromRgb(255, 255, 255));
                }
            }
            catch (Exception ex)
            { GeneralEvents.Reference.Raise_Log_Entry(null, ex.ToString()); }
            return HyperLinkColor;
        }
        string captiontemp;
        /// <summary>
        /// A null caption is ignored and keeps the previous title.
        /// </summary>
        public string Caption
        {
            get { return captiontemp; }
            set
            {
                if (value != null)
                {
                    captiontemp = value;
                    captionTextBlock.Text = captiontemp;
                }
            }
        }

        /// <summary>
        /// Empty when no CustomMsg is attached.
        /// </summary>
        public string MsgUniqueId
        {
            get { return (customMsg != null) ? customMsg.MsgUniqueID : string.Empty; }
        }

        /// <summary>
        /// The assigned value is not read. The checkbox is collapsed when no CustomMsg is attached,
        /// and otherwise shown as CustomMsg.ToIsDontShowMsgVisible decides.
        /// </summary>
        public bool IsDontShowMsgVisible
        {
            set
            {
                if (customMsg == null)
                {
                    checkboxIsDontShowMsg.Visibility = Visibility.Collapsed;
                    return;
                }
                checkboxIsDontShowMsg.Visibility = Global.CustomMsg.ToIsDontShowMsgVisible(customMsg) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Every set first collapses btn2 and btn3; then each case labels and shows the buttons it
        /// needs and focuses one, and btn1 is shown in every case. Widths set here are never reset,
        /// so assigning a second set keeps the earlier widths.
        /// </summary>
        public MessageBoxButton MessageType
        {
            get { return type; }
            set
            {
                btn2.Visibility = Visibility.Collapsed;
                btn3.Visibility = Visibility.Collapsed;
                type = value;
                switch (type)
                {
                    case MessageBoxButton.OK:
                        btn1.Content = "OK";
                        btn1.Visibility = Visibility.Visible;
                        btn1.Focus();
                        break;
                    case MessageBoxButton.OKCancel:
                        btn1.Content = "OK";
                        btn2.Content = "Cancel";
                        btn1.Visibility = Visibility.Visible;
                        btn2.Visibility = Visibility.Visible;
                        btn2.Focus();
                        break;
                    case MessageBoxButton.YesNo:
                        btn1.Content = "Yes";
                        btn2.Content = "No";
                        btn1.Visibility = Visibility.Visible;
                        btn2.Visibility = Visibility.Visible;
                        // buttonFocus must be set before this setter runs; the text constructor
                        // does that, while the CustomMsg constructor leaves it at None, so btn2
                        // gets focus there.
                        if (buttonFocus == SetButtonFocus.First)
                            btn1.Focus();
                        else
                            btn2.Focus();
                        break;
                    case MessageBoxButton.YesNoCancel:
                        btn1.Content = "Yes";
                        btn2.Content = "No";
                        btn3.Content = "Cancel";
                        btn1.Visibility = Visibility.Visible;
                        btn2.Visibility = Visibility.Visible;
                        btn3.Visibility = Visibility.Visible;
                        btn3.Focus();
                        break;
                    case MessageBoxButton.IAgreeCancel:
                        btn1.Content = "I AGREE";
                        btn2.Content = "Cancel";
                        btn1.Visibility = Visibility.Visible;
                        btn2.Visibility = Visibility.Visible;
                        btn2.Focus();
                        break;

                    case MessageBoxButton.Reconfirm:
                        btn1.Content = "Reconfirm";
                        btn1.Visibility = Visibility.Visible;
                        btn1.Width = 180;
                        btn1.Focus();
                        break;

                    case MessageBoxButton.ReconfirmRemindlater:
                        btn1.Content = "Reconfirm";
                        btn2.Content = "Remind Later";
                        btn1.Visibility = Visibility.Visible;
                        btn2.Visibility = Visibility.Visible;
                        btn1.Width = 180; btn2.Width = 180;
                        btn1.Focus();
                        break;

                    case MessageBoxButton.YesIAgreeCancel:
                        btn1.Content = "YES, I AGREE";
                        btn2.Content = "Cancel";
                        btn1.Visibility = Visibility.Visible;
                        btn2.Visibility = Visibility.Visible;
                        btn2.Focus();
                        btn1.Width = 85;
                        break;
                    case MessageBoxButton.ProceedCancel:
                        btn1.Content = "PROCEED";
                        btn2.Content = "Cancel";
                        btn1.Visibility = Visibility.Visible;
                        btn2.Visibility = Visibility.Visible;
                        btn1.Focus();
                        break;
                    case MessageBoxButton.Proceed:
                        btn1.Content = "PROCEED";
                        btn1.Visibility = Visibility.Visible;
                        btn1.Focus();
                        break;

                    case MessageBoxButton.Submit:
                        // Labels built from enum names must match the names that btn1_Click and
                        // btn2_Click compare against.
                        btn1.Content = MessageBoxButton.Submit.ToString();
                        btn1.Visibility = Visibility.Visible;
                        btn1.Focus();
                        break;

                    case MessageBoxButton.Continue:
                        btn1.Content = type.ToString();
                        btn1.Visibility = Visibility.Visible;
                        btn1.Width = 80;
                        btn1.Focus();
                        break;

                    case MessageBoxButton.Close:
                        btn1.Content = type.ToString();
                        btn1.Visibility = Visibility.Visible;
                        btn1.Focus();
                        break;

                    case MessageBoxButton.DpToPledgeContinue:
                        btn1.Content = "DP TO PLEDGE";
                        btn2.Content = MessageBoxButton.Continue.ToString();
                        btn1.Visibility = Visibility.Visible;
                        btn2.Visibility = Visibility.Visible;
                        btn1.Width = 85;
                        btn2.Focus();
                        break;

                }
                this.Focus();
            }
        }

        /// <summary>
        /// Measures the text as one FormattedText in the given font with no width limit, so the
        /// width is that of its longest line; the constructors use it to pick the window width.
        /// </summary>
        public static Size MeasureTextSize(string text, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch,
     double fontSize)
        {
            var formattedText = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface(fontFamily, fontStyle, fontWeight, fontStretch), fontSize, Brushes.Black);

            return new Size(formattedText.Width, formattedText.Height);
        }

        /// <summary>
        /// Drags the window with the mouse; DragMove requires the left mouse button to be down when
        /// it is called.
        /// </summary>
        private void MoveWindow(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        #endregion Properties

        /// <summary>
        /// Closes without setting a result, so Action stays None, but still records the
        /// don't-show-again choice.
        /// </summary>
        private void btnCloseMsgBox_Click(object sender, RoutedEventArgs e)
        {
            SetIsDontShowMsg();
            this.Close();
        }

        #region CustomMessageBox Parameter

        /// <summary>
        /// Wires the button handlers and, when a shared theme is set, replaces every merged
        /// dictionary of this window with it, so the theme must be assigned before a box is built
        /// to take effect.
        /// </summary>
        public CustomMessageBox()
        {
            InitializeComponent();
            btnCloseMsgBox.Click += new RoutedEventHandler(btnCloseMsgBox_Click);
            btn1.Click += new RoutedEventHandler(btn1_Click);
            btn2.Click += new RoutedEventHandler(btn2_Click);
            btn3.Click += new RoutedEventHandler(btn3_Click);
            if (MessageBoxTheme != null)
            {
                this.Resources.MergedDictionaries.Clear();
                this.Resources.MergedDictionaries.Add(MessageBoxTheme);
            }
            // customMsg is still null here, so the checkbox starts collapsed.
            IsDontShowMsgVisible = false;
        }

        /// <summary>
        /// A static theme applied to every box built after it is set.
        /// </summary>
        static ResourceDictionary _MessageBoxTheme;

        public static ResourceDictionary MessageBoxTheme
        {
            get { return _MessageBoxTheme; }
            set { _MessageBoxTheme = value; }
        }


        /// <summary>
        /// Builds the box from a CustomMsg. The field is stored first because the checkbox
        /// visibility reads it, and the text comes from CustomMsg.ToString.
        /// </summary>
        public CustomMessageBox(string msgboxTitle, MessageBoxButton msgButtons, MessageBoxIcon msgboxIcon, Global.CustomMsg customMsg)
            : this()
        {
            this.customMsg = customMsg;
            this.MessageBoxText = CustomMsg.ToString(customMsg);
            this.Caption = msgboxTitle;
            this.MessageType = msgButtons;
            this.MessageBoxImage = msgboxIcon;
            this.IsDontShowMsgVisible = Global.CustomMsg.ToIsDontShowMsgVisible(customMsg);
            // The width uses the raw text, markers and link targets included, in a fixed font at
            // size 12. Above 800 the window is fixed at 800 wide and grows only in height; below
            // 215 it is fixed at 250. In between, for example at 500, it sizes to content in both
            // directions.
            Size stringLength = MeasureTextSize(CustomMsg.ToString(customMsg), new FontFamily("Segoe UI"),
                FontStyles.Normal, FontWeights.Normal, FontStretches.Normal, 12);
            // Height sizing is set before the early returns, so the fixed-width cases still fit
            // their height to the content.
            this.SizeToContent = SizeToContent.Height;
            if (stringLength.Width > 800)
            {
                this.Width = 800;
                return;
            }
            else if (stringLength.Width < 215)
            {
                this.Width = 250;
                return;
            }
            this.SizeToContent = SizeToContent.WidthAndHeight;
        }

        /// <summary>
        /// Same steps as the CustomMsg constructor but for plain text and with no CustomMsg
        /// attached, so the don't-show-again checkbox stays collapsed; buttonFocus is stored before
        /// MessageType reads it.
        /// </summary>
        public CustomMessageBox(string msgboxText, string msgboxTitle, MessageBoxButton msgButtons, MessageBoxIcon msgboxIcon, SetButtonFocus buttonFocus = SetButtonFocus.None)
            : this()
        {
            this.MessageBoxText = msgboxText;
            this.Caption = msgboxTitle;
            this.buttonFocus = buttonFocus;
            this.MessageType = msgButtons;
            this.MessageBoxImage = msgboxIcon;
            Size stringLength = MeasureTextSize(msgboxText, new FontFamily("Segoe UI"),
                FontStyles.Normal, FontWeights.Normal, FontStretches.Normal, 12);
            this.SizeToContent = SizeToContent.Height;
            if (stringLength.Width > 800)
            {
                this.Width = 800;
                return;
            }
            else if (stringLength.Width < 215)
            {
                this.Width = 250;
                return;
            }
            this.SizeToContent = SizeToContent.WidthAndHeight;
        }

        /// <summary>
        /// The screens call the static Show on this class; the boxes are opened by TradeTigerMessageBox.
        /// </summary>
        public static MessageBoxResult Show(string msgboxText, string msgboxTitle, MessageBoxButton msgboxType, MessageBoxIcon msgboxIcon, SetButtonFocus buttonFocus = SetButtonFocus.None)
            => TradeTigerMessageBox.Show(msgboxText, msgboxTitle, msgboxType, msgboxIcon, buttonFocus);
        /// <summary>
        /// The shorter overloads forward in the same way with fewer arguments.
        /// </summary>
        public static MessageBoxResult Show(string msgboxText, string msgboxTitle, MessageBoxButton msgBoxBtn) => TradeTigerMessageBox.Show(msgboxText, msgboxTitle, msgBoxBtn);
        public static MessageBoxResult Show(string msgboxText, string msgboxTitle) => TradeTigerMessageBox.Show(msgboxText, msgboxTitle);
        public static MessageBoxResult Show(string msgboxText) => TradeTigerMessageBox.Show(msgboxText);

        #endregion

        /// <summary>
        /// Y presses btn1 when it shows Yes, N presses btn2 when it shows No, K presses btn1 when
        /// it shows OK, and C presses btn3 when it shows Cancel, which happens only in YesNoCancel.
        /// The checks on label and visibility keep a key from acting in sets without that button.
        /// The handlers get null event arguments, which they do not read.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Y)
                {
                    if (Equals(btn1.Content, "Yes"))
                    {
                        if (btn1.Visibility == Visibility.Visible)
                        {
                            btn1_Click(this, null);
                        }
                    }
                }
                if (e.Key == Key.N)
                {
                    if (Equals(btn2.Content, "No"))
                    {
                        if (btn2.Visibility == Visibility.Visible)
                        {
                            btn2_Click(this, null);
                        }
                    }
                }
                if (e.Key == Key.K)
                {
                    if (Equals(btn1.Content, "OK"))
                    {
                        if (btn1.Visibility == Visibility.Visible)
                        {
                            btn1_Click(this, null);
                        }
                    }
                }
                if (e.Key == Key.C)
                {
                    if (Equals(btn3.Content, "Cancel"))
                    {
                        if (btn3.Visibility == Visibility.Visible)
                        {
                            btn3_Click(this, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise_Log_Entry(this, ex.ToString());
            }

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Reports the link target to subscribers, preferring the NavigateUri and falling back to
        /// WebsiteURL. It then clears the event, records the don't-show-again choice and closes the
        /// window even when nobody is subscribed; Action keeps its current value.
        /// </summary>
        private void hl_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (OnOpenLink != null)
                {
                    Hyperlink s = sender as Hyperlink;

                    if (s != null)
                    {
                        if (s.NavigateUri != null)
                            OnOpenLink(s.NavigateUri.ToString());
                        else
                            OnOpenLink(WebsiteURL);
                    }
                    else
                        OnOpenLink(WebsiteURL);


                }

                OnOpenLink = null;
                SetIsDontShowMsg();
                this.Close();
            }
            catch (Exception ex)
            { GeneralEvents.Reference.Raise_Log_Entry(this, ex.ToString()); }
        }

		#region CustomMsg

		/// <summary>
		/// Runs on every closing path before Close. A checked box sets IsDontShowMsg to true and
		/// stops there. Otherwise the flag is written from the checkbox, which is then false, but
		/// only when the attached message has AtleastOneTime set. Errors are logged rather than
		/// thrown.
		/// </summary>
		private void SetIsDontShowMsg()
        {
            try
            {
                if (this.checkboxIsDontShowMsg.IsChecked.HasValue && this.checkboxIsDontShowMsg.IsChecked.Value)
                {
                    customMsg.IsDontShowMsg = true;
                    return;
                }
                if (customMsg != null)
                {
                    if (customMsg.AtleastOneTime)
                        customMsg.IsDontShowMsg = this.checkboxIsDontShowMsg.IsChecked ?? false;
                }
            }
            catch (Exception ex)
            { GeneralEvents.Reference.Raise_Log_Entry(this, ex.ToString()); }
        }

		#endregion

    }
}
