using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Threading;

namespace Pelralix.Chat
{
    /// <summary>
    /// In context of WPF: This is a specilaized ObservableCollection, whose CollectionChanged 
    /// event will fire in the UI thread. It is always a good practice to fire events in 
    /// the view model in the UI thread, because more often than not they lead to UI modifications 
    /// </summary>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Handlers subscribe to this event, so OnCollectionChanged below can reach them one at a
        /// time.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Marks the collection busy while handlers that are called directly run.
            using (BlockReentrancy())
            {
                try
                {
                    // A local copy keeps the null check and the invocation on the same delegate
                    // even if a handler is removed meanwhile.
                    NotifyCollectionChangedEventHandler eh = CollectionChanged;
                    if (eh != null)
                    {
                        System.Delegate[] dels = eh.GetInvocationList();
                        foreach (System.Delegate del in dels)
                        {
                            // Each handler gets its own try, so one that throws does not stop the
                            // rest.
                            try
                            {
                                // Only handlers on a DispatcherObject are marshalled; static
                                // handlers and other targets run on the calling thread.
                                DispatcherObject dispatcherObject = del.Target as DispatcherObject;
                                if (dispatcherObject != null && dispatcherObject.CheckAccess() == false)
                                {
                                    // The handler is queued and runs after this method returns, so
                                    // exceptions it throws are not caught here. It gets Reset, as
                                    // the collection may have changed again by the time it runs.
                                    dispatcherObject.Dispatcher.BeginInvoke(
                                        DispatcherPriority.DataBind, 
                                        del, 
                                        this, 
                                        new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                                }
                                else
                                    (del as NotifyCollectionChangedEventHandler)(this, e);

                            }
                            catch (Exception exx)
                            {
                                String x = exx.ToString();
                                Console.WriteLine(x);

                            }
                        }
                    }    
                }
                catch (Exception exc)
                {
                    String x = exc.ToString();
                    Console.WriteLine(x);
                }

            }
        }

    }
}
