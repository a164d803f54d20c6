using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// The scanner's shared lists of operands and operators that conditions look their names up in.
    /// </summary>
    public static class ConditionManager
    {
        /// <summary>Studies a condition's left operand is chosen from.</summary>
        public static ObservableCollection<Study> ConditionList = new ObservableCollection<Study>();
        /// <summary>Studies a condition's right operand is chosen from.</summary>
        public static ObservableCollection<Study> GeneralList = new ObservableCollection<Study>();
        /// <summary>The operands the right-operand editor offers for the study picked on the left: rebuilt from GeneralList
        /// as the left study changes (the scanner window clears it, adds the operands that fit and removes those that do not).</summary>
        public static ObservableCollection<Study> FilteredOperands = new ObservableCollection<Study>();
        /// <summary>Operator names a condition offers (the names of ComparisionOperator).</summary>
        public static List<string> ComparisionOperator = Enum.GetNames(typeof(ComparisionOperator)).ToList();
        /// <summary>Operator names offered when the left operand is a PE band (its band number is compared).</summary>
        public static List<string> ComparisionOperatorForPEBand = new List<string> { IgniteScanner.ComparisionOperator.Equal.ToString(), IgniteScanner.ComparisionOperator.NotEqual.ToString() };
    }

    /// <summary>Short names a scrip field holds when it has none.</summary>
    public static class StockShortName
    {
        public const string NA = "NA";
    }
}
