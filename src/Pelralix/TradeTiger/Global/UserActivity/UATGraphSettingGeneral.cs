/*
 * Captures the general graph settings a user chose, with the constructor fixing the transaction
 * code to 10824. ToString flattens sixteen of the seventeen fields into one pipe-terminated string
 * in declaration order. IsDefaultTemplateFilePath is held on the object but never written.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System;
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATGraphSettingGeneral : UATHeader
    {
        #region Fields

        public double TopValue;
        public double BottomValue;
        public string ChartType;
        public string LinkingBy;
        public bool ShowPostCloseData;
        public bool ShowPreOpenData;
        public bool ShowDataWindow;
        public bool ShowVolumePanel;
        public bool AdjustMktHours;
        public bool PreOpenMerge;
        public bool PostCloseMerge;
        public int NoOfTicks;
        /// <summary>
        /// Nullable so that a setting that was not chosen stays null; ToString then writes nothing
        /// for it between its pipes.
        /// </summary>
        public Boolean? ShowToolMenu;
        public Boolean? ShowBidPanel;
        public Boolean IsDefaultTemplate;
        public Boolean IsDefaultTemplateFilePath;
        public string SettingType;
        #endregion Fields

        #region Constructor

        public UATGraphSettingGeneral()
            : base()
        {
            this.TranCode = 10824;
        }

        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
            // TopValue, BottomValue and NoOfTicks are formatted with the current culture, so 1.5
            // may appear as "1,5" on some machines. The nullable booleans are boxed to object and
            // write "True", "False" or nothing. The string ends with a pipe after SettingType.
            SB.Append(TopValue).Append("|").Append(BottomValue).Append("|").Append(ChartType).Append("|").Append(LinkingBy).Append("|").Append(ShowPostCloseData)
                .Append("|").Append(ShowPreOpenData).Append("|").Append(ShowDataWindow).Append("|").Append(ShowVolumePanel).Append("|").Append(AdjustMktHours)
                .Append("|").Append(PreOpenMerge).Append("|").Append(PostCloseMerge).Append("|").Append(NoOfTicks).Append("|")
                .Append(ShowToolMenu).Append("|").Append(ShowBidPanel).Append("|").Append(IsDefaultTemplate).Append("|").Append(SettingType).Append("|");
            return SB.ToString();
        }
        #endregion Constructor
    }

}
