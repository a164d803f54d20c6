/*
 * Hosts an add-or-edit contact dialog around the embedded addContact1 control. The caller sets IM,
 * GroupName, ContactName, IsNew and IsShowOffline, then shows the window with a Messenger owner.
 * On load, the control is filled with the owner's groups. On the control's Add click, the entry is
 * checked against existing contacts, the address pattern and reserved group names before the code
 * branches. A Pelralix contact becomes a serialized add-friend request passed out through
 * OnSendRequest, and a later UpdateMessage call writes the answer into the dialog; other services
 * are stored locally, announced through OnSendRequestIM and the window closes.
 */
namespace Pelralix.Messenger
{
#region using directives

using System;
using System.Windows;
using System.Text.RegularExpressions;
using System.Windows.Threading;
using System.Threading;
using System.Runtime.InteropServices;

#endregion using directives

/// <summary>
/// Interaction logic for WndAddContact.xaml
/// </summary>
public partial class WndAddContact : System.Windows.Window
{
    #region variables
    public delegate void OnRaiseErrorHandler(string message);
    /// <summary>
    /// Receives every caught exception text from this window and from addContact1, as a method
    /// label, message and stack trace. With no subscriber, the errors are dropped without notice.
    /// </summary>
    public event OnRaiseErrorHandler OnRaiseError;

    public delegate void OnSendRequestHandler(string message);
    /// <summary>
    /// Raised only for Pelralix contacts. It carries the string built by AddRequest, which is empty
    /// if the request object was never created.
    /// </summary>
    public event OnSendRequestHandler OnSendRequest;

    public delegate void OnSendRequestIMHandler(string IM, string FriendID, string GroupName, string Message);
    /// <summary>
    /// Raised for non-Pelralix contacts after the local add. The first argument is the code from
    /// GetIMCode, not the full service name.
    /// </summary>
    public event OnSendRequestIMHandler OnSendRequestIM;

    private Messenger frmMessenger;
    /// <summary>
    /// Service name supplied by the caller before showing. On load it picks the service's full name
    /// and the owner's groups for that service.
    /// </summary>
    private string im = string.Empty;
    private string groupName = string.Empty;
    /// <summary>
    /// Empty means add mode. Any other value puts the Add click into edit mode, with this value as
    /// the contact's old name.
    /// </summary>
    private string contactName = string.Empty;
    private bool isNew = false;
    private bool isShowOffline = false;

    // usefulls for remove close button disabled
    const int MF_BYPOSITION = 0x400;
    /// <summary>
    /// Both flags are passed together to RemoveMenu. MF_BYPOSITION makes the index a zero-based
    /// position rather than a command ID.
    /// </summary>
    const int MF_DISABLED = 0x00000002;
    #endregion variables

    #region Dll Import functions
    [DllImport("user32.dll")]
    private static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);
    [DllImport("user32.dll")]
    private static extern int GetMenuItemCount(IntPtr hmenu);
    [DllImport("user32.dll")]
    private static extern int RemoveMenu(IntPtr hmenu, int npos, int wflags);
    [DllImport("user32.dll")]
    private static extern int DrawMenuBar(IntPtr hwnd);
    #endregion Dll Import functions

    #region functions

    public WndAddContact()
    {
        InitializeComponent();
        // The handlers are wired before the window loads, so the control's Add, error and close
        // actions all route through this window.
        addContact1.OnAddClick += new Pelralix.Chat.AddContact.OnAddHandler(addContact1_OnAddClick);
        addContact1.OnRaiseError +=new Pelralix.Chat.AddContact.OnRaiseErrorHandler(addContact1_OnRaiseError);
        addContact1.OnClose +=new Pelralix.Chat.AddContact.OnCloseHandler(addContact1_OnClose);
        try
        {
            // The system menu exists only once the native window handle has been created, so the
            // menu edit waits for SourceInitialized instead of running in the constructor.
            this.SourceInitialized += new EventHandler(Window1_SourceInitialized);
        }
        catch (Exception ex)
        {
            RaiseError("WndApproveContact: " + ex.Message + "-->" + ex.StackTrace);
        }
    }

