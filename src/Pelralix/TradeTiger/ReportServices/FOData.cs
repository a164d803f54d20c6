/*
 * Groups three arrays of report rows as public fields, each null until assigned.
 */
using System.Web;

namespace Pelralix.TradeTiger.ReportServices
{
    public class FOData
    {
        public NotifyRM[] NotifyRM;
        public FOTurnOver[] TurnoverDetails;
        public Rank[] Rank;
    }
}
