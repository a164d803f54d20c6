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
}
