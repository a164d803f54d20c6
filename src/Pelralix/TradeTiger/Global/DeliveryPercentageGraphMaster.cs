/*
 * Serializable record of four text values for one delivery percentage graph point, each a string
 * property over a private field with no parsing or checks.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Field-based serializers store the private field names, so renaming a field changes the
    /// serialized form.
    /// </summary>
    [Serializable]
    public class DeliveryPercentageGraphMaster

    {

        //Date - Time - Deliverable Quantity -  Percentage
        string date;

        public string DATE
        {
            get { return date; }
            set { date = value; }
        }
        string time;

        public string TIME
        {
            get { return time; }
            set { time = value; }
        }
        string deliverableQuantity;

        public string DeliverableQuantity
        {
            get { return deliverableQuantity; }
            set { deliverableQuantity = value; }
        }
        string percentage;

        public string Percentage
        {
            get { return percentage; }
            set { percentage = value; }
        }
    }
}
