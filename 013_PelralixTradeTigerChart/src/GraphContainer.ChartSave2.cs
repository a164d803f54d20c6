using System;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
	public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
		private bool axu; // IsCorpActRequired
		private bool azc; // IsDataWindowVisible
		private bool azi; // IsToolMenu
		private bool atg; // IsVerticalLineEnabled
		private bool atf; // IsHorzontalLineEnabled
	}
}
