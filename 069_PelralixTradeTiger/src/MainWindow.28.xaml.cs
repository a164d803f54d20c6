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
	/// Runs only when the current user type is ADMIN or MASTER and the account is not switched
	/// already. The whole body is wrapped so that any failure is logged rather than thrown to the
	/// caller.
	/// </summary>
	private void CheckUserType()
	{ 
        try
        {
            // isLostPbFocusFired is set around every programmatic write to cmbPBClientList and
            // around the confirmation dialog. Any call that arrives during those windows exits at
            // once, so re-entry cannot prompt a second time or send the command twice.
            if(!isLostPbFocusFired)
            {
                UserType currentTypeUser = A.NKV.A();
                if (currentTypeUser == UserType.ADMIN || currentTypeUser == UserType.MASTER)
                {
                    // If this check fails, a message is written to akf and no account switch is
                    // attempted.
                    if (!A.VAW.B(A.CHU.A()))
                    {
                        A.WTW.A(akf, A.ADU.A(112716));
                        return;
                    }

			        // A null value here ends the method before any length check is made on it.
			        if (A.GXV.A() == null) return;
                    if (A.MPU.A(A.GXV.A()) > 0)
                    {
                        if (A.GHV.A() == (User)16)
                        {
                            if (A.MHBB.A() != null)
                            {
                                if (A.MPU.A(A.MHBB.A()) > 0 && SessionID > 0)
                                {
                                    A.WTW.A(akf, A.CEU.A(A.BHW.A(), A.ADU.A(5553), A.GXV.A(), A.ADU.A(15889)));
                                }
                                else
                                {
                                    A.WTW.A(akf, A.ADU.A(113893));
                                }
                            }
                        }
                    }
                    if (A.MPU.A(A.GXV.A()) > 0)
                    {
                        if (A.GHV.A() == (User)5)
                        {
                            // The confirmation branch runs only for user value 5 and only while
                            // this flag is false.
                            if (!A.LDCB.A())
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult r = CustomMessageBox.CustomMessageBox.MessageBoxResult.No;
                                string sSelectedCustId = string.Empty;
                                // With a selected item, its id becomes the candidate and is also
                                // kept in ie. With no selection, the id last stored in ie is
                                // reused and the combo text is rebuilt from it.
                                if (A.FGBB.A(cmbPBClientList) != null)
                                {
                                    sSelectedCustId = A.COX.A((AdminUserInfo)A.FGBB.A(cmbPBClientList));
                                    ie = sSelectedCustId;
                                }
                                else
                                {
                                    if (A.MPU.A(ie) > 0)
                                    {
                                        sSelectedCustId = ie;
                                        // The flag stays raised while the combo text is written,
                                        // so the change this write causes is ignored. It is
                                        // lowered again straight after.
                                        isLostPbFocusFired = true;
                                        if (A.MHBB.A() != null)
                                        {
                                            if (A.MPU.A(A.MHBB.A()) > 0 && SessionID > 0)
                                            {
                                                A.HYBB.A(cmbPBClientList, A.YEU.A(new string[] { A.BNX.A(), A.ADU.A(3116), A.ANX.A(), A.ADU.A(3116), A.ZMX.A(), A.ADU.A(13566), A.GXV.A(), A.ADU.A(13566), A.YMX.A() }));
                                            }
                                            else if (A.MPU.A(A.BNX.A()) != 0)
                                            {
                                                A.HYBB.A(cmbPBClientList, A.ADU.A(113748));
                                            }
                                        }
                                        isLostPbFocusFired = false;
                                    }
                                }
                                // The prompt is reached only when the second SKU check holds for
                                // both the GXV value and CustId against the candidate id.
                                if (A.SKU.A(A.GXV.A(), sSelectedCustId))
                                {
                                    if (A.MPU.A(A.GXV.A()) > 0)
                                    {
                                        if (A.SKU.A(CustId, sSelectedCustId))
                                        {
                                            try
                                            {
                                                isLostPbFocusFired = true;
                                                // The flag is raised before the dialog is shown,
                                                // because the dialog takes focus away. On Yes it is
                                                // left raised; only the No path lowers it again.
                                                r = A.QNU.A(A.ADU.A(113618), A.ADU.A(113679), CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                                if (r == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                                {

                                                    A.RXBB.A(this, A.ADU.A(46860));

                                                    string sTxtUserClntId = string.Empty;

                                                    // A MASTER user sends the id of the selected combo
                                                    // item. Any other user type that reaches this point
                                                    // sends the text read from akf.
                                                    if (A.NKV.A() == UserType.MASTER)
                                                    {
                                                        sTxtUserClntId = A.COX.A((AdminUserInfo)A.FGBB.A(cmbPBClientList));
                                                    }
                                                    else
                                                    {
                                                        sTxtUserClntId = A.QXBB.A(akf);
                                                    }

                                                    string strCommand = A.YQW.A(A.ZQW.B(A.CHU.A()), sTxtUserClntId);
                                                    A.BHU.A(A.CHU.A()).A(strCommand, false);
                                                    // CustId is updated only after the command has been
                                                    // passed on, so a later call compares against the
                                                    // account now in use.
                                                    CustId = sSelectedCustId;
                                                }
                                                else
                                                {
                                                    // On No, the combo text is put back from the current
                                                    // values and the account is left unchanged.
                                                    isLostPbFocusFired = true;
                                                    if (A.MHBB.A() != null)
                                                    {
                                                        if (A.MPU.A(A.MHBB.A()) > 0 && SessionID > 0)
                                                        {
                                                            A.HYBB.A(cmbPBClientList, A.YEU.A(new string[] { A.BNX.A(), A.ADU.A(3116), A.ANX.A(), A.ADU.A(3116), A.ZMX.A(), A.ADU.A(13566), A.GXV.A(), A.ADU.A(13566), A.YMX.A() }));
                                                        }
                                                        else if (A.MPU.A(A.BNX.A()) != 0)
                                                        {
                                                            A.HYBB.A(cmbPBClientList, A.ADU.A(113748));
                                                        }
                                                    }
                                                    isLostPbFocusFired = false;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                A.WBU.A().F(A.EJU.A(A.ADU.A(113779), A.SDU.A(ex)));
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            A.WBU.A().F(A.SDU.A(ex));
        }
    }
	/// <summary>
	/// Handles three routes: the default layout (sender matches 42477 and IsDefaultLay is true), a
	/// fixed file under the reference folder (sender matches 42514), or the layout named by the
	/// menu item mh. Anything else shows an error and loads nothing.
	/// </summary>
	public void LoadLayout1_Click(object sender, RoutedEventArgs e)
	{
		string text = string.Empty;
		string docLayout = string.Empty;
		if (A.SKU.A(A.MDCB.A(mh), A.ADU.A(88671)) || A.DKU.A(A.SDU.A(sender), A.ADU.A(42477)) || A.DKU.A(A.SDU.A(sender), A.ADU.A(42514)))
		{
			string text2 = string.Empty;
			if (A.DKU.A(A.SDU.A(sender), A.ADU.A(42477)) && A.WXU.A().IsDefaultLay)
			{
				if (A.XJV.A(A.WXU.A().DefaultLay))
				{
					A.YQU.A(mf, isStay: false);
					// text2 is the folder part of DefaultLay, taken up to and including the last
					// separator. It is compared with the reference folder to pick which header
					// form is shown.
					text2 = A.UKU.A(A.WXU.A().DefaultLay, 0, A.RQBB.A(A.WXU.A().DefaultLay, A.ADU.A(6615)) + 1);
					text = A.WXU.A().DefaultLay;
					if (A.DKU.A(A.YGU.A(A.QGW.A(text2)), A.YGU.A(A.QGW.A(A.ZHBB.A(FoldersPath.Reference)))))
					{
						A.KMU.A(mh, A.LEU.A(A.ADU.A(88255), A.RRX.A(text), A.ADU.A(117002)));
						// Names longer than 15 characters are cut to their first 12 characters,
						// and the 117011 suffix is added. A 20-character name shows as 12
						// characters plus that suffix.
						if (A.MPU.A(A.RRX.A(text)) > 15)
						{
							A.XIBB.A(mh, A.EJU.A(A.UKU.A(A.RRX.A(text), 0, 12), A.ADU.A(117011)));
						}
						else
						{
							A.XIBB.A(mh, A.RRX.A(text));
						}
					}
					else
					{
						A.KMU.A(mh, A.WXU.A().DefaultLay);
						if (A.MPU.A(A.RRX.A(text)) > 15)
						{
							A.XIBB.A(mh, A.EJU.A(A.UKU.A(A.RRX.A(text), 0, 12), A.ADU.A(117011)));
						}
						else
						{
							A.XIBB.A(mh, A.RRX.A(text));
						}
					}
				}
				else
				{
					CustomMessageBox.CustomMessageBox.MessageBoxResult r = A.QNU.A(A.ADU.A(117018), A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
					return;
				}
			}
			else if (A.DKU.A(A.SDU.A(sender), A.ADU.A(42514)))
			{
				text2 = A.ZHBB.A(FoldersPath.Reference);
				text2 = A.EJU.A(text2, A.ADU.A(117107));
				text = A.EJU.A(text2, A.ADU.A(117142));
				// If this file does not exist the handler returns early. The busy state set on mf
				// in the other branches is not set here.
				if (!A.XJV.A(text))
				{
					return;
				}
			}
			else
			{
				A.YQU.A(mf, isStay: false);
				text2 = A.ZHBB.A(FoldersPath.Reference);
				if (A.ZTV.A(A.SDU.A(A.NBW.A(mh)), A.ADU.A(88250)))
				{
					text2 = A.AIBB.A(FoldersPath.Reference);
				}
				// The target folder is created if missing, so the path built below has a parent
				// folder.
				if (!A.HNX.A(text2))
				{
					A.BQZ.A(text2);
				}
				string layoutName;
				if (!A.ZTV.A(A.SDU.A(A.NBW.A(mh)), A.ADU.A(88255)) && !A.ZTV.A(A.SDU.A(A.NBW.A(mh)), A.ADU.A(88250)))
				{
					layoutName = A.SDU.A(A.NBW.A(mh));
				}
				else
				{
					// For names that match 88255 or 88250, the value is passed through CPV with 2
					// before being used as the layout name.
					layoutName = A.CPV.A(A.SDU.A(A.NBW.A(mh)), 2);
				}
				if (A.DKU.A(layoutName, A.WXU.A().DefaultLay))
				{
					text = A.SDU.A(A.NBW.A(mh));
				}
				else
				{
					text = A.LEU.A(text2, A.ADU.A(6615), A.CPV.A(A.SDU.A(A.NBW.A(mh)), 2));
				}
			}
			// If owh() returns false, the load is abandoned and mf is put back with isStay true.
			bool flag = owh();
			A.TDCB.A(this, !flag);
			if (!flag)
			{
				A.YQU.A(mf, isStay: true);
				return;
			}
			A.DSV.B(this, isLayoutLoading: true);
			try
			{
				if (A.BZAB.A(A.HDV.A(dockSiteMain), toolWndDynamicRepRun))
				{
					C(false);
				}
				string text4 = A.ADU.A(117173);
				try
				{
					// The first load attempt reads from the path. If it throws, the file is opened
					// again and its content is passed to the second loader. text4 records which
					// path succeeded, for the log.
					A.SDCB.A(gj, text, dockSiteMain);
				}
				catch (Exception)
				{
					text4 = A.ADU.A(117236);
					using (FileStream stream = A.LKU.A(text, FileMode.Open, FileAccess.Read))
					{
						docLayout = (string)A.XKU.A(A.KKU.A(), stream);
						A.RDCB.A(gj, docLayout, dockSiteMain);
					}
				}
				finally
				{
					// Runs whether or not loading succeeded, so the tab host always gets overflow
					// behaviour 5 after a load attempt.
					TabbedMdiHost tabbedMdiHost = A.QDCB.A(dockSiteMain) as TabbedMdiHost;
					if (tabbedMdiHost != null)
					{
						A.PDCB.A(tabbedMdiHost, (TabOverflowBehavior)5);
					}
				}
				A.WBU.A().D(text4);
			}
			catch (InvalidOperationException ex)
			{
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
			Constants.IsLayoutLoading = true;
			// Every watch control takes the current state of each tree button, so restored windows
			// match the toolbar.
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
			if (A.NBW.A(mh) != null)
			{
				if (A.DKU.A(A.SDU.A(A.NBW.A(mh)), A.WXU.A().DefaultLay))
				{
					// When the menu item is the default layout, text2 is cut to the folder without
					// its trailing separator, unlike the copy taken at line 166.
					text2 = A.UKU.A(A.WXU.A().DefaultLay, 0, A.RQBB.A(A.WXU.A().DefaultLay, A.ADU.A(6615)));
				}
			}
			D(A.CEU.A(text2, A.ADU.A(6615), text5, A.ADU.A(6615)), A.PGU.A(docLayout, A.ADU.A(20917)));
			// Constants.IsLayoutLoading stays true only while D runs. The check at the end of the
			// handler depends on it being cleared here.
			Constants.IsLayoutLoading = false;
			// The empty action is queued at Background priority, so work already queued at higher
			// priority runs first. This lets the panes from the new layout be in place before the
			// loop below reads them.
			A.VWU.A(A.WWU.B(this), DispatcherPriority.Background, new Action(delegate
			{
			}));
			foreach (ToolWindow toolWindow18 in A.HDV.A(dockSiteMain))
			{
				if (A.ZTV.A(A.XZU.A(toolWindow18), A.ADU.A(24510)) || A.ZTV.A(A.XZU.A(toolWindow18), A.ADU.A(24638)))
				{
					// Windows for which JOBB is true only have their collection entry updated. The
					// others are rebuilt from the items held for that key in
					// DicMarketWatchCollection.
					if (A.JOBB.A(toolWindow18))
					{
						if (A.ZLX.A(A.JIU.A(A.CHU.A()).DicMarketWatchCollection, A.XZU.A(toolWindow18)))
						{
							A.WLX.A(A.YIW.A(A.JIU.A(A.CHU.A()).DicMarketWatchCollection, A.XZU.A(toolWindow18)), true);
						}
					}
					else if (A.ZLX.A(A.JIU.A(A.CHU.A()).DicMarketWatchCollection, A.XZU.A(toolWindow18)))
					{
						List<MarketWatchItem> list = A.YIW.A(A.JIU.A(A.CHU.A()).DicMarketWatchCollection, A.XZU.A(toolWindow18)).marketWatchItems.Select((DataModel.Tick t) => new MarketWatchItem
						{
							InstrumentIdentifier = t.InstrumentIdentifier,
							ExchangeCode = t.Exchange
						}).ToList();
						B(list, A.YIW.A(A.JIU.A(A.CHU.A()).DicMarketWatchCollection, A.XZU.A(toolWindow18)));
					}
				}
			}
			// The loaded layout is recorded by menu item text, which is used both as the file and
			// as the name.
			UATLayOut uATLayOut = A.NDCB.A();
			uATLayOut.LayoutFile = A.MDCB.A(mh);
			uATLayOut.Name = A.MDCB.A(mh);
			A.NVU.A(uATLayOut);
		}
		else
		{
			CustomMessageBox.CustomMessageBox.MessageBoxResult result = A.QNU.A(A.ADU.A(117619), A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
		}
		// mf is put back here only when no load is still flagged. The early-return paths above do
		// not reach this line.
		if (!Constants.IsLayoutLoading)
		{
			A.YQU.A(mf, isStay: true);
		}
	}
}
