using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// <see cref="Notifier"/> has all the methods common to oviously all those
    /// classes that derive from this and need to have their properties
    /// fire PropertyChanged events.
    /// </summary>
    [Serializable]
    public abstract class Notifier : INotifyPropertyChanged
    {
        /// <summary>
        /// <see cref="PropertyChanged"/> event to be fired whenever property changes
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The empty handler keeps PropertyChanged non-null for constructed objects. The event
        /// field is NonSerialized, and binary deserialization does not run this constructor, so it
        /// can be null on deserialized objects. The null checks below cover that case.
        /// </summary>
        protected Notifier()
        {
            this.PropertyChanged += (e, i) => { };
        }

        /// <summary>
        /// This method is meant for all those that have their properties not backed by any other member object
        /// This method then fires the PropertyChanged event if and only if the existing value
        /// is different from the proposed one.
        /// </summary>
        protected void NotifyPropertyChanged<T>(string propertyName, ref T member, T value)
        {
            // Only the very same instance counts as unchanged. An equal but separate string, or
            // any value-type argument (boxed separately), is assigned and raises the event.
            if (ReferenceEquals(member, value))
            {
                return;
            }

            // Assigned before raising, so handlers reading the property already see the new value.
            member = value;
            if (PropertyChanged != null)
            {                                     
                //Fire the Event                                                 
                  PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }           
        }

        /// <summary>
        /// This method is meant for all those that have their properties backed by a member of type class
        /// This method simply raises PropertyChanged event
        /// If you are supplying the member object from class which means you are raising this event everytime already consider to have change in properties
        /// For eg., MemberObject.RiskProfit = something, Then MemberObject.RiskProfit = something changed even that what is supplied is same.
        /// Makesure to raise the event only when needed.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                //Fire the Event                                                 

                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }  
        }
    }
}
