/*
 * Criteria function named "IsBandItem" that always reports a bool result. Evaluate returns true
 * when the first operand is anything other than a GridControlBand, and false when there are no
 * operands.
 */
using System;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.OptionChain
{
    public class IsBandItemOperator : DevExpress.Data.Filtering.ICustomFunctionOperator
    {

        #region ICustomFunctionOperator members
        public string Name { get { return "IsBandItem"; } }

        public object Evaluate(params object[] operands)
        {
            if (operands.Length != 0)
            {
                // Only the first operand counts, and a null operand gives true because "is" fails
                // on null.
                return !(operands[0] is GridControlBand);
            }
            return false;
        }
        public Type ResultType(params Type[] operands)
        {
            return typeof(bool);
        }
        #endregion
    }
}
