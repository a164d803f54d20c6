/*
 * Groups a short and a full status string in one plain object that has no validation and no change
 * notification, so a bound view would not refresh after a set; both strings stay null until
 * assigned.
 */
namespace Pelralix.TradeTiger.Research
{
    public class CloseStatus
    {
        private string shortstatus;
        private string status;
        public CloseStatus()
        {
        }
        public string ShortStatus
        {
            get
            {
                return this.shortstatus;
            }

            set
            {
                this.shortstatus = value;
            }
        }
        public string Status
        {
            get
            {
                return this.status;
            }

            set
            {
                this.status = value;
            }
        }
    }

}
