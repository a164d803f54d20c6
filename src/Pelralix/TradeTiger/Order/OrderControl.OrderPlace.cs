using System.ComponentModel;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Members of OrderControl that its other members reach (the constructor's IncreDisQty setter).
    /// </summary>
    public partial class OrderControl
    {
        /// <summary>
        /// Event PropertyChanged raises and notifies UI for Propery changes in the View Model
        /// </summary>
        /// <param name="info">property name which got changed</param>
        private void RaisePropertyChanged(string info)
        {
            // The null check avoids invoking an event that has no subscribers. The same pattern is
            // used for every Raise helper below.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }
}
