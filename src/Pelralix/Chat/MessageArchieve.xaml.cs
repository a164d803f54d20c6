/*
 * Shows a chat archive kept on disk as one folder per service, one subfolder per contact and one
 * file per conversation, and lets the user view, save, print and delete these conversations.
 * GetData walks the folders into a tree of CServices nodes holding CArchiveMsg contacts. Each
 * contact holds a list of CArchiveMsgDetail entries whose Message field is the file path.
 * Selecting a contact fills the message list, and selecting a message loads its file into the rich
 * text box. Delete actions from menus or the Delete key only raise OnDeleteContact,
 * OnDeleteService or OnDeleteMessage. The public DeleteContact, DeleteService and deletemessage
 * methods do the actual update of the tree and the disk, and each caught exception is reported
 * through OnRaiseError.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DevExpress.Xpf.Grid;
using System.Linq;
using Microsoft.Win32;
using System.Printing;
using System.Windows.Xps;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Chat
{
    public partial class MessageArchieve : UserControl
    {
        #region Events

        /// <summary>
        /// Receives the text of each exception caught in this control, built from a context label,
        /// the exception message, "--&gt;" and the stack trace.
        /// </summary>
        public event OnRaiseErrorHandler OnRaiseError;
        public delegate void OnRaiseErrorHandler(string message);

        public event OnRaiseInfoHandler OnRaiseLogInfo;
        public delegate void OnRaiseInfoHandler(string message);

        /// <summary>
        /// Raised with the service code and contact name of the selected contact node; the control
        /// changes neither tree nor disk here, DeleteContact does that.
        /// </summary>
        public event OnDeleteContactHandler OnDeleteContact;
        public delegate void OnDeleteContactHandler(string imcode, string message);

        /// <summary>
        /// Raised with the service short name when a service node is chosen for deletion; the
        /// removal itself is done by DeleteService.
        /// </summary>
        public event OnDeleteServiceHandler OnDeleteService;
        public delegate void OnDeleteServiceHandler(string imcode);

        /// <summary>
        /// Raised with the message's date formatted as yyyyMMdd and the full path of its archive
        /// file.
        /// </summary>
        public event OnDeleteMessageHandler OnDeleteMessage;
        public delegate void OnDeleteMessageHandler(string date, string path);

        public event OnCloseHandler OnClose;
        public delegate void OnCloseHandler();

        #endregion Events

        #region Private Member Variables
        /// <summary>
        /// Root collection bound to the tree view; GetData rebuilds it, and the delete methods
        /// remove nodes from it so the tree updates without a reload.
        /// </summary>
        ObservableCollectionEx<CServices> msgArchi = new ObservableCollectionEx<CServices>();
        /// <summary>
        /// Archive root passed to GetData; the delete methods build folder paths from it as
        /// directory\IMCode\ContactName.
        /// </summary>
        String directory = string.Empty;
        /// <summary>
        /// Single paragraph and document that BindDocument installs in the rich text box once.
        /// </summary>
        readonly Paragraph para = new Paragraph();
        readonly FlowDocument flowdoc = new FlowDocument();

        #endregion Private Member Variables

        #region Public Methods

        // Constructor
        public MessageArchieve()
        {
            InitializeComponent();

            // Must run after InitializeComponent, because BindDocument assigns to txtMessage,
            // which exists only once the XAML has been loaded.
            BindDocument();
        }

        // Handling logger errors
        private void RaiseError(string message)
        {
            // With no subscriber the message is dropped, so errors stay silent unless the host
            // listens.
            if (OnRaiseError != null)
                OnRaiseError(message);
        }

        #endregion Public Methods

        #region Button Events

        // Save from Menu
        private void mnuSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing to save unless a message is selected, since the text box holds only the
                // selected message's content.
                if (lvwMessage.SelectedItem == null)
                    return;

                SaveFileDialog fDialog = new SaveFileDialog();
                // Suggests a name from the message date, in the form Conversation-yyyyMMdd.
                fDialog.FileName = "Conversation-" + ((CArchiveMsgDetail)lvwMessage.SelectedItem).MsgDateTime.ToString("yyyyMMdd");
                fDialog.DefaultExt = ".txt";
                fDialog.Filter = "Text Files (.txt)|*.txt";

                if (fDialog.ShowDialog() == true)
                {
                    String fileName = fDialog.FileName;
                    // Takes the text after the last dot, so "...\Conversation-yyyyMMdd.txt" gives
                    // "txt". A name with no dot yields the whole path, because LastIndexOf returns
                    // -1 and Substring then starts at 0, and SaveMessage writes that as RTF.
                    String extenstion = fileName.Substring(fileName.LastIndexOf('.') + 1);
                    SaveMessage(extenstion, fileName);
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnuSave_Click: " + ex.Message + "-->" + ex.StackTrace);                
            }
        }

        // Print from Menu
        private void mnuPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints whatever the text box currently shows; the selection check only blocks
            // printing when no message is chosen.
            if (lvwMessage.SelectedItem == null)
                return;
            PrintMessage();
        }

        // Close clicked from Menu
        private void mnuClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (OnClose != null)
                    OnClose();
            }
            catch (Exception ex)
            {
                RaiseError("mnuClose_Click: " + ex.Message + "-->" + ex.StackTrace);                
            }
        }

        // Delete from treeview contextmenu and Delete key
        private void mnuDelete_Click1(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tvwGroup.SelectedItem == null)
                    return;

                var objType = tvwGroup.SelectedItem.ToString();

                // Tells contact nodes from service nodes by their ToString text and matches only
                // when that text is this full type name. Any other item is cast to CServices, and
                // an item that is neither throws into the catch.
                if (objType == "Pelralix.Chat.CArchiveMsg")
                {
                    CArchiveMsg contact = ((CArchiveMsg)tvwGroup.SelectedItem);
                    if (contact == null)
                        return;
                    if (OnDeleteContact != null)
                        OnDeleteContact(contact.IMCode, contact.ContactName);
                }
                else
                {
                    CServices srv = (CServices)tvwGroup.SelectedItem;
                    if (srv == null)
                        return;
                    if (OnDeleteService != null)
                        OnDeleteService(srv.ServiceShortName);
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnuDelete_Click: " + ex.Message + "-->" + ex.StackTrace);                
            }
        }

        // Message list SelectionChanged
        private void lvwMessage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The index is -1 when the list is cleared or rebound, for example when
                // tvwGroup_SelectedItemChanged sets DataContext to null.
                if (lvwMessage.SelectedIndex == -1) return;
                if (lvwMessage.SelectedItem == null)
                    return;

                CArchiveMsgDetail msgcont = ((CArchiveMsgDetail)lvwMessage.SelectedItem);

                try
                {
                    // Message holds the full path of the archive file set in GetData, not the
                    // message text.
                    LoadMessages(msgcont.Message);
                }
                catch (Exception ex)
                {
                    RaiseError("lvwMessage_SelectionChanged: " + ex.Message + "-->" + ex.StackTrace);                    
                }
            }
            catch (Exception ex)
            {
                RaiseError("lvwMessage_SelectionChanged: " + ex.Message + "-->" + ex.StackTrace);                
            }
        }

        // Delete single message
        private void mnulvwDeleteMessage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (lvwMessage.SelectedIndex == -1) return;
                if (lvwMessage.SelectedItem == null)
                    return;

                CArchiveMsgDetail msgcont = ((CArchiveMsgDetail)lvwMessage.SelectedItem);

                try
                {
                    // Only announces the request with date and path; removing the entry and the
                    // file is done by deletemessage, whose parameters mirror this event.
                    if (OnDeleteMessage != null)
                        OnDeleteMessage(msgcont.MsgDateTime.ToString("yyyyMMdd"), msgcont.Message);
                }
                catch (Exception ex)
                {
                    RaiseError("mnulvwDeleteMessage_Click: " + ex.Message + "-->" + ex.StackTrace);                    
                }
            }
            catch (Exception ex)
            {
                RaiseError("mnulvwDeleteMessage_Click: " + ex.Message + "-->" + ex.StackTrace);                
            }
        }

        #endregion Button Events

        #region Custom Methods

        #region Method to retrieve Archived Data

        /// <summary>
        /// Method to get the Directory Info and load the Data accordingly in Treeview
        /// </summary>
        /// <param name="directorypath"></param>
        /// <param name="ContactNameWithDispName"></param>
        /// <param name="SelectedContact"></param>
        public void GetData(string directorypath, List<string> ContactNameWithDispName, object SelectedContact)
        {
            try
            {
                // A null or empty path leaves the previous tree and directory unchanged.
                if (String.IsNullOrEmpty(directorypath))
                    return;
                // Stored before scanning so that later deletes use this root. The scan itself
                // reads the folder built below from Constants.AppPath, Profile, the lower-cased
                // login ID and Archive.
                directory = directorypath;

                // Cleared before scanning so that repeated calls do not stack duplicate services.
                msgArchi.Clear();

                #region Reading Local Directory and Filling Datatable
                try
                {
                    CServices msgcont = null;
                    ObservableCollectionEx<CArchiveMsgDetail> msgcont1 = null;
                    CArchiveMsgDetail msgcont2;
                    string dt = string.Empty;
                    string _dirPath = Constants.AppPath + "\\Profile\\" + UserInfo.LoginID.ToLower() + "\\" + "Archive";

                    if (Directory.Exists(_dirPath))
                    {
                        // Each subfolder of the archive root is one service; its folder name
                        // becomes ServiceShortName, and Utility.GetIMFullName supplies
                        // ServiceName.
                        string[] server = Directory.GetDirectories(_dirPath);

                        foreach (string s in server)
                        {
                            msgcont = new CServices();
                            msgcont.ServiceShortName = s.Substring(s.LastIndexOf(@"\") + 1);
                            msgcont.ServiceName = Utility.GetIMFullName(msgcont.ServiceShortName);

                            if (Directory.Exists(s))
                            {
                                string[] groups = Directory.GetDirectories(s);

                                foreach (string j in groups)
                                {

                                    // Each subfolder of a service folder is one contact; cName is
                                    // its folder name, so "...\Archive\svc\abc" gives "abc".
                                    var xx = new
                                    {
                                        cName = j.Substring(j.LastIndexOf(@"\") + 1)
                                    };

                                    msgcont1 = new ObservableCollectionEx<CArchiveMsgDetail>();
                                    string[] messages = Directory.GetFiles(j);
                                    var displayName = string.Empty;
                                    // Entries are read as "name,display". The part before the
                                    // first comma is compared to the folder name ignoring case,
                                    // and the rest becomes the display name, so "abc,Abc Display"
                                    // gives "Abc Display". An entry with no comma makes
                                    // Substring(0, -1) throw, which ends the whole scan in the
                                    // catch below.
                                    var list = ContactNameWithDispName.Where(x => x.Substring(0, x.IndexOf(',')).ToLower() == xx.cName.ToLower()).Select(x => x.Substring(x.IndexOf(',') + 1));
                                    // With no matching entry the folder name doubles as the
                                    // nickname; with several matches the first one wins.
                                    if (list.Count() == 0)
                                        displayName = xx.cName;
                                    else
                                        displayName = list.First();

                                    foreach (string h in messages)
                                    {
                                        // Each file name without its extension must be an integer
                                        // that Utility.ConvertDate turns into the message date.
                                        // "...\abc\12345.ext" is cut to "...\abc\12345", and the
                                        // text after the last backslash, "12345", is parsed. A
                                        // name with no dot, or with non-digits, throws and stops
                                        // the scan.
                                        dt = h.Substring(0, h.LastIndexOf('.'));

                                        DateTime dtMsg = Utility.ConvertDate(Convert.ToInt32(dt.Substring(dt.LastIndexOf(@"\") + 1)));

                                        msgcont2 = new CArchiveMsgDetail();

                                        msgcont2.ContactName = xx.cName;
                                        msgcont2.MsgDateTime = dtMsg;
                                        msgcont2.MsgDate = dtMsg.ToShortDateString();
                                        // Keeps the full file path so that LoadMessages can open
                                        // the file and deletemessage can delete it later.
                                        msgcont2.Message = h;
                                        msgcont2.NickName = displayName;

                                        msgcont1.Add(msgcont2);
                                    }

                                    // The contact node owns its own message list. Its IMCode is
                                    // the service folder name, which DeleteContact and
                                    // deletemessage use to find the service again.
                                    msgcont.AddContact(new CArchiveMsg() { ContactName = xx.cName, IMCode = msgcont.ServiceShortName, NickName = displayName, ArchiveMsgDetails = msgcont1 });
                                }
                            }
                            // Services are added even when they contain no contact folders.
                            msgArchi.Add(msgcont);
                        }
                    }

                    // Bound after filling, and also when the archive folder is missing; in that
                    // case the tree shows the cleared, empty collection.
                    tvwGroup.ItemsSource = msgArchi;

                    if (SelectedContact != null)
                    {
                        // SelectedContact is read as an object array whose element 1 is a service
                        // code and element 0 a contact; an object of another shape throws into the
                        // catch below.
                        object[] sContact = (object[])SelectedContact;

                        CServices service = GetService(sContact[1].ToString());

                        if (service == null)
                            return;

                        // The container is null if the tree has not yet generated it, and then
                        // nothing is selected.
                        TreeViewItem item = (TreeViewItem)tvwGroup.ItemContainerGenerator.ContainerFromItem(service);

                        // Only the service node gets selected, and only when element 0 is empty; a
                        // non-empty contact leaves the selection as it was.
                        if (String.IsNullOrEmpty(sContact[0].ToString()))
                        {
                            if (item != null)
                                item.IsSelected = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    RaiseError("MsgArchive - GetData [A]: " + ex.Message + "-->" + ex.StackTrace);
                }
                #endregion Reading Local Directory and Filling Datatable
            }
            catch (Exception ex)
            {
                RaiseError("MsgArchive - GetData: " + ex.Message + "-->" + ex.StackTrace);                
            }
        }

        /// <summary>
        /// Finds a service by short name, trimmed and ignoring case, and returns the first match,
        /// or null when there is none or an error occurs.
        /// </summary>
        private CServices GetService(string imCode)
        {
            IEnumerable<CServices> coll1;
            try
            {
                coll1 = msgArchi.Where(x => x.ServiceShortName.Trim().ToLower() == imCode.Trim().ToLower());

                if (coll1.Count() == 0)
                    return null;

                return coll1.First();
            }
            catch (Exception ex)
            {
                RaiseError("MsgArchive - GetData: " + ex.Message + "-->" + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Method to load the archived file in Message Box when any archive messages
        /// gets clicked in the message list
        /// </summary>
        /// <param name="path"></param>
        private void LoadMessages(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    // Loading through a range that spans the whole document replaces the text box
                    // content with the file's content.
                    TextRange tr = new TextRange(txtMessage.Document.ContentStart, txtMessage.Document.ContentEnd);

                    using (FileStream fs = new FileStream(path, FileMode.Open))
                    {
                        // Files are read as XamlPackage, so each archive file must be in that
                        // format; any other format throws and is reported.
                        tr.Load(fs, DataFormats.XamlPackage); //Loading the stream of file into the RichTextBox here
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("MsgArchive - LoadMessages(string): " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #endregion Method to retrieve Archived Data

        #region Richtextbox Formatting

        /// <summary>
        /// Method to bind the Document attributes to RichTextBox
        /// </summary>
        private void BindDocument()
        {
            try
            {
                // Runs the setup only while flowdoc is still empty, so it is installed once and
                // never given a second paragraph.
                if (txtMessage.Document == null || flowdoc.Blocks.Count == 0)
                {
                    flowdoc.Blocks.Add(para);
                    para.LineHeight = 1;
                    txtMessage.Document = flowdoc;
                }
            }
            catch (Exception ex)
            {
                RaiseError("BindDocument: " + ex.Message + "-->" + ex.StackTrace);                
            }
        }

        /// <summary>
        /// Method to print the loaded conversation
        /// </summary>
        private void PrintMessage()
        {
            try
            {
                // Round-trips the content through XAML in memory into a separate FlowDocument. The
                // page size, padding and column width set for printing therefore never change the
                // document shown on screen.
                TextRange tr = new TextRange(txtMessage.Document.ContentStart, txtMessage.Document.ContentEnd);
                MemoryStream mStream = new MemoryStream();

                tr.Save(mStream, DataFormats.Xaml);
                mStream.Seek(0, SeekOrigin.Begin);

                FlowDocument flowDocument = new FlowDocument();

                TextRange textRange = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);

                textRange.Load(mStream, DataFormats.Xaml);

                PrintDocumentImageableArea _docArea = null;
                // Shows the print dialog; a cancelled dialog leaves the writer or the area null,
                // and nothing is printed.
                XpsDocumentWriter xpsdw = PrintQueue.CreateXpsDocumentWriter(ref _docArea);

                if (xpsdw != null && _docArea != null)
                {
                    DocumentPaginator dp = ((IDocumentPaginatorSource)flowDocument).DocumentPaginator;

                    // The page size is the full media size; the unprintable border is handled by
                    // the padding below.
                    dp.PageSize = new Size(_docArea.MediaSizeWidth, _docArea.MediaSizeHeight);

                    Thickness t = flowDocument.PagePadding;
                    // Each side gets the larger of the existing padding and the printer's
                    // unprintable margin. For a medium 816 wide with OriginWidth 48 and
                    // ExtentWidth 720, the right margin is 816 - (48 + 720) = 48.
                    flowDocument.PagePadding = new Thickness(Math.Max(_docArea.OriginWidth, t.Left),
                                                                Math.Max(_docArea.OriginHeight, t.Top),
                                                                Math.Max(_docArea.MediaSizeWidth - (_docArea.OriginWidth + _docArea.ExtentWidth), t.Right),
                                                                Math.Max(_docArea.MediaSizeHeight - (_docArea.OriginHeight + _docArea.ExtentHeight), t.Bottom));

                    // An infinite column width lays the text out in a single column across the
                    // page instead of the default multiple columns.
                    flowDocument.ColumnWidth = double.PositiveInfinity;
                    xpsdw.Write(dp);
                }
            }
            catch (Exception ex)
            {
                RaiseError("MsgArchive - PrintMessage(): " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to save the conversation
        /// </summary>
        /// <param name="extension"></param>
        /// <param name="_fileName"></param>
        private void SaveMessage(String extension, String _fileName)
        {
            try
            {
                TextRange tr = new TextRange(txtMessage.Document.ContentStart, txtMessage.Document.ContentEnd);

                // FileMode.Create overwrites an existing file of the same name.
                using (FileStream fs = new FileStream(_fileName, FileMode.Create))
                {
                    string _ext = extension.ToLower();

                    // Only "txt", compared after lower-casing, is written as plain text; any other
                    // extension gets RTF.
                    switch (_ext)
                    {
                        case "txt":
                            tr.Save(fs, DataFormats.Text);
                            break;
                        default:
                            tr.Save(fs, DataFormats.Rtf);
                            break;
                    }
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                RaiseError("MsgArchive - SavePackage(string): " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #endregion Richtextbox Formatting

        #region Delete Method

        public void DeleteContact(string IMCode, string ContactName)
        {
            IEnumerable<CServices> coll1;
            IEnumerable<CArchiveMsg> coll2;
            try
            {
                // Service and contact are matched on trimmed, case-insensitive names, but the
                // folder paths below use the arguments exactly as given.
                coll1 = msgArchi.Where(msgcont => msgcont.ServiceShortName.Trim().ToLower() == IMCode.Trim().ToLower());

                if (coll1.Count() == 0)
                    return;

                coll2 = coll1.First().Contacts.Where(x => x.ContactName.Trim().ToLower() == ContactName.Trim().ToLower());

                if (coll2.Count() == 0)
                    return;

                // The node leaves the tree before its folder is deleted, so an error while
                // deleting the folder is reported with the tree already updated.
                coll1.First().RemoveContact(coll2.First());


                // The recursive delete removes the contact folder together with all its message
                // files.
                if (Directory.Exists(directory + "\\" + IMCode + "\\" + ContactName))
                    Directory.Delete(directory + "\\" + IMCode + "\\" + ContactName, true);

                // When the service folder has no contact folders left, the service is removed from
                // the tree and the disk as well. If the service folder does not exist,
                // GetDirectories throws and the error is reported.
                string[] groups = Directory.GetDirectories(directory + "\\" + IMCode);

                if (groups.Length == 0)
                    DeleteService(IMCode);
            }
            catch (Exception ex)
            {
                RaiseError("msgarchive - deletecontact(string): " + ex.Message + "-->" + ex.StackTrace);
            }
        }


        /// <summary>
        /// Removes the first service matching the short name, trimmed and ignoring case, from the
        /// tree, then deletes its folder and everything inside it.
        /// </summary>
        public void DeleteService(string IMCode)
        {
            IEnumerable<CServices> coll1;

            try
            {
                coll1 = msgArchi.Where(msgcont => msgcont.ServiceShortName.Trim().ToLower() == IMCode.Trim().ToLower());

                if (coll1.Count() == 0)
                    return;

                msgArchi.Remove(coll1.First());

                if (Directory.Exists(directory + "\\" + IMCode))
                    Directory.Delete(directory + "\\" + IMCode, true);
            }
            catch (Exception ex)
            {
                RaiseError("msgarchive - deletecontact(string): " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Works on the current selections: the tree must have a contact node selected and the list
        /// the message to remove, or a cast fails and the error is reported. The file deleted is
        /// the one given by path.
        /// </summary>
        public void deletemessage(string date, string path)
        {
            try
            {
                ((CArchiveMsg)tvwGroup.SelectedItem).ArchiveMsgDetails.Remove((CArchiveMsgDetail)lvwMessage.SelectedItem);
                if (File.Exists(path))
                    File.Delete(path);
                // Rebinds the message list from the contact's remaining details, because the list
                // shows a copy made with ToList and would not otherwise see the removal.
                tvwGroup_SelectedItemChanged(null, null);

                // Deleting the last message of a contact removes the contact, and possibly its
                // service, through DeleteContact.
                if (((CArchiveMsg)tvwGroup.SelectedItem).ArchiveMsgDetails.Count == 0)
                    DeleteContact(((CArchiveMsg)tvwGroup.SelectedItem).IMCode, ((CArchiveMsg)tvwGroup.SelectedItem).ContactName);
            }
            catch (Exception ex)
            {
                RaiseError("msgarchive - deletecontact(string): " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #endregion Delete Method

        #region MessageArchieve Theme

        public void ApplyTheme()
        {
            try
            {
                // Clearing first makes each call replace the theme dictionary rather than stack
                // another one.
                Resources.MergedDictionaries.Clear();
                Resources.MergedDictionaries.Add(Themes.GetMsgrResourceDictionary());
            }
            catch (Exception ex)
            {
                RaiseError("Apply Themes: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #endregion MessageArchieve Theme

        #endregion Custom Methods

        #region Events Handler

        /// <summary>
        /// Cancel button Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel acts the same as Close from the menu and raises OnClose.
            mnuClose_Click(null, null);
        }

        #endregion Events Handler

        #region treeview events

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void tvwGroup_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                if (tvwGroup.SelectedItem == null)
                    return;

                // Each selection change first clears the shown message and the list, so selecting
                // a service node leaves both empty.
                txtMessage.Document.Blocks.Clear();
                lvwMessage.DataContext = null;

                try
                {
                    if (tvwGroup.SelectedItem == null)
                        return;

                    if (tvwGroup.SelectedItem.ToString() != "Pelralix.Chat.CArchiveMsg")
                        return;

                    // ToList hands the list a snapshot, so later changes to ArchiveMsgDetails
                    // appear only after this handler runs again.
                    lvwMessage.DataContext = ((CArchiveMsg)tvwGroup.SelectedItem).ArchiveMsgDetails.ToList();

                    // A contact with 3 archived files, for example, shows "3 items (Messages)".
                    txtItemsCount.Text = ((CArchiveMsg)tvwGroup.SelectedItem).ArchiveMsgDetails.ToList().Count().ToString() + " items (Messages)";
                }
                catch (Exception ex)
                {
                    RaiseError("tvwGroup_SelectionChanged: " + ex.Message + "-->" + ex.StackTrace);                    
                }
            }
            catch (Exception ex)
            {
                RaiseError(ex.ToString());
            }
        }

        /// <summary>
        /// The Delete key on the tree takes the same path as the tree's context menu, removing a
        /// contact or a service.
        /// </summary>
        private void tvwGroup_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            switch (e.Key)
            {
                case System.Windows.Input.Key.Delete: mnuDelete_Click1(null, null); break;
            }
        }

        /// <summary>
        /// The Delete key in the list takes the same path as the message context menu.
        /// </summary>
        private void lvwMessage_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            switch (e.Key)
            {
                case System.Windows.Input.Key.Delete: mnulvwDeleteMessage_Click(null, null); break;
            }
        }

        /// <summary>
        /// Despite its name, this handler deletes the selected message, not the tree node.
        /// </summary>
        private void mnuDelete_Click(object sender, RoutedEventArgs e)
        {
            mnulvwDeleteMessage_Click(null, null);
        }

        /// <summary>
        /// Deletes the selected tree node, contact or service, through mnuDelete_Click1.
        /// </summary>
        private void mnutvwDelete_Click(object sender, RoutedEventArgs e)
        {
            mnuDelete_Click1(null, null);
        }
        #endregion
    }
}
