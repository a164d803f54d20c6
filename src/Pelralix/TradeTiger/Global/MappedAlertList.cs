using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Global {
    /// <summary>
    /// Alert row for list binding. Only Price, IsTriggered and TriggeredDate raise PropertyChanged;
    /// ToolCondition and TimeFrame changes are not announced.
    /// </summary>
    [Serializable]
    public class MappedAlertList : INotifyPropertyChanged {
        public string toolCondition;
        string timeFrame;
        string price;
        public bool isTriggered;
        DateTime? triggeredDate;
        public MappedAlertList(string toolCondition, string timeFrame, string price, bool isTriggered, DateTime? triggeredDate) {
            this.toolCondition = toolCondition;
            this.timeFrame = timeFrame;
            this.price = price;
            this.isTriggered = isTriggered;
            // The triggered date is kept only for a triggered alert; otherwise it stays null
            // whatever was passed.
            if (isTriggered) {
                this.triggeredDate = triggeredDate;
            }
        }

        public string ToolCondition {
            get { return toolCondition; }
            set {
                toolCondition = value;
            }
        }

        public string TimeFrame {
            get { return timeFrame; }
            set {
                timeFrame = value;
            }
        }

        public string Price {
            get { return price; }
            set {
                price = value;
                NotifyPropertyChanged("Price");
            }
        }

        public bool IsTriggered {
            get { return isTriggered; }
            set {
                isTriggered = value;
                NotifyPropertyChanged("IsTriggered");
            }
        }

        public DateTime? TriggeredDate {
            get { return triggeredDate; }
            set {
                triggeredDate = value;
                NotifyPropertyChanged("TriggeredDate");
            }
        }
        /// <summary>
        /// Subscribers are usually UI handlers, so the event is left out of binary serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        void NotifyPropertyChanged(String info) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
