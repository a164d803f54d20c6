/*
 * Holds one UserDefResponse row as plain get/set properties over private fields, pairing a period
 * and scrip name with old and new decimal values and a PerChange figure, with nothing computed or
 * checked.
 */
namespace Pelralix.TradeTiger.RelativeStrength
{
    public class UserDefResponse
    {
        private string periodName;
        private string scripName;
        private decimal oldValue;
        private decimal newValue;
        /// <summary>
        /// Kept as double while OldValue and NewValue are decimal, so deriving it from them needs
        /// an explicit cast, and nothing here keeps the three consistent.
        /// </summary>
        private double perChange;

        public string PeriodName
        {
            get { return periodName; }
            set { periodName = value; }
        }
        public string ScripName
        {
            get { return scripName; }
            set { scripName = value; }
        }
        public decimal OldValue
        {
            get { return oldValue; }
            set { oldValue = value; }
        }
        public decimal NewValue
        {
            get { return newValue; }
            set { newValue = value; }
        }
        public double PerChange
        {
            get { return perChange; }
            set { perChange = value; }
        }
    }
}
