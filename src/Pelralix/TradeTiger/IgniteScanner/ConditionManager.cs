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
        /// <summary>The Gann high-low and trend plottings (their Parameters say which), which join a Gann left study's operands.</summary>
        public static ObservableCollection<Study> LstGannHiLowStudy = new ObservableCollection<Study>();
        /// <summary>The studies the Inside operator takes (an entry named All lets the left operand's list offer High).</summary>
        public static ObservableCollection<Study> LstInsideOperatorStudy = new ObservableCollection<Study>();
        /// <summary>The studies a cross-over condition does not take (the scan's add-row and save refuse them there).</summary>
        public static ObservableCollection<Study> LstCrossOverRestrictedStudy = new ObservableCollection<Study>();
    }

    /// <summary>
    /// The operands the left study's dropdown offers: rebuilt from GeneralList each time it opens
    /// (ScannerConditionDetWnd.LoadLeftOperands).
    /// </summary>
    public static class ConditionEngine
    {
        public static ObservableCollection<Study> OperatorList = new ObservableCollection<Study>();
    }

    /// <summary>The kinds of a Gann study's plotting (Study.Parameters), each valued by its name.</summary>
    public static class General
    {
        public const string GannPlotting = "GannPlotting";
        public const string TrendPlotting = "TrendPlotting";
    }

    /// <summary>Short names a scrip field holds when it has none.</summary>
    public static class StockShortName
    {
        public const string NA = "NA";
    }
}
