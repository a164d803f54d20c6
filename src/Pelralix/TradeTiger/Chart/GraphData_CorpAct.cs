/*
 * Bundles six text values into one struct, set by the constructor and read or replaced through
 * matching properties. Every value, including the date and the quantities, is held as a raw string
 * with no parsing or checking, so callers must convert them. Being a struct, it is copied on
 * assignment, and setting a property on a copy leaves the original unchanged;
 * default(GraphData_CorpAct) has all six values null.
 */
namespace Pelralix.TradeTiger.Chart
{
    public struct GraphData_CorpAct
    {
        private string caType;
        private string caDate;
        private string newQty;
        private string oldQty;
        private string premium;
        private string factor;

        /// <summary>
        /// It takes the values in field order and stores them unchecked, so a null argument stays
        /// null.
        /// </summary>
        public GraphData_CorpAct(string caType, string caDate, string newQty, string oldQty, string premium, string factor)
        {
            this.caType = caType;
            this.caDate = caDate;
            this.newQty = newQty;
            this.oldQty = oldQty;
            this.premium = premium;
            this.factor = factor;
        }

        /// <summary>
        /// Every setter is a plain assignment with no validation, so any string, including null,
        /// can replace a value after construction.
        /// </summary>
        public string CAType
        {
            get
            {
                return this.caType;
            }
            set
            {
                this.caType = value;
            }
        }

        public string CADate
        {
            get
            {
                return this.caDate;
            }
            set
            {
                this.caDate = value;
            }
        }

        public string NewQty
        {
            get
            {
                return this.newQty;
            }
            set
            {
                this.newQty = value;
            }
        }

        public string OldQty
        {
            get
            {
                return this.oldQty;
            }
            set
            {
                this.oldQty = value;
            }
        }

        public string Premium
        {
            get
            {
                return this.premium;
            }
            set
            {
                this.premium = value;
            }
        }

        public string Factor
        {
            get
            {
                return this.factor;
            }
            set
            {
                this.factor = value;
            }
        }
    }
}
