/*
 * Holds the fields of a scanner search as unchecked get/set properties. Strings default to null
 * and the two float bounds to 0, and every value is stored as given.
 */
namespace A
{
    internal class ScannerSearchParameters
    {
        public ScannerSearchParameters()
        {
        }

        private string exch;
        public string Exch
        {
            get { return this.exch; }
            set { exch = value; }
        }

        private string conditionName;
        public string ConditionName
        {
            get { return conditionName; }
            set { conditionName = value; }
        }

        private string index;
        public string Index
        {
            get { return index; }
            set { index = value; }
        }

        private string timeFrame;
        public string TimeFrame
        {
            get { return timeFrame; }
            set { timeFrame = value; }
        }

        /// <summary>
        /// Percentage is kept as a string, so it is never parsed or range-checked here.
        /// </summary>
        private string percentage;
        public string Percentage
        {
            get { return percentage; }
            set { percentage = value; }
        }

        /// <summary>
        /// StartValue and EndValue are separate floats; nothing checks that StartValue is not above
        /// EndValue.
        /// </summary>
        private float startValue;
        public float StartValue
        {
            get { return startValue; }
            set { startValue = value; }
        }

        private float endValue;
        public float EndValue
        {
            get { return endValue; }
            set { endValue = value; }
        }
    }
}
