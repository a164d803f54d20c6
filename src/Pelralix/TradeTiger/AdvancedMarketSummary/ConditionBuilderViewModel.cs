using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// What the condition builder offers and edits: its parameter, operator and logical-operator
    /// buttons and the expression being typed. The operator list holds every symbol the tokenizer
    /// splits on (brackets and logical operators too).
    /// </summary>
    public class ConditionBuilderViewModel : INotifyPropertyChanged
    {
        private readonly ObservableCollection<ConditionName> conditions;
        private string conditionExpression;

        public ConditionBuilderViewModel(ObservableCollection<ConditionName> conditions)
        {
            this.conditions = conditions;
        }

        public List<string> ParameterList { get; } = new List<string>
        {
            GlobalConstants._ABS, GlobalConstants._CLOSE, GlobalConstants._PER, GlobalConstants._VOL,
            GlobalConstants._ABSViceVersa, GlobalConstants._CLOSEViceVersa, GlobalConstants._PERViceVersa, GlobalConstants._VOLViceVersa
        };

        public List<string> OperatorList { get; } = new List<string>
        {
            GlobalConstants.sOpenBracket, GlobalConstants.sClosedBracket,
            GlobalConstants.Plus, GlobalConstants.Dash, GlobalConstants.Multiply, GlobalConstants.Divide,
            GlobalConstants.Greater, GlobalConstants.GreaterEqual, GlobalConstants.Less, GlobalConstants.LessEqual,
            GlobalConstants.NotEqual, GlobalConstants.Equal, GlobalConstants.sAnd, GlobalConstants.sOr
        };

        public List<string> LogicalOperatorList { get; } = new List<string> { GlobalConstants.sAnd, GlobalConstants.sOr };

        public string ConditionExpression
        {
            get { return this.conditionExpression; }
            set
            {
                this.conditionExpression = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("ConditionExpression"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