    void Window1_SourceInitialized(object sender, EventArgs e)
    {
        try
        {
            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(this);

            IntPtr handle = helper.Handle;

            // Passing 0 returns the window's own editable copy of the system menu.
            IntPtr hmenu = GetSystemMenu(handle, 0);

            int menuItemCount = GetMenuItemCount(hmenu);

            // Removes the last item first so that position menuItemCount - 2 still points at the
            // original second-to-last item. Reversing the two calls would remove a different
            // entry.
            RemoveMenu(hmenu, (menuItemCount - 1), MF_DISABLED | MF_BYPOSITION);
            RemoveMenu(hmenu, (menuItemCount - 2), MF_DISABLED | MF_BYPOSITION);

            // Redraws the frame so the edited menu takes effect.
            DrawMenuBar(handle);
        }
        catch(Exception ex)
        {
            RaiseError("Window1_SourceInitialized: " + ex.Message + "-->" + ex.StackTrace);
        }
    }

    void addContact1_OnClose()
    {
        this.Close();
    }

    public string IM
    {
        get { return im; }
        set { im = value; }
    }

    public string GroupName
    {
        get{ return groupName; }
        set { groupName = value; }
    }

    void addContact1_OnRaiseError(string message)
    {
        RaiseError(message);
    }

    public string ContactName
    {
        get { return contactName; }
        set
        {
            contactName = value;
        }
    }
    
    public bool IsNew
    {
        get { return isNew; }
        set { isNew = value; }
    }

    private void RaiseError(string message)
    {
        if (this.OnRaiseError != null)
            this.OnRaiseError(message);
    }
   
    public bool IsShowOffline
    {
        get { return isShowOffline; }
        set { isShowOffline = value; }
    }

