namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// The symbols, parameter names, server names and messages of the condition builder. A
    /// parameter is sent under its server name (BAS, EEV, ESR, LOV; "Reverse" for the vice-versa
    /// form) and an operation a op b as ServerOp(a,b); names with no text of their own are valued
    /// by their name.
    /// </summary>
    public static class GlobalConstants
    {
        public const string Plus = "+";
        public const string Dash = "-";
        public const string Multiply = "*";
        public const string Divide = "/";
        public const string Greater = ">";
        public const string GreaterEqual = ">=";
        public const string Less = "<";
        public const string LessEqual = "<=";
        public const string NotEqual = "<>";
        public const string Equal = "=";
        public const string sAnd = "AND";
        public const string sOr = "OR";
        public const string sOpenBracket = "(";
        public const string sClosedBracket = ")";
        public const string sHash = "#";
        public const string sDecimalPoint = ".";
        public const string CommaSep = ",";
        public const string sConditionResult = "sConditionResult";

        public const string ServerPlus = "ServerPlus";
        public const string ServerDash = "ServerDash";
        public const string ServerMultiply = "ServerMultiply";
        public const string ServerDivide = "ServerDivide";
        public const string ServerGreater = "ServerGreater";
        public const string ServerGreaterEqual = "ServerGreaterEqual";
        public const string ServerLess = "ServerLess";
        public const string ServerLessEqual = "ServerLessEqual";
        public const string ServerNotEqual = "ServerNotEqual";
        public const string ServerEqual = "ServerEqual";

        // The parameters as typed; the vice-versa form goes before the name, since a name is
        // taken as soon as it is typed and would otherwise cut off a longer one.
        public const string _ABS = "ABS";
        public const string _CLOSE = "CLOSE";
        public const string _PER = "PER";
        public const string _VOL = "VOL";
        public const string _ABSViceVersa = "RevABS";
        public const string _CLOSEViceVersa = "RevCLOSE";
        public const string _PERViceVersa = "RevPER";
        public const string _VOLViceVersa = "RevVOL";
        public const string BAS = "BAS";
        public const string EEV = "EEV";
        public const string ESR = "ESR";
        public const string LOV = "LOV";
        public const string BASReverse = "BASReverse";
        public const string EEVReverse = "EEVReverse";
        public const string ESRReverse = "ESRReverse";
        public const string LOVReverse = "LOVReverse";

        public const string sTagValueOnNew = "New";
        public const string sTagValueOnModify = "Modify";
        public const string sConditionNamePattern = "^[A-Za-z0-9_ ]+$";
        public const string sConditionNoteTitle = "Note";
        public const string sConditionNoteMsg = "A condition compares parameters in brackets, e.g. (CLOSE > 100) AND (VOL >= 5000). Parameters: ABS, CLOSE, PER, VOL and their vice-versa forms RevABS, RevCLOSE, RevPER, RevVOL.";
        public const string sConditionNameMsg = "Enter a condition name.";
        public const string sConditionNameExistMsg = " already exists.";
        public const string sReservedParameterMsg = "The condition holds a comparison that could not be converted.";
        public const string sInvalidConditionSyntaxMsg = "Invalid condition syntax.";
        public const string sInvalidSyntaxBefore = "Invalid syntax before ";
        public const string sConditionLogicMsg = "Unknown text in the condition: ";
        public const string sCorrectIncorrectParanthesesMsg = "The condition must use a parameter.";
        public const string sCorrectLogicalOperatorMsg = "The condition must be put in brackets.";
        public const string sCorrectMethomaticalOperatorMsg = "The condition must hold a comparison.";
        public const string sCorrectwithinStatementMsg = "Correct the statements within the brackets.";
        public const string sCorrectMFilterMsg = "A logical operator must be followed by a comparison.";
        public const string sCorrectPrecedingBracketsMsg = "An arithmetic operator must be followed by an operand.";
        public const string sCorrectSucceedingBracketsMsg = "A comparison must be followed by an operand.";
        public const string sOperatorAfterOpenBracketMsg = "An opening bracket must be followed by an operand.";
        public const string sEmptyBracketsMsg = "Empty brackets.";
        public const string sUnbalancedBracketsMsg = "Unbalanced brackets.";
        public const string sAndOprMsg = "Put AND and OR of one level in brackets.";
        public const string sArithmeticLogicalMsg = "An arithmetic statement cannot be joined by a logical operator.";
        public const string sArithmeticOperandMsg = "An arithmetic statement on its own needs numbers on both sides.";
        public const string sComparisonOperandMsg = "The right side of a comparison holds an invalid item.";
        public const string sLogicalArithmeticMsg = "A logical operator cannot be followed by an arithmetic statement.";
        public const string sLogicalOperandMsg = "A logical operator must join two comparisons.";
        public const string sMFilterConparisionMsg = "A statement can hold one comparison only.";
        public const string sMFilterParameterMsg = "The right side of a comparison needs a parameter.";
        public const string sNumericComparisonMsg = "A comparison cannot start with a number.";
        public const string sNumericComparisonStartMsg = "A comparison cannot start with a number.";
        public const string sOperandOutsideMsg = "An operand stands outside any comparison.";
        public const string sStatementMsg = "Invalid statement.";
        public const string sAndOrRule = "sAndOrRule";
        public const string sArithmeticLogicalRule = "sArithmeticLogicalRule";
        public const string sArithmeticOperandRule = "sArithmeticOperandRule";
        public const string sComparisonOperandRule = "sComparisonOperandRule";
        public const string sComparisonParameterRule = "sComparisonParameterRule";
        public const string sComparisonStartRule = "sComparisonStartRule";
        public const string sLogicalArithmeticRule = "sLogicalArithmeticRule";
        public const string sLogicalOperandRule = "sLogicalOperandRule";
        public const string sLogicalOperandStatementRule = "sLogicalOperandStatementRule";
        public const string sMultipleComparisonRule = "sMultipleComparisonRule";
        public const string sNumericComparisonRule = "sNumericComparisonRule";
        public const string sNumericComparisonStartRule = "sNumericComparisonStartRule";
        public const string sOperandOutsideRule = "sOperandOutsideRule";
        public const string sStatementRule = "sStatementRule";
        public const string sStackOverflowError = "sStackOverflowError";
        public const string sValidationError = "sValidationError";
        public const string sExpressionError = "sExpressionError";
        public const string sExceptionRplaceConditMFilter = "sExceptionRplaceConditMFilter";
        public const string strCommanWarning = "The condition is not valid.";
        public const string strCommanDot = ".";
        public const string strSyntaxMsg = "strSyntaxMsg";
        public const string strLog10 = "strLog10";
        public const string strLog12 = "strLog12";
        public const string strLog13 = "strLog13";
    }
}
