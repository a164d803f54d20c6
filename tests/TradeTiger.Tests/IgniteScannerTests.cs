using System.Linq;
using Pelralix.TradeTiger.IgniteScanner;
using Xunit;

namespace TradeTiger.Tests
{
    // Ignite scanner: a condition set holds named condition collections, each a list of "left operator right" conditions.
    public class IgniteScannerTests
    {
        private static Condition RsiAbove(string value)
        {
            Condition condition = new Condition { LeftOperand = new Study { DisplayName = "RSI", studyType = StudyType.Price }, Operator = ComparisionOperator.GreaterThan };
            condition.RightOperand = value;
            return condition;
        }

        [Fact]
        public void ConditionSetKeepsItsConditionsThroughACancelledEdit()
        {
            ConditionCollection collection = new ConditionCollection { Name = "Momentum", TradeType = "Intraday" };
            collection.Conditions.Add(RsiAbove("70"));
            ConditionSet set = new ConditionSet("Intraday");
            set.ConditionList.Add(collection);

            collection.BeginEdit();
            collection.Conditions.Clear();
            collection.CancelEdit();

            Condition restored = set.ConditionList.Single().Conditions.Single();
            Assert.Equal("RSI", restored.LeftOperandValue);
            Assert.Equal(ComparisionOperator.GreaterThan, restored.Operator);
            Assert.Equal("GreaterThan", restored.OperatorValue);
            Assert.Equal("70", restored.RightOperandValue);
            Assert.Equal("Intraday", set.DisplayName);
        }

        [Fact]
        public void PeBandConditionOffersOnlyThePeBandOperators()
        {
            Condition condition = RsiAbove("1");
            condition.LeftOperand.studyType = StudyType.PeBand;

            Condition.FillGridConditionOperators(condition);

            Assert.Equal(ConditionManager.ComparisionOperatorForPEBand, condition.FilteredComparisionOperator.ToList());
            condition.LeftOperand.studyType = StudyType.Price;
            Condition.FillGridConditionOperators(condition);
            Assert.Contains("CrossOver", condition.FilteredComparisionOperator);
        }

        [Fact]
        public void RightOperandTextNaIsIgnored()
        {
            Condition condition = new Condition();
            condition.RightOperand = "45";
            condition.RightOperandValue = StockShortName.NA;

            Assert.Equal("45", condition.RightOperandValue);
        }
    }
}
