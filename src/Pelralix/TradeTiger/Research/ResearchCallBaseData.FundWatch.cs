namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchCallBaseData
    {
        /// <summary>
        /// The leg's status as it stands, which the fund watch puts back on each leg before it hands a call on to be
        /// closed: the leg's CallStatus (nothing keeps another copy of it).
        /// </summary>
        public string BackUpResearchStatus
        {
            get { return CallStatus; }
        }
    }
}
