using System.ComponentModel;

namespace Pelralix.TradeTiger.StrategyRepository.Models
{
    /// <summary>
    /// One product's row of the ATC updates panel: its title and the counts of new and updated calls.
    /// </summary>
    public class ATCDisplay : INotifyPropertyChanged
    {
        private int newCalls;
        private int updatedCalls;

        public event PropertyChangedEventHandler PropertyChanged;

        public int ProductId { get; set; }
        public string Title { get; set; }

        public int NewCalls
        {
            get { return newCalls; }
            set { newCalls = value; OnPropertyChanged("NewCalls"); }
        }

        public int UpdatedCalls
        {
            get { return updatedCalls; }
            set { updatedCalls = value; OnPropertyChanged("UpdatedCalls"); }
        }

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
