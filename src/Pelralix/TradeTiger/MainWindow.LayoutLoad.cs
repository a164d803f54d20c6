/*
 * Loads a saved docking layout into dockSiteMain, choosing the file path from the sender and the
 * mbtnLoadLayout menu item. After the owh() check passes, the file is applied through
 * dockSiteLayoutSerializer, with a second attempt that reads the file into a string when the first
 * throws. Then D runs while Constants.IsLayoutLoading is true, the market watch tool windows are
 * revisited, and a UATLayOut records the menu item value. grpHomeLayout gets isStay false while a
 * load runs and isStay true once it ends or is abandoned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Tools;
using static Pelralix.TradeTiger.Global.Constants;
namespace Pelralix.TradeTiger;
/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : Window
{
	/// <summary>
	/// Handles three routes: the default layout (sender matches 42477 and IsDefaultLay is true), a
	/// fixed file under the reference folder (sender matches 42514), or the layout named by the
	/// menu item mbtnLoadLayout. Anything else shows an error and loads nothing.
	/// </summary>
	public void LoadLayout1_Click(object sender, RoutedEventArgs e)
	{
		// text ends up as the full layout file path, and docLayout stays empty unless the fallback
		// read fills it; both are later passed on, docLayout to D.
		string text = string.Empty;
		string docLayout = string.Empty;
		if (A.SKU.A(A.MDCB.A(mbtnLoadLayout), A.ADU.A(88671)) || A.DKU.A(A.SDU.A(sender), A.ADU.A(42477)) || A.DKU.A(A.SDU.A(sender), A.ADU.A(42514)))
		{
			// text2 holds the folder part of the path, which is used again when building the first
			// argument to D.
			string text2 = string.Empty;
			if (A.DKU.A(A.SDU.A(sender), A.ADU.A(42477)) && A.WXU.A().IsDefaultLay)
			{
				if (A.XJV.A(A.WXU.A().DefaultLay))
				{
					A.YQU.A(grpHomeLayout, isStay: false);
					// The + 1 keeps the character at the found index in the folder prefix; the
					// later recut of DefaultLay for the D call leaves it out.
					text2 = A.UKU.A(A.WXU.A().DefaultLay, 0, A.RQBB.A(A.WXU.A().DefaultLay, A.ADU.A(6615)) + 1);
					text = A.WXU.A().DefaultLay;
					if (A.DKU.A(A.YGU.A(A.QGW.A(text2)), A.YGU.A(A.QGW.A(A.ZHBB.A(FoldersPath.Reference)))))
					{
						// Here the menu content wraps the name between two fixed strings, which is
						// the marked form that the menu-item route later tests for before deriving
						// the name.
						A.KMU.A(mbtnLoadLayout, A.LEU.A(A.ADU.A(88255), A.RRX.A(text), A.ADU.A(117002)));
						// Values above 15 give a label made from the range 0 to 12 of the name
						// plus a fixed string; anything else uses the name unchanged.
						if (A.MPU.A(A.RRX.A(text)) > 15)
						{
							A.XIBB.A(mbtnLoadLayout, A.EJU.A(A.UKU.A(A.RRX.A(text), 0, 12), A.ADU.A(117011)));
						}
						else
						{
							A.XIBB.A(mbtnLoadLayout, A.RRX.A(text));
						}
					}
					else
					{
						// When the folder differs from the reference folder, the content is the
						// raw DefaultLay path rather than the marked form.
						A.KMU.A(mbtnLoadLayout, A.WXU.A().DefaultLay);
						if (A.MPU.A(A.RRX.A(text)) > 15)
						{
							A.XIBB.A(mbtnLoadLayout, A.EJU.A(A.UKU.A(A.RRX.A(text), 0, 12), A.ADU.A(117011)));
						}
						else
						{
							A.XIBB.A(mbtnLoadLayout, A.RRX.A(text));
						}
					}
				}
				else
				{
					// A missing DefaultLay file ends the handler with an error box, before
					// grpHomeLayout is touched.
					CustomMessageBox.CustomMessageBox.MessageBoxResult r = A.QNU.A(A.ADU.A(117018), A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
					return;
				}
			}
			else if (A.DKU.A(A.SDU.A(sender), A.ADU.A(42514)))
			{
				text2 = A.ZHBB.A(FoldersPath.Reference);
				text2 = A.EJU.A(text2, A.ADU.A(117107));
				// The path is the reference folder plus two fixed strings, so this route always
				// targets the same file.
				text = A.EJU.A(text2, A.ADU.A(117142));
				// If this file does not exist the handler returns early. The busy state set on grpHomeLayout
				// in the other branches is not set here.
				if (!A.XJV.A(text))
				{
					return;
				}
			}
			else
			{
				A.YQU.A(grpHomeLayout, isStay: false);
				text2 = A.ZHBB.A(FoldersPath.Reference);
				// Content in the 88250 form switches the base folder away from the reference
				// folder.
				if (A.ZTV.A(A.SDU.A(A.NBW.A(mbtnLoadLayout)), A.ADU.A(88250)))
				{
					text2 = A.AIBB.A(FoldersPath.Reference);
				}
				if (!A.HNX.A(text2))
				{
					A.BQZ.A(text2);
				}
				string layoutName;
				// Content in neither marked form is already the name; marked content has the name
				// derived with argument 2.
				if (!A.ZTV.A(A.SDU.A(A.NBW.A(mbtnLoadLayout)), A.ADU.A(88255)) && !A.ZTV.A(A.SDU.A(A.NBW.A(mbtnLoadLayout)), A.ADU.A(88250)))
				{
					layoutName = A.SDU.A(A.NBW.A(mbtnLoadLayout));
				}
				else
				{
					layoutName = A.CPV.A(A.SDU.A(A.NBW.A(mbtnLoadLayout)), 2);
				}
				// A name equal to DefaultLay means the content itself is the path; otherwise the
				// path is folder, fixed string and name.
				if (A.DKU.A(layoutName, A.WXU.A().DefaultLay))
				{
					text = A.SDU.A(A.NBW.A(mbtnLoadLayout));
				}
				else
				{
					text = A.LEU.A(text2, A.ADU.A(6615), A.CPV.A(A.SDU.A(A.NBW.A(mbtnLoadLayout)), 2));
				}
			}
			// If owh() returns false, the load is abandoned and grpHomeLayout is put back with isStay true.
			bool flag = owh();
			A.TDCB.A(this, !flag);
			if (!flag)
			{
				A.YQU.A(grpHomeLayout, isStay: true);
				return;
			}
			A.DSV.B(this, isLayoutLoading: true);
			try
			{
				// The report window is deactivated before its layout is replaced.
				if (A.BZAB.A(A.HDV.A(dockSiteMain), toolWndDynamicRepRun))
				{
					OnReportActivation(false);
				}
				string text4 = A.ADU.A(117173);
				try
				{
					A.SDCB.A(dockSiteLayoutSerializer, text, dockSiteMain);
				}
				catch (Exception)
				{
					// The second log message replaces the first, so the log shows which attempt
					// applied the layout.
					text4 = A.ADU.A(117236);
					// If this fallback also throws, the outer catch handlers take over.
					using (FileStream stream = A.LKU.A(text, FileMode.Open, FileAccess.Read))
					{
						docLayout = (string)A.XKU.A(A.KKU.A(), stream);
						A.RDCB.A(dockSiteLayoutSerializer, docLayout, dockSiteMain);
					}
				}
				finally
				{
					// Runs whether or not either attempt succeeded, so the tab overflow setting is
					// reapplied every time.
					TabbedMdiHost tabbedMdiHost = A.QDCB.A(dockSiteMain) as TabbedMdiHost;
					if (tabbedMdiHost != null)
					{
						A.PDCB.A(tabbedMdiHost, (TabOverflowBehavior)5);
					}
				}
				// Logged only when no exception left the inner block.
				A.WBU.A().D(text4);
			}
			catch (InvalidOperationException ex)
			{
				// Neither catch stops the handler: D and the tool window pass below still run
				// after a failed load.
				A.WBU.A().A(ex);
			}
			catch (Exception)
			{
				CustomMessageBox.CustomMessageBox.MessageBoxResult result = A.QNU.A(A.ADU.A(117297), A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
				A.WBU.A().D(A.LEU.A(A.ADU.A(117427), A.SDU.A(text), A.ADU.A(117492)));
			}
			string text5 = A.RRX.A(text);
			string sPaneName = A.YEU.A(new string[] { A.ODCB.A(text), A.ADU.A(6615), text5, A.ADU.A(6615), text5, A.ADU.A(117587) });
			A.WBU.A().D(A.EJU.A(A.SDU.A(text), A.ADU.A(117596)));
			// The flag is cleared after D, so the final grpHomeLayout restore can run.
			Constants.IsLayoutLoading = true;
			A.DLX.A(delegate
			{
				foreach (WtWatchProps watchControlProperty in GetWatchControlProperties())
				{
					watchControlProperty.IsDefaultTree = ButterFly.IsDefaultTreeBtnClicked(this);
					watchControlProperty.IsGroupTree = ButterFly.IsGroupTreeBtnClicked(this);
					watchControlProperty.IsAlertTree = ButterFly.IsAlertTreeBtnClicked(this);
					watchControlProperty.IsWixTree = ButterFly.IsWixTreeBtnClicked(this);
					watchControlProperty.IsSectoralTree = ButterFly.IsSectoralTreeBtnClicked(this);
					watchControlProperty.IsBoardTree = ButterFly.IsBoardTreeBtnClicked(this);
					watchControlProperty.IsIndicesTree = ButterFly.IsIndicesTreeBtnClicked(this);
					watchControlProperty.IsIndustryTree = ButterFly.IsIndustryTreeBtnClicked(this);
					watchControlProperty.IsListedSchemeTree = ButterFly.IsListedSchemeTreeBtnClicked(this);
				}
			});
			if (A.NBW.A(mbtnLoadLayout) != null)
			{
				if (A.DKU.A(A.SDU.A(A.NBW.A(mbtnLoadLayout)), A.WXU.A().DefaultLay))
				{
					text2 = A.UKU.A(A.WXU.A().DefaultLay, 0, A.RQBB.A(A.WXU.A().DefaultLay, A.ADU.A(6615)));
				}
			}
			D(A.CEU.A(text2, A.ADU.A(6615), text5, A.ADU.A(6615)), A.PGU.A(docLayout, A.ADU.A(20917)));
			Constants.IsLayoutLoading = false;
			A.VWU.A(A.WWU.B(this), DispatcherPriority.Background, new Action(delegate
			{
			}));
			// Only tool windows matching one of two fixed strings and present in
			// DicMarketWatchCollection are handled.
			foreach (ToolWindow toolWindow18 in A.HDV.A(dockSiteMain))
			{
				if (A.ZTV.A(A.XZU.A(toolWindow18), A.ADU.A(24510)) || A.ZTV.A(A.XZU.A(toolWindow18), A.ADU.A(24638)))
				{
					if (A.JOBB.A(toolWindow18))
					{
						if (A.ZLX.A(A.JIU.A(A.CHU.A()).DicMarketWatchCollection, A.XZU.A(toolWindow18)))
						{
							A.WLX.A(A.YIW.A(A.JIU.A(A.CHU.A()).DicMarketWatchCollection, A.XZU.A(toolWindow18)), true);
						}
					}
					else if (A.ZLX.A(A.JIU.A(A.CHU.A()).DicMarketWatchCollection, A.XZU.A(toolWindow18)))
					{
						// Each tick becomes a MarketWatchItem with ScripCode as
						// InstrumentIdentifier and ExchangeName as ExchangeCode.
						List<MarketWatchItem> list = A.YIW.A(A.JIU.A(A.CHU.A()).DicMarketWatchCollection, A.XZU.A(toolWindow18)).marketWatchItems.Select((DataModel.Tick t) => new MarketWatchItem
						{
							InstrumentIdentifier = t.ScripCode,
							ExchangeCode = t.ExchangeName
						}).ToList();
						B(list, A.YIW.A(A.JIU.A(A.CHU.A()).DicMarketWatchCollection, A.XZU.A(toolWindow18)));
					}
				}
			}
			UATLayOut uATLayOut = A.NDCB.A();
			// LayoutFile and Name take the same menu item value.
			uATLayOut.LayoutFile = A.MDCB.A(mbtnLoadLayout);
			uATLayOut.Name = A.MDCB.A(mbtnLoadLayout);
			A.NVU.A(uATLayOut);
		}
		else
		{
			// Reached when neither sender value nor the menu item value matches.
			CustomMessageBox.CustomMessageBox.MessageBoxResult result = A.QNU.A(A.ADU.A(117619), A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
		}
		// grpHomeLayout is put back here only when no load is still flagged. The early-return paths above do
		// not reach this line.
		if (!Constants.IsLayoutLoading)
		{
			A.YQU.A(grpHomeLayout, isStay: true);
		}
	}
}
