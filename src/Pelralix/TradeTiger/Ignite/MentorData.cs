namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>One stored performance row of a trade call request (Req_Id is its yyyyMMdd date), kept by MentorModel.</summary>
    public class MentorData
    {
        public int Req_Id { get; set; }
        public string Trade_Type { get; set; }
        public int NoOfRequest { get; set; }
        public int NoOfProfit { get; set; }
        public int NoOfLoss { get; set; }
        public double ProfitOrLossRs { get; set; }
        public double ProfitOrLossPer { get; set; }
        public int Wins { get; set; }
    }

    /// <summary>MentorData rows of one trade type summed over the dates held (dd/MM/yyyy).</summary>
    public class SummaryMentorData
    {
        public string Mentor_Name { get; set; }
        public string Date_From { get; set; }
        public string Date_To { get; set; }
        public int NoOfRequest { get; set; }
        public int NoOfProfit { get; set; }
        public int NoOfLoss { get; set; }
        public double ProfitOrLossRs { get; set; }
        public double ProfitOrLossPer { get; set; }
        public int Wins { get; set; }
    }
}
