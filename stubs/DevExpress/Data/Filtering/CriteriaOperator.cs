// Part of a plain stand-in for DevExpress WPF 18.1: filter criteria that hold their text or their operands; nothing is evaluated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Data.Filtering
{
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual }

    public enum GroupOperatorType { And, Or }

    public enum FunctionOperatorType { Contains }

    public interface ICustomFunctionOperator
    {
        string Name { get; }
        object Evaluate(params object[] operands);
        Type ResultType(params Type[] operands);
    }

    public abstract class CriteriaOperator
    {
        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            if (string.IsNullOrWhiteSpace(criteria)) return null;
            var parts = criteria.Split('?');
            if (parts.Length == 1 || parameters == null) return new ParsedCriteria(criteria);
            var text = parts[0];
            for (int i = 1; i < parts.Length; i++) text += (i - 1 < parameters.Length ? new OperandValue(parameters[i - 1]).ToString() : "?") + parts[i];
            return new ParsedCriteria(text);
        }

        public static CriteriaOperator Parse(string criteria, out OperandValue[] criteriaParameters)
        {
            criteriaParameters = new OperandValue[0];
            return Parse(criteria);
        }

        class ParsedCriteria : CriteriaOperator
        {
            readonly string text;
            public ParsedCriteria(string text) { this.text = text; }
            public override string ToString() => text;
        }
    }

    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty() { }
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
        public override string ToString() => "[" + PropertyName + "]";
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue() { }
        public OperandValue(object value) { Value = value; }
        public object Value { get; set; }
        public override string ToString() => Value == null ? "null" : Value is string s ? "'" + s.Replace("'", "''") + "'" : Value is DateTime d ? "#" + d.ToString("yyyy-MM-dd HH:mm:ss") + "#" : Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
    }

    public class BinaryOperator : CriteriaOperator
    {
        static readonly Dictionary<BinaryOperatorType, string> signs = new Dictionary<BinaryOperatorType, string> {
            { BinaryOperatorType.Equal, "=" }, { BinaryOperatorType.NotEqual, "<>" }, { BinaryOperatorType.Greater, ">" },
            { BinaryOperatorType.Less, "<" }, { BinaryOperatorType.LessOrEqual, "<=" }, { BinaryOperatorType.GreaterOrEqual, ">=" } };
        public BinaryOperator() { }
        public BinaryOperator(string propertyName, object value) { Left = new OperandProperty(propertyName); Right = new OperandValue(value); }
        public CriteriaOperator Left { get; set; }
        public CriteriaOperator Right { get; set; }
        public BinaryOperatorType Operator { get; set; }
        public override string ToString() => Left + " " + signs[Operator] + " " + Right;
    }

    public class GroupOperator : CriteriaOperator
    {
        public GroupOperatorType OperatorType { get; set; }
        public GroupOperatorType Operator { get => OperatorType; set => OperatorType = value; }
        public List<CriteriaOperator> Operands { get; } = new List<CriteriaOperator>();
        public override string ToString() => "(" + string.Join(" " + OperatorType + " ", Operands.Where(o => o != null)) + ")";
    }

    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator(FunctionOperatorType operatorType, params CriteriaOperator[] operands) { OperatorType = operatorType; Operands.AddRange(operands); }
        public FunctionOperatorType OperatorType { get; set; }
        public List<CriteriaOperator> Operands { get; } = new List<CriteriaOperator>();
        public override string ToString() => OperatorType + "(" + string.Join(", ", Operands) + ")";
    }
}
