#pragma warning disable 1591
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
        }



    }
}
