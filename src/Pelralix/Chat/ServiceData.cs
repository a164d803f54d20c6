/*
 * Keeps one shared in-memory tree of chat services, each holding groups that hold contacts, and
 * answers lookups and edits on it by service short name, full service name, group name and contact
 * name. Each lookup trims and lowercases both sides and takes the first match. A missing service
 * or group mostly yields null, an empty string or false, or the method simply does nothing. Most
 * exceptions are caught and passed as text to subscribers of the static OnError event, so callers
 * get a default result instead. Callers reach the data through Reference; AddService and
 * ClearAllIMService hold the list's monitor while changing it. EditContactinGroup calls
 * AddContactinGroup, which can call AddGroupInIM and itself.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Pelralix.Chat
{
    /// <summary>
    /// Wraps a single service list reached through Reference; lstServicegrp is its only instance
    /// field, so every lookup and edit acts on that collection and on the IMService, CGroup and
    /// CContact objects inside it.
    /// </summary>
    public class ServiceData
    {

        //Event to raise Error
        public delegate void OnErrorHandler(string ErrorMessage);
        /// <summary>
        /// Backing delegate for OnError, combined from every subscriber; it is null while nobody is
        /// subscribed, which RaiseErrorMessage checks before invoking.
        /// </summary>
        private static ServiceData.OnErrorHandler OnErrorEvent;

        public delegate void OnSortHandler();
        /// <summary>
        /// Backing delegate for OnSort, updated the same lock-free way as OnErrorEvent through the
        /// accessors below.
        /// </summary>
        private static ServiceData.OnSortHandler OnSortEvent;

        /// <summary>
        /// Custom accessors replace the compiler-generated ones so that a subscription made while
        /// another thread changes the field is retried rather than overwritten.
        /// </summary>
        public static event ServiceData.OnErrorHandler OnError
        {
            add
            {
                // The current delegate is read once; the loop below retries until the field still
                // holds this value at the moment of the swap.
                ServiceData.OnErrorHandler OnErrorHandler = ServiceData.OnErrorEvent;
                ServiceData.OnErrorHandler onErrorHandler;
                do
                {
                    onErrorHandler = OnErrorHandler;
                    ServiceData.OnErrorHandler value2 = (ServiceData.OnErrorHandler)Delegate.Combine(onErrorHandler, value);
                    // CompareExchange writes value2 only if OnErrorEvent still equals
                    // onErrorHandler, and it returns what it found; if another thread changed the
                    // field in between, the returned value differs and the loop rebuilds the
                    // combined delegate from that newer value.
                    OnErrorHandler = System.Threading.Interlocked.CompareExchange<ServiceData.OnErrorHandler>(ref ServiceData.OnErrorEvent, value2, onErrorHandler);
                }
                while (OnErrorHandler != onErrorHandler);
            }
            remove
            {
                ServiceData.OnErrorHandler OnErrorHandler = ServiceData.OnErrorEvent;
                ServiceData.OnErrorHandler onErrorHandler;
                do
                {
                    onErrorHandler = OnErrorHandler;
                    // Delegate.Remove returns null when the last handler is removed, which leaves
                    // OnErrorEvent null again so RaiseErrorMessage skips the call.
                    ServiceData.OnErrorHandler value2 = (ServiceData.OnErrorHandler)Delegate.Remove(onErrorHandler, value);
                    OnErrorHandler = System.Threading.Interlocked.CompareExchange<ServiceData.OnErrorHandler>(ref ServiceData.OnErrorEvent, value2, onErrorHandler);
                }
                while (OnErrorHandler != onErrorHandler);
            }
        }

        /// <summary>
        /// Same retry-until-unchanged pattern as OnError, applied to OnSortEvent.
        /// </summary>
        public static event ServiceData.OnSortHandler OnSort
        {
            add
            {
                ServiceData.OnSortHandler OnSortHandler = ServiceData.OnSortEvent;
                ServiceData.OnSortHandler onSortHandler;
                do
                {
                    onSortHandler = OnSortHandler;
                    ServiceData.OnSortHandler value2 = (ServiceData.OnSortHandler)Delegate.Combine(onSortHandler, value);
                    // The swap only succeeds when nobody changed OnSortEvent since it was read;
                    // otherwise the loop retries with the newer delegate.
                    OnSortHandler = System.Threading.Interlocked.CompareExchange<ServiceData.OnSortHandler>(ref ServiceData.OnSortEvent, value2, onSortHandler);
                }
                while (OnSortHandler != onSortHandler);
            }
            remove
            {
                ServiceData.OnSortHandler OnSortHandler = ServiceData.OnSortEvent;
                ServiceData.OnSortHandler onSortHandler;
                do
                {
                    onSortHandler = OnSortHandler;
                    ServiceData.OnSortHandler value2 = (ServiceData.OnSortHandler)Delegate.Remove(onSortHandler, value);
                    OnSortHandler = System.Threading.Interlocked.CompareExchange<ServiceData.OnSortHandler>(ref ServiceData.OnSortEvent, value2, onSortHandler);
                }
                while (OnSortHandler != onSortHandler);
            }
        }
        /// <summary>
        /// Sends an exception's text to every OnError subscriber; with no subscribers the message
        /// is dropped and the calling method still returns its default result.
        /// </summary>
        private static void RaiseErrorMessage(string Message)
        {
            if (ServiceData.OnErrorEvent != null)
                ServiceData.OnErrorEvent(Message);
        }
        /// <summary>
        /// Returns the one instance created by the static field initializer, so every caller using
        /// Reference shares the same service list.
        /// </summary>
        public static ServiceData Reference
        {
            get
            {
                return ServiceData.serviceData;
            }
        }
        /// <summary>
        /// Registers a service with an empty group collection unless a service with the same short
        /// name, compared trimmed and lowercased, is already listed; a duplicate call returns
        /// without change.
        /// </summary>
        public void AddService(string IM, string IMShortName, string LoginID, string Status)
        {
            try
            {
                // This quick check runs without the lock so an existing service is skipped
                // cheaply; it is repeated below because another thread may add the same service
                // between this check and taking the lock.
                if (this.IsServiceExists(IMShortName))
                    return;
                bool flag = false;
                try
                {
                    // Monitor.Enter sets flag only once the lock is held, so the finally block
                    // exits the monitor only when it was really entered, including on the early
                    // return just below.
                    System.Threading.Monitor.Enter(this.lstServicegrp, ref flag);
                    if (this.IsServiceExists(IMShortName))
                        return;
                    // The "sski" service always gets display number 1. Every other service gets the
                    // next number after the services already listed, with 1 kept for "sski" while
                    // it is not listed yet. For example, with "sski" and 2 others listed, a new one
                    // gets 4; with 3 others and no "sski", it gets 5.
                    int num = (IMShortName.ToLower() == "sski".ToLower()) ? 1 : (this.lstServicegrp.Count + (this.IsServiceExists("sski") ? 1 : 2));
                    // The new service starts with an empty ServiceGroup; groups are added later by
                    // AddGroupInIM or by AddContactinGroup.
                    this.lstServicegrp.Add(new IMService
                    {
                        DisplayNo = num,
                        ServiceName = IM,
                        OnlineStatus = Status,
                        ServiceShortName = IMShortName,
                        LoginName = LoginID,
                        ServiceGroup = new ObservableCollectionEx<CGroup>()
                    });
                }
                finally
                {
                    if (flag)
                        System.Threading.Monitor.Exit(this.lstServicegrp);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a null IMShortName at the ToLower call, is reported through
                // OnError and the service is not added.
                RaiseErrorMessage(ex.ToString());
            }
        }
        /// <summary>
        /// Returns the first service whose short name matches after trimming and lowercasing, or
        /// null when none matches or the lookup throws.
        /// </summary>
        public IMService GetService(string IMShortName)
        {
            IMService result;
            try
            {
                IEnumerable<IMService> source = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                // Where is deferred, so Count and ElementAt each scan the list; ElementAt(0) is
                // reached only when at least one match exists.
                if (source.Count<IMService>() > 0)
                    result = source.ElementAt(0);
                else
                    result = null;
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
                result = null;
            }
            return result;
        }
        /// <summary>
        /// Returns a new list holding every listed service, whatever its OnlineStatus; adding to or
        /// removing from the returned list leaves lstServicegrp unchanged, but the IMService
        /// objects are the same ones stored here.
        /// </summary>
        public List<IMService> GetOnlineServices()
        {
            List<IMService> result;
            try
            {
                result = this.lstServicegrp.Select(x => x).ToList<IMService>();
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
                result = null;
            }
            return result;
        }
        /// <summary>
        /// True when at least one service matches the short name trimmed and lowercased, so " SSKI
        /// " matches "sski"; false when none matches or the comparison throws, for example on a
        /// null short name.
        /// </summary>
        public bool IsServiceExists(string IMShortName)
        {
            bool result = false;
            try
            {
                int num = this.lstServicegrp.Count(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (num > 0)
                    result = true;
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Looks only at the first matching service and reports whether any of its groups holds a
        /// contact with the given name, again compared trimmed and lowercased.
        /// </summary>
        public bool IsContactExistsinIM(string IMShortName, string ContactName)
        {
            bool result;
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    return false;
                // Counts groups that contain at least one matching contact; a contact listed in
                // two groups gives 2, which still yields true.
                int num = enumerable.ElementAt(0).ServiceGroup.Count((CGroup x) => x.Contacts.Count((CContact y) => y.ContactName.Trim().ToLower() == ContactName.Trim().ToLower()) > 0);
                if (num > 0)
                    result = true;
                else
                    result = false;
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Returns a new list of the first matching service's groups, or null when the service is
        /// missing or an error occurs; the CGroup objects themselves are shared with the stored
        /// service.
        /// </summary>
        public List<CGroup> FetchGroupFromService(string IMShortName)
        {
            List<CGroup> result;
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    result = null;
                else
                    result = enumerable.ElementAt(0).ServiceGroup.ToList<CGroup>();
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
                result = null;
            }
            return result;
        }
        /// <summary>
        /// Finds one group by name inside the first matching service; returns null when either the
        /// service or the group is not found.
        /// </summary>
        public CGroup FetchGroupFromService(string IMShortName, string GroupName)
        {
            CGroup result;
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    result = null;
                else
                {
                    IEnumerable<CGroup> source = enumerable.First<IMService>().ServiceGroup.Where(x => x.GroupName.Trim().ToLower() == GroupName.Trim().ToLower());
                    if (source.Count<CGroup>() == 0)
                        result = null;
                    else
                        result = source.First<CGroup>();
                }
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
                result = null;
            }
            return result;
        }
        /// <summary>
        /// Looks up by the full service name rather than the short name and returns that service's
        /// short name, or an empty string when nothing matches or an error occurs.
        /// </summary>
        public string FetchIMCode(string IM)
        {
            string result;
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceName.Trim().ToLower() == IM.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    result = string.Empty;
                else
                    result = enumerable.ElementAt(0).ServiceShortName;
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
                result = string.Empty;
            }
            return result;
        }
        public IMService FetchService(string IMShortName)
        {
            IMService result;
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    result = null;
                else
                    result = enumerable.First<IMService>();
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
                result = null;
            }
            return result;
        }
        /// <summary>
        /// Reverse of FetchIMCode: maps a short name to the full ServiceName, with an empty string
        /// when no service matches.
        /// </summary>
        public string FetchServiceName(string IMShortName)
        {
            string result;
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    result = string.Empty;
                else
                    result = enumerable.ElementAt(0).ServiceName;
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
                result = string.Empty;
            }
            return result;
        }
        /// <summary>
        /// Matches on ServiceName, not the short name, and returns the LoginName given to
        /// AddService.
        /// </summary>
        public string FetchLoginIDFromIM(string IM)
        {
            string result;
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceName.Trim().ToLower() == IM.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    result = string.Empty;
                else
                    result = enumerable.ElementAt(0).LoginName;
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
                result = string.Empty;
            }
            return result;
        }
        /// <summary>
        /// Same as FetchLoginIDFromIM but keyed by the short name.
        /// </summary>
        public string FetchLoginIDFromIMShortName(string IMShortName)
        {
            string result;
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    result = string.Empty;
                else
                    result = enumerable.ElementAt(0).LoginName;
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
                result = string.Empty;
            }
            return result;
        }
        /// <summary>
        /// Returns null when the service or group is missing; otherwise it returns a deferred
        /// projection over the group's Contacts.
        /// </summary>
        public IEnumerable<string> FetchContactNamesFromGroup(string IMShortName, string GroupName)
        {
            IEnumerable<string> result;
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    result = null;
                else
                {
                    IEnumerable<CGroup> enumerable2 = enumerable.ElementAt(0).ServiceGroup.Where(x => x.GroupName.Trim().ToLower() == GroupName.Trim().ToLower());
                    // The returned Select is not run here: names are read only when the caller
                    // enumerates it, so it reflects contacts added or removed later, and an
                    // exception raised then is not caught by this method.
                    if (enumerable2.Count<CGroup>() == 0)
                        result = null;
                    else
                        result = enumerable2.ElementAt(0).Contacts.Select(x => x.ContactName);
                }
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
                result = null;
            }
            return result;
        }
        /// <summary>
        /// Gives a contact's Status within a service: null when the service is missing, "3" when
        /// the service exists but no group holds the contact, and an empty string on error.
        /// </summary>
        public string FetchContactStatus(string IMShortName, string ContactName)
        {
            string result = string.Empty;
            try
            {
                bool isContactAvailable = false;
                IEnumerable<IMService> enumerable = from x in this.lstServicegrp where x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower() select x;
                if (enumerable.Count<IMService>() == 0)
                    result = null;
                else
                {
                    // The loop does not stop at the first match, so when a contact sits in several
                    // groups the status from the last such group wins; for example "Friends" with
                    // Status "1" followed by "Work" with Status "2" returns "2".
                    foreach (CGroup current in enumerable.First<IMService>().ServiceGroup)
                    {
                        int num = current.Contacts.Count((CContact x) => x.ContactName.Trim().ToLower() == ContactName.Trim().ToLower());
                        if (num > 0)
                        {
                            isContactAvailable = true;
                            // Within one group, the first contact with that name supplies the
                            // status.
                            result = (from x in current.Contacts
                                     where x.ContactName.Trim().ToLower() == ContactName.Trim().ToLower()
                                     select x.Status).First<string>();
                        }
                    }
                    if (!isContactAvailable)
                        result = "3";
                }
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
                result = string.Empty;
            }
            return result;
        }
        /// <summary>
        /// Adds an empty group to the first matching service and returns true; it returns false for
        /// a null or empty name, a missing service, or a group whose name already matches when
        /// trimmed and lowercased.
        /// </summary>
        public bool AddGroupInIM(string ServiceName, string IMShortName, string NewGroupName)
        {
            bool result;
            try
            {
                // A name made only of spaces passes this check and is added as given.
                if (string.IsNullOrEmpty(NewGroupName))
                    result = false;
                else
                {
                    IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                    if (enumerable.Count<IMService>() == 0)
                        result = false;
                    else
                    {
                        IEnumerable<CGroup> enumerable2 = enumerable.ElementAt(0).ServiceGroup.Where(x => x.GroupName.Trim().ToLower() == NewGroupName.Trim().ToLower());
                        // The duplicate check ignores case and surrounding spaces, so adding
                        // "friends " when "Friends" exists returns false.
                        if (enumerable2.Count<CGroup>() > 0)
                            result = false;
                        else
                        {
                            // The new group's ServiceName field is set from IMShortName, and the
                            // group starts unselected with an empty contact collection.
                            enumerable.ElementAt(0).ServiceGroup.Add(new CGroup
                            {
                                GroupName = NewGroupName,
                                IsSelected = false,
                                ServiceName = IMShortName,
                                Contacts = new ObservableCollectionEx<CContact>()
                            });
                            enumerable.ElementAt(0).ServiceGroup.OrderByDescending((CGroup x) => x.GroupName);
                            result = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Adds a copy of the contact to a group of the service, creating the group first when it
        /// is missing; when the group already has a contact of that name, the contact's data is
        /// passed to EditContact on that group and on every other group of the service.
        /// </summary>
        public void AddContactinGroup(string IM, string IMShortName, string GroupName, CContact contact)
        {
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    return;
                IEnumerable<CGroup> enumerable2 = enumerable.ElementAt(0).ServiceGroup.Where(x => x.GroupName.Trim().ToLower() == GroupName.Trim().ToLower());
                // When the group is missing and the name is blank, nothing is added and the method
                // ends without an error.
                if (enumerable2.Count<CGroup>() == 0)
                {
                    if (!string.IsNullOrEmpty(GroupName) && GroupName.Trim().Length != 0)
                    {
                        // After the group is created the method calls itself once; that call finds
                        // the new group and takes the add branch below.
                        this.AddGroupInIM(IM, IMShortName, GroupName);
                        // The copy carries GroupName set to the requested group, not the contact's
                        // own GroupName.
                        this.AddContactinGroup(IM, IMShortName, GroupName, new CContact
                        {
                            ContactName = contact.ContactName,
                            Blocked = contact.Blocked,
                            GroupName = GroupName,
                            Accepted = contact.Accepted,
                            CustID = contact.CustID,
                            Email = contact.Email,
                            IsSelected = contact.IsSelected,
                            NickName = contact.NickName,
                            S2KID = contact.S2KID,
                            Status = contact.Status,
                            IM = contact.IM,
                            ShowOffline = contact.ShowOffline
                        });
                        return;
                    }
                }
                else
                {
                    // Contact names are matched trimmed and lowercased, so "Bob " and "bob" count
                    // as the same contact.
                    int num = enumerable2.ElementAt(0).Contacts.Count((CContact x) => x.ContactName.Trim().ToLower() == contact.ContactName.Trim().ToLower());
                    if (num == 0)
                    {
                        // A field-by-field copy is stored, so later changes to the caller's
                        // contact object do not reach the stored one.
                        enumerable2.ElementAt(0).AddContact(new CContact
                        {
                            ContactName = contact.ContactName,
                            Blocked = contact.Blocked,
                            GroupName = GroupName,
                            Accepted = contact.Accepted,
                            CustID = contact.CustID,
                            Email = contact.Email,
                            IsSelected = contact.IsSelected,
                            NickName = contact.NickName,
                            S2KID = contact.S2KID,
                            Status = contact.Status,
                            IM = contact.IM,
                            ShowOffline = contact.ShowOffline
                        });
                    }
                    else
                    {
                        // The target group receives the caller's object as is, with whatever
                        // GroupName it carries.
                        enumerable2.ElementAt(0).EditContact(contact);
                        // Every other group of the same service receives a clone whose GroupName
                        // is that group's name, so the contact's details stay in step in each
                        // group that lists it.
                        IEnumerable<CGroup> source = from x in enumerable.ElementAt(0).ServiceGroup
                                                     where x.GroupName.Trim().ToLower() != GroupName.Trim().ToLower()
                                                     select x;
                        using (IEnumerator<CGroup> enumerator = source.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                CGroup current = enumerator.Current;
                                // Errors are caught per group so that one failing group does not
                                // stop the others from being updated.
                                try
                                {
                                    CContact contact2 = (CContact)contact.Clone();
                                    contact2.GroupName = current.GroupName;
                                    current.EditContact(contact2);
                                }
                                catch (Exception ex)
                                {
                                    RaiseErrorMessage(ex.ToString());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex2)
            {
                RaiseErrorMessage(ex2.ToString());
            }
        }
        /// <summary>
        /// Returns a new list of the group's contacts, or null when the service or group is
        /// missing; the CContact objects are the stored ones.
        /// </summary>
        public List<CContact> FetchContactsFromGroup(string IMShortName, string GroupName)
        {
            List<CContact> result;
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    result = null;
                else
                {
                    IEnumerable<CGroup> enumerable2 = enumerable.ElementAt(0).ServiceGroup.Where(x => x.GroupName.Trim().ToLower() == GroupName.Trim().ToLower());
                    if (enumerable2.Count<CGroup>() == 0)
                        result = null;
                    else
                        result = enumerable2.ElementAt(0).Contacts.ToList<CContact>();
                }
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
                result = null;
            }
            return result;
        }
        /// <summary>
        /// Removes only the first service matching the short name, together with its groups and
        /// contacts; a missing service is ignored.
        /// </summary>
        public void RemoveService(string IMShortName)
        {
            IEnumerable<IMService> enumerable;
            try
            {
                enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    return;
                this.lstServicegrp.Remove(enumerable.ElementAt(0));
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
            }
        }
        /// <summary>
        /// Looks up the full service name that AddContactinGroup needs, so editing a contact that
        /// is not in the group adds it, and a missing group is created.
        /// </summary>
        public void EditContactinGroup(string IMShortName, string GroupName, CContact contact)
        {
            try
            {
                // ElementAt(0) throws ArgumentOutOfRangeException when no service matches, so here
                // a missing service is reported through OnError instead of being ignored as in
                // most other methods.
                string iM = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower()).ElementAt(0).ServiceName;
                this.AddContactinGroup(iM, IMShortName, GroupName, contact);
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
            }
        }
        /// <summary>
        /// Removes the named contact from every group of the service, taking out the first matching
        /// entry in each group.
        /// </summary>
        public void RemoveContactinGroup(string IMShortName, string LoginName)
        {
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    return;
                // Count is read again on each pass, and groups are reached by index through
                // ElementAt on the service's group collection.
                for (int i = 0; i < enumerable.ElementAt(0).ServiceGroup.Count<CGroup>(); i++)
                {
                    try
                    {
                        IEnumerable<CContact> enumerable2 = from x in enumerable.ElementAt(0).ServiceGroup.ElementAt(i).Contacts
                                                            where x.ContactName.Trim().ToLower() == LoginName.Trim().ToLower()
                                                            select x;
                        if (enumerable2.Count<CContact>() > 0)
                            enumerable.ElementAt(0).ServiceGroup.ElementAt(i).RemoveContact(enumerable2.ElementAt(0));
                    }
                    catch (Exception value)
                    {
                        // A failure in one group is written to the console rather than raised
                        // through OnError, and the loop moves on to the next group.
                        Console.WriteLine(value);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
            }
        }
        /// <summary>
        /// Removes the contact from a single named group; a missing service or group returns
        /// without change.
        /// </summary>
        public void RemoveContactinGroup(string IMShortName, string GroupName, string LoginName)
        {
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    return;
                IEnumerable<CGroup> enumerable2 = enumerable.ElementAt(0).ServiceGroup.Where(x => x.GroupName.Trim().ToLower() == GroupName.Trim().ToLower());
                if (enumerable2.Count<CGroup>() == 0)
                    return;
                // First throws InvalidOperationException when the group has no such contact, which
                // the catch reports through OnError.
                enumerable2.ElementAt(0).RemoveContact(enumerable2.ElementAt(0).Contacts.Where(x => x.ContactName.Trim().ToLower() == LoginName.Trim().ToLower()).First<CContact>());
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
            }
        }
        /// <summary>
        /// Renames a group and sets the new name on each of its contacts; nothing happens when the
        /// service or the old group is missing.
        /// </summary>
        public void RenameGroup(string IMShortName, string OldGroupName, string NewGroupName)
        {
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    return;
                IEnumerable<CGroup> enumerable2 = enumerable.ElementAt(0).ServiceGroup.Where(x => x.GroupName.Trim().ToLower() == OldGroupName.Trim().ToLower());
                if (enumerable2.Count<CGroup>() == 0)
                    return;
                foreach (CContact current in enumerable2.ElementAt(0).Contacts)
                {
                    try
                    {
                        // Each contact's GroupName is changed before the group's own name, and
                        // each contact is passed to EditContact with its new group name; a failure
                        // on one contact is reported and the rest continue.
                        current.GroupName = NewGroupName;
                        enumerable2.ElementAt(0).EditContact(current);
                    }
                    catch (Exception ex)
                    {
                        RaiseErrorMessage(ex.ToString());
                    }
                }
                // The group itself is renamed last, after all its contacts.
                enumerable2.ElementAt(0).GroupName = NewGroupName;
            }
            catch (Exception ex2)
            {
                RaiseErrorMessage(ex2.ToString());
            }
        }
        /// <summary>
        /// Removes the first group matching the name, with its contacts, from the first matching
        /// service.
        /// </summary>
        public void RemoveGroup(string IMShortName, string GroupName)
        {
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    return;
                IEnumerable<CGroup> enumerable2 = enumerable.ElementAt(0).ServiceGroup.Where(x => x.GroupName.Trim().ToLower() == GroupName.Trim().ToLower());
                if (enumerable2.Count<CGroup>() == 0)
                    return;
                enumerable.ElementAt(0).ServiceGroup.Remove(enumerable2.ElementAt(0));
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
            }
        }
        /// <summary>
        /// Moves a contact by name from OldGroupName to NewGroupName within one service; nothing
        /// changes when the service or old group is missing, when the contact is already in the new
        /// group, or when the old group does not hold it.
        /// </summary>
        public void MoveContact(string IMShortName, string contact, string OldGroupName, string NewGroupName)
        {
            try
            {
                IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == IMShortName.Trim().ToLower());
                if (enumerable.Count<IMService>() == 0)
                    return;
                IEnumerable<CGroup> enumerable2 = enumerable.ElementAt(0).ServiceGroup.Where(x => x.GroupName.Trim().ToLower() == OldGroupName.Trim().ToLower());
                if (enumerable2.Count<CGroup>() == 0)
                    return;
                IEnumerable<CGroup> enumerable3 = enumerable.ElementAt(0).ServiceGroup.Where(x => x.GroupName.Trim().ToLower() == NewGroupName.Trim().ToLower());
                // ElementAt(0) throws ArgumentOutOfRangeException when no group matches
                // NewGroupName; the catch reports it, and unlike AddContactinGroup no group is
                // created.
                IEnumerable<CContact> enumerable4 = enumerable3.ElementAt(0).Contacts.Where(x => x.ContactName.Trim().ToLower() == contact.Trim().ToLower());
                if (enumerable4.Count<CContact>() > 0)
                    return;
                IEnumerable<CContact> enumerable5 = enumerable2.ElementAt(0).Contacts.Where(x => x.ContactName.Trim().ToLower() == contact.Trim().ToLower());
                if (enumerable5.Count<CContact>() > 0)
                {
                    // A clone is added to the new group before the original is removed from the
                    // old one, so if AddContact throws, the removal is skipped and the contact
                    // stays in its old group.
                    CContact contact2 = (CContact)enumerable5.ElementAt(0).Clone();
                    contact2.GroupName = NewGroupName;
                    enumerable3.ElementAt(0).AddContact(contact2);
                    enumerable2.ElementAt(0).RemoveContact(enumerable5.ElementAt(0));
                }
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
            }
        }
        /// <summary>
        /// Removes only the service whose trimmed, lowercased short name equals "sski"; all other
        /// services stay in the list. Like AddService, it runs under the list's monitor.
        /// </summary>
        public void ClearAllIMService()
        {
            try
            {
                bool flag = false;
                try
                {
                    System.Threading.Monitor.Enter(this.lstServicegrp, ref flag);
                    IEnumerable<IMService> enumerable = this.lstServicegrp.Where(x => x.ServiceShortName.Trim().ToLower() == "sski");
                    if (enumerable.Count<IMService>() == 0)
                        return;
                    this.lstServicegrp.Remove(enumerable.ElementAt(0));
                }
                finally
                {
                    if (flag)
                        System.Threading.Monitor.Exit(this.lstServicegrp);
                }
            }
            catch (Exception ex)
            {
                RaiseErrorMessage(ex.ToString());
            }
        }
        /// <summary>
        /// Created once by the static field initializer; Reference hands out this instance.
        /// </summary>
        private static ServiceData serviceData = new ServiceData();
        /// <summary>
        /// The field is public, so code outside this class can change the list directly; such
        /// changes skip the duplicate check in AddService, and the lookups here then take the first
        /// match.
        /// </summary>
        public ObservableCollectionEx<IMService> lstServicegrp = new ObservableCollectionEx<IMService>();
    }
}
