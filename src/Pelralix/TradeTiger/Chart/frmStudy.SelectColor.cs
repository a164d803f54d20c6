using System.Windows;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
	public partial class frmStudy : Form
	{
		/// <summary>
		/// Steps run in order on this.colorDialog, and the returned colour is read back only after the PMH
		/// call.
		/// </summary>
		private System.Drawing.Color SelectColor(System.Drawing.Color initialColor)
		{
			global::A.RMH.A(this.colorDialog, initialColor);
			global::A.QMH.A(this.colorDialog, true);
			System.Windows.Forms.DialogResult dialogResult = global::A.PMH.A(this.colorDialog);
			return global::A.OMH.A(this.colorDialog);
		}
	}
}
