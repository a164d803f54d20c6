/*
 * Holds the subscription side of the Messenger chat control, a WPF UserControl that also
 * implements IComponentConnector for its compiled markup. Each public event uses explicit add and
 * remove accessors that write into one private delegate field of the matching handler type. The
 * invocation lists therefore live in fields the class body can read and invoke directly, not in
 * compiler-generated backing fields. Events and fields pair up in field order, from OnRaiseError
 * with ca through OnLogOutIM with dj. Apart from these accessors, nothing here reads or writes the
 * fields.
 */
namespace Pelralix.Chat
{
    using System.Windows.Controls;
    using System.Windows.Markup;

    public partial class Messenger : UserControl, IComponentConnector
    {
        // The handler lists behind Messenger's events (the add, edit and send events and the others), in their order.
        private OnRaiseErrorHandler ca;
        /// <summary>
        /// Stays null until the first OnLoginClick subscriber is added and returns to null when the
        /// last one is removed, so any invocation of cb must check for null first.
        /// </summary>
        private OnLoginClickHandler cb;
        private OnLoginOffClickHandler cc;
        /// <summary>
        /// Backs OnSendMessageClick; the event's public name and its handler type's name differ, so
        /// trace by this field rather than by name.
        /// </summary>
        private OnSendMsgHandler cd;
        private OnSendEmailHandler ce;
        private OnSendOrderHandler cf;
        private OnSendMsgGroupHandler cg;
        private OnDeleteContactHandler ch;
        private OnAddGroupHandler ci;
        private OnAddContactHandler cj;
        private OnEditContactHandler ck;
        private OnSendReqEditContacthandler cl;
        private OnSendReqDeleteContacthandler cm;
        private OnAddContactGroupHandler cn;
        private OnRenameGroupHandler co;
        private OnDeleteGroupHandler cp;
        private OnSendMsgtoListHandler cq;
        /// <summary>
        /// Backs OnStatusChanged only; OnIMStatusChange keeps its own separate list in di, so
        /// subscribing to one never delivers calls from the other.
        /// </summary>
        private OnStatusChangedHandler cr;
        private OnCloseHandler cs;
        private OnMsgArchiveHandler ct;
        private OnContactNodeDoubleClickHandler cu;
        private OnGroupNodeDoubleClickHandler cv;
        private OnCopyContactHandler cw;
        private OnMoveContactHandler cx;
        private OnCopyHandler cy;
        private OnMoveHandler cz;
        private OnCopyContactExceedHandler da;
        private OnShowCallHandler db;
        private OnSquareOffClickHandler dc;
        private OnThemeChangedHandler dd;
        private OnInviteConferenceHandler de;
        private OnExportHandler df;
        private OnAllClientDownloadHandler dg;
        private OnMessengerClickHandler dh;
        private OnIMStatusChangeHandler di;
        private OnLogOutIMHandler dj;
        private OnConnectionHandler dk;
        private OnArchiveSettingsHandler dl;
        private OnBlockUnBlockContactHandler dm;
        private OnSendSMSHandler dn;

        /// <summary>
        /// Explicit accessors let outside code only add and remove handlers, while the class keeps
        /// the combined delegate in ca and decides when it runs.
        /// </summary>
        public event OnRaiseErrorHandler OnRaiseError
        {
            // += on a delegate field calls Delegate.Combine. A null field becomes just value, and
            // otherwise value is appended, so subscribing A then B runs A before B. Adding the
            // same handler twice puts it in the list twice, and it then runs twice per raise.
            add { ca += value; }
            // -= calls Delegate.Remove, which drops the last matching occurrence. With the list A,
            // B, A, removing A leaves A, B. Removing a handler that was never added leaves ca
            // unchanged, and removing the only handler sets ca to null.
            remove { ca -= value; }
        }

        public event OnLoginClickHandler OnLoginClick
        {
            // Subscribing null leaves cb unchanged, because combining a delegate with null returns
            // the other operand.
            add { cb += value; }
            // Unsubscribing null is likewise a no-op, since removing null from a delegate returns
            // it unchanged.
            remove { cb -= value; }
        }

        public event OnLoginOffClickHandler OnLoginOffClick
        {
            add { cc += value; }
            remove { cc -= value; }
        }

        public event OnSendMsgHandler OnSendMessageClick
        {
            add { cd += value; }
            remove { cd -= value; }
        }

        public event OnSendEmailHandler OnSendEmailClick
        {
            add { ce += value; }
            remove { ce -= value; }
        }

        public event OnSendOrderHandler OnSendOrderClick
        {
            add { cf += value; }
            remove { cf -= value; }
        }

