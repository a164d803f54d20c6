/*
 * View model for a call-entry form. The constructor creates the new XltOptCall being edited and
 * fills fixed lists of action and square-off choices. The strategy, status, outlook and trend
 * lookup lists are fetched from XltOptBusinessObjects.Reference each time their getter is read, so
 * every read can return a different collection. The isNewCall flag passed to the constructor
 * decides which status list is fetched.
 */
using System.Windows;
using Pelralix.TradeTiger.Global;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.XltOption
{
    public class XltOptCallGenerationVM : Notifier
    {
        private XltOptCall xltOptNewCall;

        /// <summary>
        /// Raises no change notification, so a binding sees a replacement call object only when it
        /// reads this property again.
        /// </summary>
        public XltOptCall XltOptNewCall
        {
            get { return xltOptNewCall; }
            set { xltOptNewCall = value; }
        }

        ObservableCollection<XltOptionsCore> xltoptStrategyType;

        public ObservableCollection<XltOptionsCore> XltoptStrategyType
        {
            // Each read asks for a fresh collection and does not reuse the backing field.
            get { return XltOptBusinessObjects.Reference.GetXltOptCoreData(XltOptCoreType.Strategy,true); }
            set { NotifyPropertyChanged("XltoptStrategyType", ref xltoptStrategyType, value); }
        }

        ObservableCollection<XltOptionsCore> xltoptStatus;
        public ObservableCollection<XltOptionsCore> XltoptStatus
        {
            get
            {
               // New calls get their own status list; any other call gets the general status list
               // for the same category.
               return this.isNewCall ? XltOptBusinessObjects.Reference.GetXltOptCoreData_StatusForNewCall(XltOptCoreType.Status, true) : XltOptBusinessObjects.Reference.GetXltOptCoreData(XltOptCoreType.Status,true);
            }
            set { NotifyPropertyChanged("XltoptStatus", ref xltoptStatus, value); }
        }

        ObservableCollection<XltOptionsCore> xltoptOutlook;

        public ObservableCollection<XltOptionsCore> XltoptOutlook
        {
            get { return XltOptBusinessObjects.Reference.GetXltOptCoreData(XltOptCoreType.Outlook,true);}
            set { NotifyPropertyChanged("XltoptOutlook", ref xltoptOutlook, value); }
        }
        ObservableCollection<XltOptionsCore> xltoptTrend;

        public ObservableCollection<XltOptionsCore> XltoptTrend
        {
            get { return XltOptBusinessObjects.Reference.GetXltOptCoreData(XltOptCoreType.Trend,true); }
            set { NotifyPropertyChanged("XltoptTrend", ref xltoptTrend, value); }
        }

       

        /// <summary>
        /// Set only in the constructor and read only by XltoptStatus.
        /// </summary>
        private bool isNewCall;

        List<string> actionType;

        /// <summary>
        /// A plain List raises no collection events. Items added after a view has bound to it will
        /// not appear until the property is read again.
        /// </summary>
        public List<string> ActionType
        {
            get { return actionType; }
            set { NotifyPropertyChanged("ActionType", ref actionType, value); }
        }

        List<string> sqOffStatus;

        public List<string> SqOffStatus
        {
            get { return sqOffStatus; }
            set { NotifyPropertyChanged("SqOffStatus", ref sqOffStatus, value); }
        }

        /// <summary>
        /// The items are added after the setters have already raised their notification. The view
        /// still sees them because nothing can have bound to this object while it is being
        /// constructed.
        /// </summary>
        public XltOptCallGenerationVM(bool isNewCall)
        {

            XltOptNewCall = new XltOptCall(true);
            this.isNewCall = isNewCall;

            ActionType = new List<string>();
            ActionType.Add("BUY");
            ActionType.Add("SELL");

            SqOffStatus = new List<string>();
            SqOffStatus.Add("SL-I-BOOK");
            SqOffStatus.Add("TP-I-BOOK");
        }
    }
}
