/*
 * Records a chart interval change. The parameterless constructor fixes the transaction code to
 * 10808, and ToString joins the five fields in declaration order, each followed by a pipe.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATChangeInterval : UATHeader
    {
        public string Exchange;
        public string ScripName;
        public string ChartInvokFrom;
        public string Interval;
        public int NoOfDays;

        public UATChangeInterval()
            : base()
        {
            this.TranCode = 10808;
        }
        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();

            // Example: Exchange "E1", ScripName "S1", ChartInvokFrom "C", Interval "5" and
            // NoOfDays 10 give "E1|S1|C|5|10|". A null string writes nothing, but its pipe still
            // appears, so field positions stay fixed.
            SB.Append(Exchange).Append("|").Append(ScripName).Append("|").Append(ChartInvokFrom).Append("|").Append(Interval)
                .Append("|").Append(NoOfDays).Append("|");
            return SB.ToString();
        }

    }

}