        public event OnSendMsgGroupHandler OnSendGroupMessageClick
        {
            add { cg += value; }
            remove { cg -= value; }
        }

        public event OnDeleteContactHandler OnDeleteContactClick
        {
            add { ch += value; }
            remove { ch -= value; }
        }

        public event OnAddGroupHandler OnAddGroup
        {
            add { ci += value; }
            remove { ci -= value; }
        }

        public event OnAddContactHandler OnAddContact
        {
            add { cj += value; }
            remove { cj -= value; }
        }

        public event OnEditContactHandler OnEditContact
        {
            add { ck += value; }
            remove { ck -= value; }
        }

        public event OnSendReqEditContacthandler OnSendRequestEditContact
        {
            add { cl += value; }
            remove { cl -= value; }
        }

        public event OnSendReqDeleteContacthandler OnSendRequestDeleteContact
        {
            add { cm += value; }
            remove { cm -= value; }
        }

        public event OnAddContactGroupHandler OnAddContacttoGroup
        {
            add { cn += value; }
            remove { cn -= value; }
        }

        public event OnRenameGroupHandler OnRenameGroup
        {
            add { co += value; }
            remove { co -= value; }
        }

        public event OnDeleteGroupHandler OnDeleteGroup
        {
            add { cp += value; }
            remove { cp -= value; }
        }

        /// <summary>
        /// The event name keeps a lowercase s, and subscribers must use that exact spelling; it
        /// adds to and removes from the list in cq like every other pair here.
        /// </summary>
        public event OnSendMsgtoListHandler OnsendMsgtoList
        {
            add { cq += value; }
            remove { cq -= value; }
        }

        public event OnStatusChangedHandler OnStatusChanged
        {
            add { cr += value; }
            remove { cr -= value; }
        }

        public event OnCloseHandler OnClose
        {
            add { cs += value; }
            remove { cs -= value; }
        }

        public event OnMsgArchiveHandler OnMsgArchive
        {
            add { ct += value; }
            remove { ct -= value; }
        }

        public event OnContactNodeDoubleClickHandler OnContactNodeDoubleClick
        {
            add { cu += value; }
            remove { cu -= value; }
        }

        public event OnGroupNodeDoubleClickHandler OnGroupNodeDoubleClick
        {
            add { cv += value; }
            remove { cv -= value; }
        }

        public event OnCopyContactHandler OnCopyContact
        {
            add { cw += value; }
            remove { cw -= value; }
        }

        public event OnMoveContactHandler OnMoveContact
        {
            add { cx += value; }
            remove { cx -= value; }
        }

        public event OnCopyHandler OnCopy
        {
            add { cy += value; }
            remove { cy -= value; }
        }

        public event OnMoveHandler OnMove
        {
            add { cz += value; }
            remove { cz -= value; }
        }

        /// <summary>
        /// Keeps its own list in da, apart from OnCopyContact in cw, so a handler on one is not
        /// called when the other is raised.
        /// </summary>
        public event OnCopyContactExceedHandler OnCopyContactExceed
        {
            add { da += value; }
            remove { da -= value; }
        }

        public event OnShowCallHandler OnShowCallClick
        {
            add { db += value; }
            remove { db -= value; }
        }

        public event OnSquareOffClickHandler OnSquareOffClick
        {
            add { dc += value; }
            remove { dc -= value; }
        }

        public event OnThemeChangedHandler OnThemeChanged
        {
            add { dd += value; }
            remove { dd -= value; }
        }

        public event OnInviteConferenceHandler OnInviteConference
        {
            add { de += value; }
            remove { de -= value; }
        }

        public event OnExportHandler OnExportClick
        {
            add { df += value; }
            remove { df -= value; }
        }

        public event OnAllClientDownloadHandler OnAllClientDownload
        {
            add { dg += value; }
            remove { dg -= value; }
        }

        public event OnMessengerClickHandler OnMessengerClick
        {
            add { dh += value; }
            remove { dh -= value; }
        }

        /// <summary>
        /// Writes to di, a list independent of cr behind OnStatusChanged; both events must be
        /// subscribed to hear both kinds of status change.
        /// </summary>
        public event OnIMStatusChangeHandler OnIMStatusChange
        {
            add { di += value; }
            remove { di -= value; }
        }

        public event OnLogOutIMHandler OnLogOutIM
        {
            // The final pair follows the same Combine and Remove rules: duplicates run once per
            // copy, and removing the last handler leaves dj null.
            add { dj += value; }
            remove { dj -= value; }
        }
    }
}
