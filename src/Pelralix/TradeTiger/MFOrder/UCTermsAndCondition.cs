using System.Windows.Controls;

namespace Pelralix.TradeTiger.MFOrder
{
    /// <summary>
    /// The mutual fund terms and conditions screen the client creates before a scheme's order (members as its callers use them).
    /// </summary>
    public partial class UCTermsAndCondition : UserControl
    {
    }
}