    void addContact1_OnAddClick(Pelralix.Chat.CContact e, string Description)
    {
        try
        {
            // The checks run in order and stop at the first failure: a duplicate in the chosen
            // group, a duplicate anywhere, the address format, then the group rules. Values are
            // trimmed and lower-cased, so " Bob " and "bob" count as the same contact.
            if (frmMessenger.IsContactExist(e.IM.Trim().ToLower(), e.ContactName.Trim().ToLower(), e.GroupName.Trim().ToLower()))
            {
                MessageBox.Show(this, "Contact already exists in this group.", "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (frmMessenger.IsContactExist(e.IM.Trim().ToLower(), e.ContactName.Trim().ToLower()))
            {
                MessageBox.Show(this, "Contact already exists.", "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // The contact name is what gets pattern-checked; the service in e.IM decides whether
            // the check applies at all.
            if (!IsValidEmailAddress(e.IM.Trim().ToLower(), e.ContactName.Trim().ToLower()))
            {
                MessageBox.Show(this, "Please enter the valid mail address", "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (string.IsNullOrEmpty(e.GroupName))
            {
                MessageBox.Show(this, "No group Name is available.", "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // Reserved names are compared after trimming and lower-casing, so "all clients " is
            // refused just like "All Clients".
            if (e.GroupName.Trim().ToLower() == "Default RM".ToLower())
            {
                MessageBox.Show(this, "You cannot add the contact in Default RM group.", "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if (e.GroupName.Trim().ToLower() == "All Clients".ToLower())
            {
                MessageBox.Show(this, "You cannot add the contact in All Clients group.", "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (string.IsNullOrEmpty(contactName))
            {
                // The entry is stored on the owner before either branch runs, including the
                // Pelralix branch that only sends a request.
                frmMessenger.confirmContact = e;
                // The IM code is taken from the service box text, not from e.IM.
                string IMImage = Pelralix.AllInOneMessenger.Utility.GetIMCode(addContact1.cboService.Text.Trim());
                e.ShowOffline = this.IsShowOffline;
                // Pelralix contacts become a server request and the dialog stays open, so
                // UpdateMessage can still change it. Other services are added locally first, then
                // reported, then the dialog closes.
                if (e.IM.ToLower() == "Pelralix".ToLower())
                {
                    if (this.OnSendRequest != null)
                        this.OnSendRequest(AddRequest(e, Description));
                }
                else
                {
                    // GetIMFullName turns that code back into the full service name that is passed
                    // to AddContactinGroup.
                    Pelralix.Chat.ServiceData.Reference.AddContactinGroup(Pelralix.AllInOneMessenger.Utility.GetIMFullName(IMImage), IMImage, e.GroupName, e);
                     if (this.OnSendRequestIM != null)
                        this.OnSendRequestIM(IMImage, e.ContactName, e.GroupName, Description);
                   
                    Close();
                }
            }
            else
            {
                // cgroup carries the original name and group given to the dialog. EditContacts
                // receives them together with the edited entry e, and the window stays open in
                // this branch.
                Pelralix.Chat.CContact cgroup = new Pelralix.Chat.CContact();
                cgroup.ContactName = contactName;
                cgroup.GroupName = groupName;
                frmMessenger.EditContacts(Pelralix.Chat.ServiceData.Reference.FetchIMCode(e.IM), cgroup, e);
            }
        }
        catch (Exception ex)
        {
            RaiseError("addContact1_OnAddClick: " + ex.Message + "-->" + ex.StackTrace);
        }
    }
    /// <summary>
    /// Returns true without looking at sEmail when im is Pelralix or Yahoo. im must not be null,
    /// since it is lower-cased before any check.
    /// </summary>
    public static bool  IsValidEmailAddress(string im, String sEmail)

	{
        // Pelralix and Yahoo IDs are accepted without the pattern check. The comparison ignores
        // case.
        if (im.ToLower() == "Pelralix".ToLower() || im.ToLower() == "Yahoo".ToLower())
        {
            return true;
        }
        else if (sEmail == null)
        {
            return false;
        }
        else
		{
			// IgnorePatternWhitespace drops the line break inside the verbatim pattern, so it
			// reads as one expression. The final part must be a listed name or exactly two
			// letters: a final ".org" passes, while a three-letter ending not in the list fails.
			// The local part cannot begin with a dot.
			return Regex.IsMatch(sEmail,@"^[-a-zA-Z0-9][-.a-zA-Z0-9]*@[-.a-zA-Z0-9]+
(\.[-.a-zA-Z0-9]+)*\.(com|edu|info|gov|int|mil|net|org|biz|name|museum|coop|aero|pro|[a-zA-Z]{2})$",
RegexOptions.IgnorePatternWhitespace);
		}
	}

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        try
        {
            addContact1.txtName.Focus();
            addContact1.IsNew = this.IsNew;
            // frmMessenger is assigned only here, so the Owner must be a Messenger before the
            // window loads; the Add handler relies on it.
            frmMessenger = (Messenger)Owner;
            // The control receives the full service name, that service's groups from the owner and
            // the preselected group.
            addContact1.BindContacts(Pelralix.AllInOneMessenger.Utility.GetIMFullName(im), frmMessenger.GetGroup(im), groupName);
            if(!string.IsNullOrEmpty(contactName))
                addContact1.SetContactName(contactName);
        }
        catch (Exception ex)
        {
            RaiseError("FrmAddContacts_Load: " + ex.Message + "-->" + ex.StackTrace);
        }
    }
    #endregion functions

    /// <summary>
    /// A validStatus of "1" makes Add the default and enabled button and disables Next. Any other
    /// value makes Next the default and leaves the enabled state of both buttons unchanged.
    /// </summary>
    public void UpdateMessage(string validStatus, string message)
    {
        try
        {
            // Callers may be on other threads. Off the UI thread, the same update runs
            // synchronously through Invoke at Send priority, so the caller waits until the
            // controls have changed.
            if (addContact1.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                addContact1.txtConfirmText.Text = message;
                if (validStatus == "1")
                {
                    addContact1.btnNext.IsDefault = false;
                    addContact1.btnAddContact.IsDefault = true;
                    addContact1.btnNext.IsEnabled = false;
                    addContact1.btnAddContact.IsEnabled = true;
                }
                else
                {
                    addContact1.btnAddContact.IsDefault = false;
                    addContact1.btnNext.IsDefault = true;
                }
            }
            else
            {
                addContact1.Dispatcher.Invoke(DispatcherPriority.Send, new System.Windows.Forms.MethodInvoker(delegate
                {
                    addContact1.txtConfirmText.Text = message;
                    if (validStatus == "1")
                    {
                        addContact1.btnNext.IsDefault = false;
                        addContact1.btnAddContact.IsDefault = true;
                        addContact1.btnNext.IsEnabled = false;
                        addContact1.btnAddContact.IsEnabled = true;
                    }
                    else
                    {
                        addContact1.btnAddContact.IsDefault = false;
                        addContact1.btnNext.IsDefault = true;
                    }
                }));
            }
        }
        catch (Exception ex)
        {
            RaiseError("UpdateMessage: " + ex.Message + "-->" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Builds an add-friend request for the logged-in user, with one record in both headers and one
    /// transaction code shared between them.
    /// </summary>
    private string AddRequest(Pelralix.Chat.CContact e, string Descrip)
    {
        Pelralix.Chat.MessengerAddFriendRequest request = null;

        try
        {
            string tranCode = ((int)Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.ABOUT_TO_ADDCONTACT_REQ).ToString();

            // The message unique ID and the order header's RequestId come from separate
            // generators.
            string msgUniqueId = Pelralix.TradeTiger.Global.RequestIDMsgr.RequestID(Pelralix.TradeTiger.Global.UserInfo.LoginID);

            Pelralix.TradeTiger.Global.OrderReportHeader ordHeader = new Pelralix.TradeTiger.Global.OrderReportHeader();
            ordHeader.SessionId = Pelralix.TradeTiger.Global.Constants.SessionID.ToString();
            ordHeader.TranCode = tranCode;
            ordHeader.RequestId = Pelralix.TradeTiger.Global.RequestIDGen.RequestID(tranCode, "GE");
            ordHeader.CompressStatus = "U";
            ordHeader.NoOfRec = "1";
            ordHeader.TotalNoOfRec = "1";
            ordHeader.Error = "";
            ordHeader.Exchange = "GE";

            Pelralix.TradeTiger.Global.MessengerHeader msgHeader = new Pelralix.TradeTiger.Global.MessengerHeader();
            msgHeader.Header = ordHeader;
            msgHeader.Channel = "MSNGR";
            msgHeader.TransCode = tranCode;
            msgHeader.MsgUniqueId = msgUniqueId;
            msgHeader.Compression = "U";
            msgHeader.NoOfRec = "1";
            msgHeader.TotNoOfRec = "1";
            msgHeader.Error = "";
            msgHeader.ISP = "0";
            msgHeader.UsrCatg = "0";
            msgHeader.ServerCatg = "0";
            msgHeader.AckReq = "N";
            msgHeader.RepeatFlag = "N";
            msgHeader.TimeInterval = "";
            msgHeader.MaxTime = "";

            request = new Pelralix.Chat.MessengerAddFriendRequest();

            request.Header = msgHeader;
            request.LoginId = Pelralix.TradeTiger.Global.UserInfo.LoginID;
            request.FriendId = e.ContactName;
            request.GroupName = e.GroupName;
            request.Message = Descrip;
            request.NickName = e.NickName;
        }
        catch (Exception ex)
        {
            RaiseError("AddRequest: " + ex.Message + " --> " + ex.StackTrace);
        }
        // If an exception occurs before the request object is created, an empty string is
        // returned. An exception thrown later still returns the string form of the partly filled
        // request.
        if (request == null)
            return string.Empty;
        else
            return request.ToString();
    }
}
}
