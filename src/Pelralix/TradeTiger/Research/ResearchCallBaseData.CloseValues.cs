namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The leg's targets, lots and close values that UpdateCloseResearchCall's submit reads and writes back,
    /// and the selection flags the research watch's close-call menu reads.
    /// </summary>
    public partial class ResearchCallBaseData
    {
        /// <summary>The stored first target (the update grid shows it in its T2Live column).</summary>
        public string T1Percent { get; set; }
        /// <summary>The stored second target (shown in T2Hit).</summary>
        public string T2Percent { get; set; }
        /// <summary>The stored third target (shown in T3Live).</summary>
        public string T3Percent { get; set; }
        /// <summary>The lots already taken as partial profit.</summary>
        public string PartialLots { get; set; }
        /// <summary>The lots the call offers for partial profit; PartialProfitLots - PartialLots are still available.</summary>
        public string PartialProfitLots { get; set; }
        /// <summary>The lots of the partial close the submit records.</summary>
        public string PartialLotsQuantity { get; set; }
        /// <summary>The price at which the submit closed the leg.</summary>
        public double ClosePrice { get; set; }
        /// <summary>The edited first target the submit writes back.</summary>
        public string T1Min { get; set; }
        /// <summary>The edited second target the submit writes back.</summary>
        public string T2Min { get; set; }
        /// <summary>The edited third target the submit writes back.</summary>
        public string T3Min { get; set; }
        /// <summary>The leg's lot size, as the text of a number.</summary>
        public string VolumeSetup { get; set; }

        /// <summary>The leg's row is ticked in the research watch's grid.</summary>
        public bool IsSelected { get; set; }
        /// <summary>The leg was ticked when the close was asked (the research watch copies IsSelected into it).</summary>
        public bool IsClicked { get; set; }

        /// <summary>
        /// Sets the leg's status to the given status code (Constants.AWFT, Constants.WTSP ...).
        /// </summary>
        public void ChangeStatus(string status)
        {
            CallStatus = status;
        }
    }
}
