/*
 * Dialog for editing one contact of the owning Messenger window. The caller sets Contact before
 * the window loads; Window_Loaded copies its IM, contact, group and nick names into the embedded
 * editor and focuses the nick name box. The editor's edit click forwards the four values to the
 * owner's messenger1.EditContact. Its finish and close clicks both close the window, and its
 * errors, like those caught here, go out as text through OnRaiseError.
 */
#region

using System;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using Pelralix.Chat;

#endregion

namespace Pelralix.Messenger
{
    /// <summary>
    ///  Interaction logic for WndEditContact.xaml
    /// </summary>
    public partial class WndEditContact
    {
        public delegate void OnRaiseErrorHandler(string message);

        private OnRaiseErrorHandler raiseErrorHandler;
        /// <summary>
        /// Handlers are merged into one multicast field that is null when nothing is subscribed, so
        /// RaiseError invokes it only after a null check.
        /// </summary>
        public event OnRaiseErrorHandler OnRaiseError
        {
            add { raiseErrorHandler = (OnRaiseErrorHandler) Delegate.Combine(raiseErrorHandler, value); }
            remove { raiseErrorHandler = (OnRaiseErrorHandler) Delegate.Remove(raiseErrorHandler, value); }
        }

        ///<summary>
        /// Intializes a new instance of WndEditContact class.
        ///</summary>
        public WndEditContact()
        {
            InitializeComponent();

            editContact1.OnEditClick += editContact1_OnEditClick;
            editContact1.OnFinish += editContact1_OnFinish;
            editContact1.OnRaiseError += editContact1_OnRaiseError;
            editContact1.OnCloseClick += editContact1_OnCloseClick;
        }

        private void editContact1_OnCloseClick()
        {
            Close();
        }

        private Messenger frmMessenger;

        #region Properties

        ///<summary>
        /// Selected ContactInfo Instance
        ///</summary>
        public CContact Contact { get; set; }

        #endregion // Properties

        #region RaiseError

        ///<summary>
        /// Raises Error
        ///</summary>
        ///<param name="message">Message To Be Displayed</param>
        private void RaiseError(string message)
        {
            if (raiseErrorHandler != null) raiseErrorHandler(message);
        }

        /// <summary>
        /// Editor errors are passed on unchanged, so subscribers receive editor errors and window
        /// errors through the same event.
        /// </summary>
        private void editContact1_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        #endregion // RaiseError
        #region EditClick
        
        private void editContact1_OnEditClick(string im,string contactName, string groupName, string nickName)
        {
            try
            {
                // frmMessenger is assigned in Window_Loaded, so this needs the window to have
                // loaded with a Messenger owner; any exception is reported with the contact and
                // group names instead of being thrown.
                frmMessenger.messenger1.EditContact(im,contactName, groupName, nickName);
            }
            catch (Exception ex)
            {
                RaiseError("editContact1_OnEditClick ContactName: " + contactName + " Grp Name: " + groupName + "Msg: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #endregion // EditClick

        private void editContact1_OnFinish()
        {
            Close();
        }

        #region Events

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                frmMessenger = (Messenger)Owner;

                // Contact must be set before the window is shown; a null Contact throws here and
                // is reported through RaiseError.
                editContact1.ContactName = Contact.ContactName;
                editContact1.GroupName = Contact.GroupName;
                editContact1.NickName = Contact.NickName;
                editContact1.IM = Contact.IM;

                // Focus has to be set on the editor's dispatcher thread: on that thread it is
                // called directly, otherwise it is marshalled there synchronously with
                // Dispatcher.Invoke.
                if (editContact1.Dispatcher.Thread == Thread.CurrentThread)
                    editContact1.txtNickName.Focus();
                else
                    editContact1.Dispatcher.Invoke(DispatcherPriority.Normal, (MethodInvoker)(() => editContact1.txtNickName.Focus()));
            }
            catch (Exception ex)
            {
                RaiseError("FrmEditContact_Load: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #endregion // Events
    }
}
