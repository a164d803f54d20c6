#pragma warning disable 1591
using System.Linq;
namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// Interaction logic for MentorReport.xaml
    /// </summary>
    public partial class MentorReport : System.Windows.Controls.UserControl
    {
        public MentorReport()
        {
            this.InitializeComponent();

            // A copy of the current culture is made so the date separator can be changed without
            // touching the shared CurrentCulture object.
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
            cultureInfo.DateTimeFormat.DateSeparator = "-";
            // Both date editors share the same mask culture, so the from and to dates are entered
            // with the same dash-separated format.
            tEdtFromDate.MaskCulture = cultureInfo;
            tEdtToDate.MaskCulture = cultureInfo;
            Current = this;
        }

        /// <summary>The report MentorModel fills: the last one made.</summary>
        public static MentorReport Current { get; private set; }

        /// <summary>The stored performance rows, loaded and saved by MentorModel.</summary>
        public System.Collections.Generic.List<MentorData> MentorDataList { get; set; } = new System.Collections.Generic.List<MentorData>();

        /// <summary>Replies still awaited for the last request.</summary>
        public int ReqCount { get; set; }

        public System.Collections.Generic.List<string> TradeTypeList { set { cboFilter1.ItemsSource = new[] { "All" }.Concat(value).ToList(); } }

        public System.Collections.Generic.List<string> SortByList { set { cboFilter2.ItemsSource = value; } }

        public System.DateTime Manual_From_Date { get { return tEdtFromDate.DateTime; } }

        public System.DateTime Manual_To_Date { get { return tEdtToDate.DateTime; } }

        /// <summary>The chosen trade type, "All" when none is chosen.</summary>
        public string Trade_Type { get { return cboFilter1.SelectedItem as string ?? "All"; } }

        public DevExpress.Xpf.Grid.GridControl SummaryGrid { get { return grdReport; } }

        public void UpdateGrid(System.Collections.Generic.List<SummaryMentorData> summary)
        {
            grdReport.ItemsSource = summary;
        }

        /// <summary>Shows in the grid only the summary rows of the chosen trade type.</summary>
        public static void FilterMentr(MentorModel model)
        {
            string tradeType = Current.Trade_Type;
            Current.grdReport.FilterString = tradeType == "All" ? null : "[Mentor_Name] = '" + tradeType.Replace("'", "''") + "'";
        }
    }
}
