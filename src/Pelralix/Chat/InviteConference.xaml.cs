/*
 * A WPF user control for choosing conference invitees. Contacts selected in the left list are
 * copied into the right list, up to 20, and Invite joins their names with commas and raises
 * OnInviteClick with the trimmed message. The host fills the public BindingLists, then attaches
 * them with BindLeftData and BindRightData. Double-clicking a list acts like its Add or Remove
 * button. Errors caught in the handlers are passed as text to OnRaiseError, and Cancel raises
 * OnCloseClick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Chat
{
    /// <summary>
    /// Interaction logic for InviteConference.xaml
    /// </summary>
    public partial class InviteConference : UserControl
    {
        public delegate void OnRaiseErrorHandler(string message);
        public event OnRaiseErrorHandler OnRaiseError;

        public delegate void OnInviteClickHandler(string contacts,string message);
        public event OnInviteClickHandler OnInviteClick;

        /// <summary>
        /// Raised with a fixed message whenever an add would push the right list past 20 contacts.
        /// </summary>
        public delegate void OnContactExceedHandler(string message);
        public event OnContactExceedHandler OnContactExceed;

        public delegate void OnCloseHandler();
        public event OnCloseHandler OnCloseClick;

        /// <summary>
        /// Contacts offered for selection; they appear only after BindLeftData sets them as
        /// lstLeft's source.
        /// </summary>
        public BindingList<CContact> lstLeftData = new BindingList<CContact>();
        /// <summary>
        /// Invitee list that Add and Remove edit; lstRight shows these edits only once
        /// BindRightData has bound it.
        /// </summary>
        public BindingList<CContact> lstRightData = new BindingList<CContact>();

        public InviteConference()
        {
            InitializeComponent();
        }

        private void RaiseError(string message)
        {
            if (OnRaiseError != null)
                OnRaiseError(message);
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (lstLeft.SelectedItem == null)
                    return;
                // A selection larger than 20 is rejected as a whole and nothing is added.
                if (lstLeft.SelectedItems.Count > 20)
                {
                    if (OnContactExceed != null)
                        OnContactExceed("You can invite 20 contacts at a time for conference.");
                    return;
                }

                if (lstRight.Items.Count == 20)
                {
                    if (OnContactExceed != null)
                        OnContactExceed("You can invite 20 contacts at a time for conference.");
                    return;
                }

                bool maxReached = false;
                // If the host set the list to null, a new one is created and rebound so lstRight
                // keeps reflecting it.
                if (lstRightData == null)
                {
                    lstRightData = new BindingList<CContact>();
                    BindRightData();
                }
                foreach (CContact item in lstLeft.SelectedItems)
                {
                    // The limit is checked before each add because lstRight.Items tracks the bound
                    // list. With 18 present and 5 new names selected, two are added, the third
                    // pass sees 20 and stops.
                    if (lstRight.Items.Count == 20)
                    { 
                        maxReached = true;
                        break; 
                    }
                    try
                    {
                        // Duplicates match on trimmed, lower-cased names, so " Bob" equals "bob"
                        // and is skipped without counting toward the limit. A failure here is
                        // reported and the loop moves to the next item.
                        int matchCount = lstRightData.Count(x => x.ContactName.Trim().ToLower() == item.ContactName.Trim().ToLower());
                        if (matchCount > 0)
                            continue;
                        lstRightData.Add(item);
                    }
                    catch (Exception ex) 
                    {
                        RaiseError("btnAdd_Click - " + ex.Message + "-->" + ex.StackTrace);
                    }
                    
                }
                // Contacts added before the limit was hit stay in the list; only the warning is
                // raised.
                if (maxReached)
                {
                    if (OnContactExceed != null)
                        OnContactExceed("You can invite 20 contacts at a time for conference.");
                    return;
                }
               
            }
            catch (Exception ex)
            {
                RaiseError("btnAdd_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            if (lstRight.SelectedItem == null)
                return;
            try
            {
                // Each removal from the bound list also drops the item from SelectedItems, which
                // is what lets this loop end.
                while (lstRight.SelectedItems.Count > 0)
                {
                    lstRightData.Remove(lstRight.SelectedItems[0] as CContact);
                }
            }
            catch (Exception ex)
            {
                RaiseError("btnRemove_Click - " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (OnCloseClick != null)
                    OnCloseClick();
            }
            catch (Exception ex)
            {
                RaiseError("btnCancel_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void btnInvite_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty invitee list raises no event.
                if (lstRight.Items.Count == 0)
                    return;
                StringBuilder sb = new StringBuilder();
                // For "A" and "B" this builds "A,B,", and TrimEnd then gives "A,B".
                foreach (CContact item in lstRight.Items)
                    sb.Append(item.ContactName).Append(",");
                if (OnInviteClick != null)
                    OnInviteClick(sb.ToString().TrimEnd(",".ToCharArray()), txtMessage.Text.Trim());
            }
            catch (Exception ex)
            {
                RaiseError("btnInvite_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
        public void BindRightData()
        {
            try
            {
                lstRight.ItemsSource = lstRightData;
            }
            catch (Exception ex)
            {
                RaiseError("BindRightData - " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        public void BindLeftData()
        {
            try
            {
                lstLeft.ItemsSource = lstLeftData;
            }
            catch (Exception ex)
            {
                RaiseError("BindLeftData - " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void lstLeft_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Null sender and args are passed because the button handler does not use them.
            btnAdd_Click(null, null);
        }

        private void lstRight_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            btnRemove_Click(null, null);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
           
        }

        public void ApplyTheme()
        {
            try
            {
                // Clearing first keeps repeated calls from stacking several theme dictionaries.
                Resources.MergedDictionaries.Clear();
                Resources.MergedDictionaries.Add(Themes.GetMsgrResourceDictionary());
            }
            catch(Exception ex)
            {
                RaiseError("Apply Themes: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

    }
}
