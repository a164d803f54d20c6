using System;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
	public partial class MainWindow : Window
	{
		private void MFShortTerm_Click(object sender, RoutedEventArgs e)
		{
			string pdfPath = A.QYV.A(FoldersPath.Reference) + A.ADU.A(125470);
			A.ALCB.A(this, pdfPath, A.ADU.A(125525));
		}

		private void MFGlobal_Click(object sender, RoutedEventArgs e)
		{
			string pdfPath = A.QYV.A(FoldersPath.Reference) + A.ADU.A(125546);
			A.ALCB.A(this, pdfPath, A.ADU.A(125595));
		}

		private void MFMIP_Click(object sender, RoutedEventArgs e)
		{
			string pdfPath = A.QYV.A(FoldersPath.Reference) + A.ADU.A(125608);
			A.ALCB.A(this, pdfPath, A.ADU.A(125651));
		}

		private void MFLongTerm_Click(object sender, RoutedEventArgs e)
		{
			string pdfPath = A.QYV.A(FoldersPath.Reference) + A.ADU.A(125658);
			A.ALCB.A(this, pdfPath, A.ADU.A(125711));
		}

		public void EnabledLoginMenus(bool value)
		{
			try
			{
				// One branch queues K on the window's dispatcher at Normal priority and returns
				// before K has run; the other runs K directly.
				if (A.ODV.A(A.WWU.B(this)) != A.KDU.A())
				{
					DispatcherOperation dispatcherOperation = A.CCV.A(A.WWU.B(this), DispatcherPriority.Normal, (ThreadStart)delegate
					{
						K(value);
					});
				}
				else
				{
					K(value);
				}
			}
			catch (Exception ex)
			{
				// Any failure while choosing or queuing the call is logged, not rethrown.
				Logger.Logger.Reference.ForError(A.LEU.A(A.PEU.A(ex), A.ADU.A(440), A.MEU.A(ex)));
			}
		}

		/// <summary>
		/// Runs only when enabled is true; with false no visibility changes. Items a branch does
		/// not set keep whatever state they already had.
		/// </summary>
		private void ApplyLoginMenuVisibility(bool enabled)
		{
			if (enabled)
			{
				// The option-chain ribbon item and its context-menu entry always get the same
				// visibility.
				if (Segregation.IsOptionChainEnabled)
				{
					pm.Visibility = Visibility.Visible;
					contextMenu.mnuItemOptionChain.Visibility = Visibility.Visible;
				}
				else
				{
					pm.Visibility = Visibility.Collapsed;
					contextMenu.mnuItemOptionChain.Visibility = Visibility.Collapsed;
				}
				ResearchTab.Visibility = Visibility.Visible;
				if (MainWindowHelper.IsNonWealthPlusResearch_ParentNodeVisible())
				{
					zi.Visibility = Visibility.Visible;
					zj.Visibility = Visibility.Visible;
				}
				else
				{
					zi.Visibility = Visibility.Collapsed;
					zj.Visibility = Visibility.Collapsed;
				}
				// These branches only show items and never collapse them. With commodity research
				// alone, only zp and zy are made visible; with equity research, zp and zy are left
				// as they were.
				if (Segregation.IsAllResearchEnabled)
				{
					zl.Visibility = Visibility.Visible;
					zn.Visibility = Visibility.Visible;
					zr.Visibility = Visibility.Visible;
					zx.Visibility = Visibility.Visible;
					zz.Visibility = Visibility.Visible;
					aaa.Visibility = Visibility.Visible;
					aab.Visibility = Visibility.Visible;
					aac.Visibility = Visibility.Visible;
					zp.Visibility = Visibility.Visible;
					zy.Visibility = Visibility.Visible;
					zu.Visibility = Visibility.Visible;
				}
				else if (Segregation.IsResearchEquityEnabled)
				{
					zl.Visibility = Visibility.Visible;
					zn.Visibility = Visibility.Visible;
					zr.Visibility = Visibility.Visible;
					zx.Visibility = Visibility.Visible;
					zz.Visibility = Visibility.Visible;
					aaa.Visibility = Visibility.Visible;
					aab.Visibility = Visibility.Visible;
					aac.Visibility = Visibility.Visible;
					zu.Visibility = Visibility.Visible;
				}
				else if (Segregation.IsResearchCommEnabled)
				{
					zp.Visibility = Visibility.Visible;
					zy.Visibility = Visibility.Visible;
				}
				// Equity reports collapse vk while commodity reports show it and collapse uj, tb
				// and ux. When no report flag is set, none of these items change.
				if (Segregation.IsAllReportsEnabled)
				{
					tb.Visibility = Visibility.Visible;
					vk.Visibility = Visibility.Visible;
					ux.Visibility = Visibility.Visible;
					vj.Visibility = Visibility.Visible;
					vw.Visibility = Visibility.Visible;
				}
				else if (Segregation.IsEquityReportEnabled)
				{
					vk.Visibility = Visibility.Collapsed;
					uj.Visibility = Visibility.Visible;
					tb.Visibility = Visibility.Visible;
					ux.Visibility = Visibility.Visible;
				}
				else if (Segregation.IsCommodityReportEnabled)
				{
					vk.Visibility = Visibility.Visible;
					uj.Visibility = Visibility.Collapsed;
					tb.Visibility = Visibility.Collapsed;
					ux.Visibility = Visibility.Collapsed;
				}
				// The same SAM flag drives the short-sell context-menu entry and the eight ribbon
				// items.
				if (Segregation.IsSAMEnabled)
				{
					nd.Visibility = Visibility.Visible;
					qm.Visibility = Visibility.Visible;
					wj.Visibility = Visibility.Visible;
					yb.Visibility = Visibility.Visible;
					acp.Visibility = Visibility.Visible;
					agf.Visibility = Visibility.Visible;
					aeb.Visibility = Visibility.Visible;
					ajk.Visibility = Visibility.Visible;
					contextMenu.mnuItemShortSell.Visibility = Visibility.Visible;
				}
				else
				{
					nd.Visibility = Visibility.Collapsed;
					qm.Visibility = Visibility.Collapsed;
					wj.Visibility = Visibility.Collapsed;
					yb.Visibility = Visibility.Collapsed;
					acp.Visibility = Visibility.Collapsed;
					agf.Visibility = Visibility.Collapsed;
					aeb.Visibility = Visibility.Collapsed;
					ajk.Visibility = Visibility.Collapsed;
					contextMenu.mnuItemShortSell.Visibility = Visibility.Collapsed;
				}
				if (Segregation.IsIgniteEnabled)
				{
					// Within Ignite, agl, agn, ago and agq are shown only to Trader users, while
					// agu and agw are shown to every user type.
					if (A.NKV.A() == Constants.UserType.Trader)
					{
						agl.Visibility = Visibility.Visible;
						agn.Visibility = Visibility.Visible;
						ago.Visibility = Visibility.Visible;
						agq.Visibility = Visibility.Visible;
					}
					else
					{
						agl.Visibility = Visibility.Collapsed;
						agn.Visibility = Visibility.Collapsed;
						ago.Visibility = Visibility.Collapsed;
						agq.Visibility = Visibility.Collapsed;
					}
					agu.Visibility = Visibility.Visible;
					agw.Visibility = Visibility.Visible;
					// ags, ahf and IN are only made visible here, when the count is above zero; a
					// zero or negative count leaves them unchanged.
					if (A.QICB.A() > 0)
					{
						ags.Visibility = Visibility.Visible;
						ahf.Visibility = Visibility.Visible;
						IN.Visibility = Visibility.Visible;
					}
				}
				else
				{
					agl.Visibility = Visibility.Collapsed;
					agn.Visibility = Visibility.Collapsed;
					ago.Visibility = Visibility.Collapsed;
					agq.Visibility = Visibility.Collapsed;
					ags.Visibility = Visibility.Collapsed;
					agu.Visibility = Visibility.Collapsed;
					agw.Visibility = Visibility.Collapsed;
				}
				if (Segregation.IsOptionCalculatorEnabled)
				{
					contextMenu.mnuItemOptionPricing.Visibility = Visibility.Visible;
				}
				else
				{
					contextMenu.mnuItemOptionPricing.Visibility = Visibility.Collapsed;
				}
			}
		}
	}
}
