using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// One stock idea of the research lists (all calls, updates, booked), as the 6340/6341/6342
    /// replies carry it. Two ideas with the same IdeaId are the same idea.
    /// </summary>
    [Serializable]
    public class ResearchStockIdea : INotifyPropertyChanged
    {
        /// <summary>The issue and status names the stock ideas screen lists for its filters; the 6340-6342 replies fill neither.</summary>
        public string IssueName { get; set; }
        public string StatusDisplay { get; set; }

        public string GetIssueName() { return IssueName; }

        public string GetStatusDisplay() { return StatusDisplay; }

        private float cmp;
        private float percentProfitLoss;

        public bool IsParsed { get; set; }
        public string IdeaId { get; set; }
        public string PublishDate { get; set; }
        public string CallDate { get; set; }
        public string Exchange { get; set; }
        public string ExchangeName { get; set; }
        public string Idea_Exchange { get; set; }
        public string SecurityId { get; set; }
        public string Symbol { get; set; }
        public string Scrip { get; set; }
        public string ScripName { get; set; }
        public string Script_Code { get; set; }
        public string CompanyName { get; set; }
        public string InstrumentID { get; set; }
        public string Token { get; set; }
        public string TokenNo { get; set; }
        public string TTiger_Token { get; set; }
        public int UPSymbols { get; set; }
        public int DownSymbols { get; set; }
        public float BookedProfitLoss { get; set; }

        public float CMP
        {
            get { return cmp; }
            set { cmp = value; NotifyPropertyChanged("CMP"); }
        }

        public float PercentProfitLoss
        {
            get { return percentProfitLoss; }
            set { percentProfitLoss = value; NotifyPropertyChanged("PercentProfitLoss"); }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public override bool Equals(object obj)
        {
            ResearchStockIdea other = obj as ResearchStockIdea;
            return other != null && (IdeaId == null ? ReferenceEquals(this, other) : IdeaId == other.IdeaId);
        }

        public override int GetHashCode()
        {
            return IdeaId == null ? base.GetHashCode() : IdeaId.GetHashCode();
        }
    }
}
