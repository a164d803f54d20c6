/*
 * Records a study applied to a chart: its type, scaling, own-graph and visibility flags and its
 * parameters, with the caller choosing the transaction code. ToString joins seven values with
 * pipes.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System;
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATStudyData : UATHeader
    {
        #region Fields

        public string Exchange;
        public string ScripName;
        public string StudyType;

        public bool IsOwnScaling;
        public bool IsSelfGraph;
        public Parameters Parameter;
        public bool isVisible;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Sets the code the caller passes; the parameterless form leaves the base constructor's
        /// value.
        /// </summary>
        public UATStudyData(int TransactionCode)
            : base()
        {
            this.TranCode = TransactionCode;
        }

        public UATStudyData()
            : base()
        {
        }

        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
            // A null Parameter is written as the text "null" instead of an empty field, and
            // isVisible ends the string without a trailing pipe, e.g.
            // "E1|S1|T|False|True|null|True".
            SB.Append(Exchange).Append("|").Append(ScripName).Append("|").Append(StudyType).Append("|")
               .Append(IsOwnScaling).Append("|").Append(IsSelfGraph).Append("|").Append((Parameter == null) ? "null" : Convert.ToString(Parameter)).Append("|").Append(isVisible);
            return SB.ToString();
        }

        #endregion Constructor
    }

}
