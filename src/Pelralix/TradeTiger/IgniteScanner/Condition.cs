/*
 * Models one scanner condition: a left study, a comparison operator and a right study, each
 * mirrored by a string that a bound grid reads and writes and that raises change notifications.
 * The name getters keep the Study references and the cached names in step, finding a missing Study
 * again by name in the ConditionManager lists. Which operators a condition offers depends on its
 * left study: PE band studies get ConditionManager.ComparisionOperatorForPEBand and the rest get
 * ConditionManager.ComparisionOperator. The copy constructor builds ConditionCollection's edit
 * snapshots and shares the Study instances rather than copying them.
 */
using System;
using System.Linq;
using Pelralix.TradeTiger.Indicators;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.ComponentModel;
namespace Pelralix.TradeTiger.IgniteScanner
{
    [Serializable]
    public class Condition : INotifyPropertyChanged
    {
        /// <summary>
        /// Kept out of serialization so subscribers are not saved with the condition; after
        /// deserialization it stays null until a subscriber is added, which is why PropertyChange
        /// checks it.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _myPropertyChangedHandler = null;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                this._myPropertyChangedHandler += value;
            }
            remove
            {
                this._myPropertyChangedHandler -= value;
            }
        }
        /// <summary>
        /// Cached left study name; it outlives a null LeftOperand and is the key used to find the
        /// study again.
        /// </summary>
        private String leftOperandValue;
        public Study LeftOperand { get; set; }
        public string DisplayName { get; set; }
        /// <summary>The condition's name before an edit (the scanner window's add-row copies the title into it).</summary>
        public string TempConditionName { get; set; }
        /// <summary>Titles the condition (DisplayName) with its left operand, operator and right operand.</summary>
        public void SetConditionTitle()
        {
            // Reading the three values can rebind LeftOperand and RightOperand by name as a side
            // effect.
            DisplayName = LeftOperandValue + " " + OperatorValue + " " + RightOperandValue;
        }
        public string Value { get; set; }
        public object CdnExp { get; set; }
        /// <summary>
        /// The setter discards its value, so the name only ever comes from LeftOperand. With a
        /// LeftOperand the getter refreshes the cache from it; without one it rebinds LeftOperand
        /// to the ConditionManager.ConditionList entry of the cached name and still returns that
        /// name, which is null if none was ever cached.
        /// </summary>
        public String LeftOperandValue
        {
            get
            {

                if (LeftOperand != null)
                {
                    leftOperandValue = LeftOperand.DisplayName;
                    return leftOperandValue;
                }
                else
                {
                    LeftOperand = ConditionManager.ConditionList.FirstOrDefault(a => a.DisplayName == leftOperandValue);
                    return leftOperandValue;
                }
            }
            set
            {
            }
        }
        private ComparisionOperator oOperator;
        public ComparisionOperator Operator
        {
            get
            {
                return oOperator;
            }
            set
            {
                // Keeps OperatorNew as the enum member's name, the form the copy constructor
                // parses back with Enum.Parse.
                oOperator = value;
                OperatorNew = oOperator.ToString();
                PropertyChange("OperatorNew");
            }
        }
        public ObservableCollection<String> filteredComparisionOperator;
        private String oOperatorNew;
        public String OperatorNew
        {

            get
            {
                return oOperatorNew;
            }
            set
            {
                oOperatorNew = value;
                PropertyChange("OperatorNew");
            }
        }
        private bool isOperatorEnabled;
        public bool IsOperatorEnabled
        {
            get
            {
                return isOperatorEnabled;
            }
            set
            {
                isOperatorEnabled = value;
                PropertyChange("IsOperatorEnabled");
            }
        }
        private string operatorValue;
        public string OperatorValue
        {
            get
            {
                // Falls back to OperatorNew only while unset; once filled, later Operator changes
                // no longer reach it unless OperatorValue is assigned.
                if (operatorValue == null)
                {
                    operatorValue = OperatorNew;

                }
                return operatorValue;
            }
            set
            {
                operatorValue = value;
                PropertyChange("OperatorValue");
            }
        }
        private Study rightOperand;
        public Study RightOperand
        {
            get { return rightOperand; }
            set
            {
                // Null is ignored, so the reference cannot be cleared here; clearing goes through
                // RightOperandValue = string.Empty, which assigns an empty-named Study.
                if (value != null)
                {
                    rightOperand = value;
                    PropertyChange("RightOperand");
                }
            }
        }

        private String rightOperandValue;

        public String RightOperandValue
        {
            get
            {
                // Three cases: a RightOperand supplies the name; a cached name without one rebinds
                // RightOperand, as a new Study for names in ScannerConstant.go or else the
                // ConditionManager.GeneralList entry of that name, which may be none; with
                // neither, the empty string is returned.
                if (RightOperand != null)
                {
                    rightOperandValue = RightOperand.DisplayName;
                    return rightOperandValue;
                }
                if (!string.IsNullOrEmpty(rightOperandValue))
                {
                    if (ScannerConstant.go.Contains(rightOperandValue))
                        RightOperand = new Study { DisplayName = rightOperandValue };
                    else
                        RightOperand = ConditionManager.GeneralList.FirstOrDefault(a => a.DisplayName == rightOperandValue);
                    return rightOperandValue;
                }
                return string.Empty;
            }
            set
            {
                // The implicit string conversion makes RightOperand an empty-named Study, not
                // null.
                if (value == String.Empty)
                {
                    rightOperandValue = String.Empty;
                    RightOperand = string.Empty;
                    PropertyChange("RightOperandValue");
                }
                else if (value != null || (value != null && ScannerConstant.go.Contains(value)))
                {
                    // Null and StockShortName.NA change nothing and raise nothing; with no
                    // RightOperand only the name is stored, and the getter resolves the Study from
                    // it later.
                    if (value != StockShortName.NA)
                    {
                        rightOperandValue = value;
                        // A Study from GeneralList is replaced by a new one holding a new name; any
                        // other Study is renamed, so another condition holding the same instance
                        // sees the new name.
                        if (RightOperand != null && RightOperand.DisplayName != value && ConditionManager.GeneralList.Contains(RightOperand)) RightOperand = new Study { DisplayName = value };
                        else if (RightOperand != null) RightOperand.DisplayName = value;
                        PropertyChange("RightOperandValue");

                    }
                }



            }
        }
        public ObservableCollection<String> FilteredComparisionOperator
        {
            get
            {
                if (filteredComparisionOperator == null)
                {
                    filteredComparisionOperator = new ObservableCollection<string>(ConditionManager.ComparisionOperator);
                }
                return filteredComparisionOperator;
            }
            set
            {
                filteredComparisionOperator = value;
                PropertyChange("FilteredComparisionOperator");
            }
        }

        public Condition()
        {
            // A no-op subscriber keeps the handler non-null on any constructed condition.
            _myPropertyChangedHandler = new PropertyChangedEventHandler(delegate { });
            isOperatorEnabled = true;
            filteredComparisionOperator = new ObservableCollection<string>(ConditionManager.ComparisionOperator);
            // The setter swaps in an empty list, so a new condition offers no operators until
            // FillGridConditionOperators runs.
            FilteredComparisionOperator = new ObservableCollection<string>();
            // The static ConditionList holds one shared handler that keeps no reference to any
            // Condition.
            ConditionManager.ConditionList.CollectionChanged -= new NotifyCollectionChangedEventHandler(SharedConditionListChanged);
            ConditionManager.ConditionList.CollectionChanged += new NotifyCollectionChangedEventHandler(SharedConditionListChanged);
        }

        private static void SharedConditionListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        void ConditionList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

        }


        /// <summary>
        /// Operator is assigned after OperatorNew, so OperatorNew ends as the operator's enum name;
        /// rightOperandValue is read through the source's getter, which can rebind the source's
        /// RightOperand.
        /// </summary>
        public Condition(Condition previousCondition)
        {
            _myPropertyChangedHandler = new PropertyChangedEventHandler(delegate { });
            isOperatorEnabled = true;
            filteredComparisionOperator = new ObservableCollection<string>(ConditionManager.ComparisionOperator);
            this.OperatorValue = previousCondition.OperatorValue;
            this.OperatorNew = previousCondition.OperatorNew;
            this.LeftOperand = previousCondition.LeftOperand;
            this.RightOperand = previousCondition.RightOperand;
            Operator = previousCondition.Operator;
            rightOperandValue = previousCondition.RightOperandValue;


            ComparisionOperator compare = this.Operator;
            if (compare.ToString() == this.OperatorNew)
            {

                this.Operator = (ComparisionOperator)Enum.Parse(typeof(ComparisionOperator), this.OperatorNew);
            }

            // Unlike the default constructor, this fills the operator list at once, chosen by the
            // source's left study; with no left study the general list is used.
            FilteredComparisionOperator.Clear();
            if (previousCondition.LeftOperand != null)
            {
                if (previousCondition.LeftOperand.studyType == StudyType.PeBand)
                {
                    // RightOperand is the source's own instance, so renaming it to its Interval,
                    // e.g. 20 becoming "20", renames the source's right study too.
                    this.RightOperand.DisplayName = previousCondition.RightOperand.Interval.ToString();
                    foreach (var item in ConditionManager.ComparisionOperatorForPEBand)
                    {
                        FilteredComparisionOperator.Add(item);
                    }
                }
                else
                {
                    foreach (var item in ConditionManager.ComparisionOperator)
                    {
                        FilteredComparisionOperator.Add(item);
                    }
                }
            }
            else
            {
                foreach (var item in ConditionManager.ComparisionOperator)
                {
                    FilteredComparisionOperator.Add(item);
                }
            }
        }

        /// <summary>
        /// Subscriber exceptions are caught and reported through GeneralEvents, so a failing
        /// handler does not abort the setter that raised the notification.
        /// </summary>
        private void PropertyChange(string propertyName)
        {
            if (this._myPropertyChangedHandler != null)
            {
                try
                {
                    _myPropertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
                }
                catch (Exception ex)
                {

                    GeneralEvents.Reference.Raise(null, "Condition::PropertyChange: exception ex:" + ex.Message + ex.StackTrace);
                }

            }
        }

        /// <summary>
        /// A null LeftOperand throws inside the try after the clear, so the error is reported and
        /// the list stays empty.
        /// </summary>
        public static void FillGridConditionOperators(Condition cc)
        {
            try
            {
                cc.FilteredComparisionOperator.Clear();
                if (cc.LeftOperand.studyType == StudyType.PeBand)
                {
                    foreach (var item in ConditionManager.ComparisionOperatorForPEBand)
                    {
                        cc.FilteredComparisionOperator.Add(item);
                    }
                }
                else
                {
                    foreach (var item in ConditionManager.ComparisionOperator)
                    {
                        cc.FilteredComparisionOperator.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise(null, "Condition::FillGridOperators: exp:" + ex.Message);
            }
        }
    }

}
