using System;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// A condition built in the condition builder: its name, the expression as typed (Title) and
    /// the expression in server format (Value).
    /// </summary>
    [Serializable]
    public class ConditionName
    {
        public string Name { get; set; }

        public string Title { get; set; }

        public string Value { get; set; }

        public bool IsSelected { get; set; }
    }
}
