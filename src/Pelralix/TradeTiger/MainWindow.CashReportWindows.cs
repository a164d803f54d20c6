/*
 * Opens docking tool windows for order details and cash reports, or brings an existing one back to
 * the front. Each method looks up toolWndKey in the layout dock site of dockSiteMain. If no window
 * has that key, it builds a ToolWindow, turns on every dock, float, close and auto-hide option,
 * tags it with the key, adds it to the site, then sets its content and placement. Otherwise it
 * fetches the existing window, and in either case gives it focus. The three order-detail methods
 * all cascade new windows through the shared Constants.DetailsWndLastLocation. The report methods
 * reuse single content instances from ReportWindows.GetInstance(), mark that content as the active
 * report and record the open as a UATReportOpen carrying layoutName.
 */
#define TRACE
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.BulkOrder;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO.Ports;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;

#nullable disable
namespace Pelralix.TradeTiger;

public partial class MainWindow : Window
{
	/// <summary>
	/// Opens the admin order-detail window for one cash order row, or refreshes it if already open.
	/// Unlike the derivative methods, the reuse branch reloads the existing content with the new
	/// rpt and dr. A window opened here and a second call with the same key therefore show the
	/// latest row, not the first one.
	/// </summary>
	public void CreateCashOrderRptDetailsToolWndAdmin(string toolWndKey, ReportsName rpt, DataRow dr)
	{
		try
		{
			// The dock site lookup happens on every call rather than being cached, so the check
			// and the later AddDocWindow always use the site for the current dockSiteMain.
			if (!FuturisticPattern.CheckIfAlreadyLoaded(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey))
			{
				// The detail control is filled with the row before the tool window exists, so the
				// content is complete when it is attached after AddDocWindow.
				CashOrderRptDetails cashOrderRptDetails = new CashOrderRptDetails();
				cashOrderRptDetails.DisplayOrderDetails(rpt, dr, isAdmin: true);
				ToolCashOrderRptDetailsAdmin = new ToolWindow();
				// The order-detail windows attach ToolWindow_KeyUp to KeyUp, while the report
				// windows further down attach the same handler to KeyDown.
				ToolCashOrderRptDetailsAdmin.KeyUp += ToolWindow_KeyUp;
				ToolCashOrderRptDetailsAdmin.CanAttach = true;
				ToolCashOrderRptDetailsAdmin.CanAutoHide = true;
				ToolCashOrderRptDetailsAdmin.CanBecomeDocument = true;
				ToolCashOrderRptDetailsAdmin.CanClose = true;
				ToolCashOrderRptDetailsAdmin.CanDockBottom = true;
				ToolCashOrderRptDetailsAdmin.CanDockLeft = true;
				ToolCashOrderRptDetailsAdmin.CanDockRight = true;
				ToolCashOrderRptDetailsAdmin.CanDockTop = true;
				ToolCashOrderRptDetailsAdmin.CanFloat = true;
				// Key and window id both take toolWndKey, the same value later passed to
				// CheckIfAlreadyLoaded and GetDocWindow on repeat calls.
				ToolCashOrderRptDetailsAdmin.Key = toolWndKey;
				MiscMethods.SetWindowId(ToolCashOrderRptDetailsAdmin, toolWndKey);
				// When SsboCode is null, DBNull or empty the title is just the order number, for
				// example "Order Details - 1234". Otherwise the code is appended, giving "Order
				// Details - 1234 - AB".
				ToolCashOrderRptDetailsAdmin.Title = ((dr[OrderReportColumns.SsboCode] == null || dr[OrderReportColumns.SsboCode] == DBNull.Value || string.IsNullOrEmpty(dr[OrderReportColumns.SsboCode].ToString())) ? $"Order Details - {dr[OrderReportColumns.OrderNumber]}" : $"Order Details - {dr[OrderReportColumns.OrderNumber]} - {dr[OrderReportColumns.SsboCode]}");
				MiscMethods.SetWndShowState(ToolCashOrderRptDetailsAdmin, 0);
				FuturisticPattern.AddDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), ToolCashOrderRptDetailsAdmin);
				ToolCashOrderRptDetailsAdmin.Content = cashOrderRptDetails;
				System.Windows.Point position = default(System.Windows.Point);
				// DetailsWndLastLocation is static and shared by all three order-detail methods,
				// so new windows cascade across them. Hitting the value (450,-260) resets it to
				// (900,190); otherwise each new window subtracts 50 from both parts. Starting from
				// (900,190), nine steps reach (450,-260), so the tenth new window after a reset
				// triggers the next reset.
				if (Constants.DetailsWndLastLocation == new System.Windows.Point(450.0, -260.0))
				{
					Constants.DetailsWndLastLocation.X = 900.0;
					Constants.DetailsWndLastLocation.Y = 190.0;
				}
				else
				{
					Constants.DetailsWndLastLocation.X = Constants.DetailsWndLastLocation.X - 50.0;
					Constants.DetailsWndLastLocation.Y = Constants.DetailsWndLastLocation.Y - 50.0;
				}
				// Half the stored value is taken from the screen centre, so each 50 decrement
				// moves the window 25 right and 25 down. On a 1920x1040 maximized area, (900,190)
				// gives (510,425) and the next value (850,140) gives (535,450).
				position.X = SystemParameters.MaximizedPrimaryScreenWidth / 2.0 - Constants.DetailsWndLastLocation.X / 2.0;
				position.Y = SystemParameters.MaximizedPrimaryScreenHeight / 2.0 - Constants.DetailsWndLastLocation.Y / 2.0;
				// Every order-detail window is sized 870 by 200, whatever its cascade position.
				MiscMethods.SetWndLocAndSize(ToolCashOrderRptDetailsAdmin, position, new System.Windows.Size(870.0, 200.0));
			}
			else
			{
				// The window already exists, so the cascade position is neither read nor advanced.
				ToolCashOrderRptDetailsAdmin = FuturisticPattern.GetDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey);
				// If the found window's content is not a CashOrderRptDetails, it is focused
				// without being refreshed.
				if (ToolCashOrderRptDetailsAdmin.Content is CashOrderRptDetails cashOrderRptDetails2)
				{
					cashOrderRptDetails2.DisplayOrderDetails(rpt, dr, isAdmin: true);
				}
			}
			// Focus runs on both branches, so a repeat call with the same key just raises the
			// window.
			MiscMethods.GoFocus(ToolCashOrderRptDetailsAdmin);
		}
		catch (Exception ex)
		{
			// Any failure is only logged with message and stack trace, and the caller gets no
			// signal.
			Logger.Logger.Instance.LogError("CreateCashDetailTooltWndAdmin:- " + ex.Message + "| StackTrace:- " + ex.StackTrace);
		}
	}

	/// <summary>
	/// Opens the derivative order-detail window for one row, with the row given to the
	/// DeriOrderRptDetails constructor. rpt is not passed on here. On a repeat call with the same
	/// key, the existing window keeps the row it was built with.
	/// </summary>
	public void CreateDeriOrderRptDetailsToolWnd(string toolWndKey, ReportsName rpt, DataRow dr)
	{
		try
		{
			if (!FuturisticPattern.CheckIfAlreadyLoaded(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey))
			{
				DeriOrderRptDetails deriOrderRptDetails = new DeriOrderRptDetails(dr);
				ToolDerihOrderRptDetails = new ToolWindow();
				ToolDerihOrderRptDetails.KeyUp += ToolWindow_KeyUp;
				ToolDerihOrderRptDetails.CanAttach = true;
				ToolDerihOrderRptDetails.CanAutoHide = true;
				ToolDerihOrderRptDetails.CanBecomeDocument = true;
				ToolDerihOrderRptDetails.CanClose = true;
				ToolDerihOrderRptDetails.CanDockBottom = true;
				ToolDerihOrderRptDetails.CanDockLeft = true;
				ToolDerihOrderRptDetails.CanDockRight = true;
				ToolDerihOrderRptDetails.CanDockTop = true;
				ToolDerihOrderRptDetails.CanFloat = true;
				ToolDerihOrderRptDetails.Key = toolWndKey;
				MiscMethods.SetWindowId(ToolDerihOrderRptDetails, toolWndKey);
				ToolDerihOrderRptDetails.Title = ((dr[OrderReportColumns.SsboCode] == null || dr[OrderReportColumns.SsboCode] == DBNull.Value || string.IsNullOrEmpty(dr[OrderReportColumns.SsboCode].ToString())) ? $"Order Details - {dr[OrderReportColumns.OrderNumber]}" : $"Order Details - {dr[OrderReportColumns.OrderNumber]} - {dr[OrderReportColumns.SsboCode]}");
				MiscMethods.SetWndShowState(ToolDerihOrderRptDetails, 0);
				FuturisticPattern.AddDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), ToolDerihOrderRptDetails);
				ToolDerihOrderRptDetails.Content = deriOrderRptDetails;
				System.Windows.Point position = default(System.Windows.Point);
				// Same cascade as the cash detail window, advancing the shared
				// DetailsWndLastLocation. Opening windows of either kind moves the next one of any
				// kind.
				if (Constants.DetailsWndLastLocation == new System.Windows.Point(450.0, -260.0))
				{
					Constants.DetailsWndLastLocation.X = 900.0;
					Constants.DetailsWndLastLocation.Y = 190.0;
				}
				else
				{
					Constants.DetailsWndLastLocation.X = Constants.DetailsWndLastLocation.X - 50.0;
					Constants.DetailsWndLastLocation.Y = Constants.DetailsWndLastLocation.Y - 50.0;
				}
				position.X = SystemParameters.MaximizedPrimaryScreenWidth / 2.0 - Constants.DetailsWndLastLocation.X / 2.0;
				position.Y = SystemParameters.MaximizedPrimaryScreenHeight / 2.0 - Constants.DetailsWndLastLocation.Y / 2.0;
				MiscMethods.SetWndLocAndSize(ToolDerihOrderRptDetails, position, new System.Windows.Size(870.0, 200.0));
			}
			else
			{
				// The found window is only stored and focused. Its content is not rebuilt from the
				// new dr.
				ToolDerihOrderRptDetails = FuturisticPattern.GetDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey);
			}
			MiscMethods.GoFocus(ToolDerihOrderRptDetails);
		}
		catch (Exception ex)
		{
			Logger.Logger.Instance.LogError("CreateDerivativeDetailTooltWnd:- " + ex.Message + "| StackTrace:- " + ex.StackTrace);
		}
	}

	/// <summary>
	/// Works like the non-admin derivative method but keeps the window in
	/// ToolDerihOrderRptDetailsAdmin, so admin and non-admin windows are tracked in separate
	/// fields. The content is the same DeriOrderRptDetails type, built from the row alone.
	/// </summary>
	public void CreateDeriOrderRptDetailsToolWndAdmin(string toolWndKey, ReportsName rpt, DataRow dr)
	{
		try
		{
			if (!FuturisticPattern.CheckIfAlreadyLoaded(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey))
			{
				DeriOrderRptDetails deriOrderRptDetails = new DeriOrderRptDetails(dr);
				ToolDerihOrderRptDetailsAdmin = new ToolWindow();
				ToolDerihOrderRptDetailsAdmin.KeyUp += ToolWindow_KeyUp;
				ToolDerihOrderRptDetailsAdmin.CanAttach = true;
				ToolDerihOrderRptDetailsAdmin.CanAutoHide = true;
				ToolDerihOrderRptDetailsAdmin.CanBecomeDocument = true;
				ToolDerihOrderRptDetailsAdmin.CanClose = true;
				ToolDerihOrderRptDetailsAdmin.CanDockBottom = true;
				ToolDerihOrderRptDetailsAdmin.CanDockLeft = true;
				ToolDerihOrderRptDetailsAdmin.CanDockRight = true;
				ToolDerihOrderRptDetailsAdmin.CanDockTop = true;
				ToolDerihOrderRptDetailsAdmin.CanFloat = true;
				ToolDerihOrderRptDetailsAdmin.Key = toolWndKey;
				MiscMethods.SetWindowId(ToolDerihOrderRptDetailsAdmin, toolWndKey);
				ToolDerihOrderRptDetailsAdmin.Title = ((dr[OrderReportColumns.SsboCode] == null || dr[OrderReportColumns.SsboCode] == DBNull.Value || string.IsNullOrEmpty(dr[OrderReportColumns.SsboCode].ToString())) ? $"Order Details - {dr[OrderReportColumns.OrderNumber]}" : $"Order Details - {dr[OrderReportColumns.OrderNumber]} - {dr[OrderReportColumns.SsboCode]}");
				MiscMethods.SetWndShowState(ToolDerihOrderRptDetailsAdmin, 0);
				FuturisticPattern.AddDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), ToolDerihOrderRptDetailsAdmin);
				ToolDerihOrderRptDetailsAdmin.Content = deriOrderRptDetails;
				System.Windows.Point position = default(System.Windows.Point);
				// Shares the cascade state with the other two detail methods, so the reset after
				// nine steps is counted across all of them.
				if (Constants.DetailsWndLastLocation == new System.Windows.Point(450.0, -260.0))
				{
					Constants.DetailsWndLastLocation.X = 900.0;
					Constants.DetailsWndLastLocation.Y = 190.0;
				}
				else
				{
					Constants.DetailsWndLastLocation.X = Constants.DetailsWndLastLocation.X - 50.0;
					Constants.DetailsWndLastLocation.Y = Constants.DetailsWndLastLocation.Y - 50.0;
				}
				position.X = SystemParameters.MaximizedPrimaryScreenWidth / 2.0 - Constants.DetailsWndLastLocation.X / 2.0;
				position.Y = SystemParameters.MaximizedPrimaryScreenHeight / 2.0 - Constants.DetailsWndLastLocation.Y / 2.0;
				MiscMethods.SetWndLocAndSize(ToolDerihOrderRptDetailsAdmin, position, new System.Windows.Size(870.0, 200.0));
			}
			else
			{
				// On reuse the content keeps its original row.
				ToolDerihOrderRptDetailsAdmin = FuturisticPattern.GetDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey);
			}
			MiscMethods.GoFocus(ToolDerihOrderRptDetailsAdmin);
		}
		catch (Exception ex)
		{
			Logger.Logger.Instance.LogError("CreateDerivativeDetailTooltWnd:- " + ex.Message + "| StackTrace:- " + ex.StackTrace);
		}
	}

	/// <summary>
	/// Shows the cash net position report, whose content is the single CashNetPosRptWindow held by
	/// ReportWindows. Opening, closing and reopening therefore shows the same control and its data
	/// rather than a fresh one. layoutName only feeds the UAT record and defaults to an empty
	/// string.
	/// </summary>
	public void CreateCashNetPositionReportToolWindow(string toolWndKey, string layoutName = "")
	{
		try
		{
			if (!FuturisticPattern.CheckIfAlreadyLoaded(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey))
			{
				ToolWndCashNetPosReport = new ToolWindow();
				// Report windows route KeyDown to ToolWindow_KeyUp.
				ToolWndCashNetPosReport.KeyDown += ToolWindow_KeyUp;
				// The header is set on the shared content with the window key before the content
				// is placed in the new window.
				MiscMethods.SetHeader(ReportWindows.GetInstance().CashNetPosRptWindow, toolWndKey);
				ToolWndCashNetPosReport.Content = ReportWindows.GetInstance().CashNetPosRptWindow;
				ToolWndCashNetPosReport.CanAttach = true;
				ToolWndCashNetPosReport.CanAutoHide = true;
				ToolWndCashNetPosReport.CanBecomeDocument = true;
				ToolWndCashNetPosReport.CanClose = true;
				ToolWndCashNetPosReport.CanDockBottom = true;
				ToolWndCashNetPosReport.CanDockLeft = true;
				ToolWndCashNetPosReport.CanDockRight = true;
				ToolWndCashNetPosReport.CanDockTop = true;
				ToolWndCashNetPosReport.CanFloat = true;
				ToolWndCashNetPosReport.Key = toolWndKey;
				MiscMethods.SetWindowId(ToolWndCashNetPosReport, toolWndKey);
				MiscMethods.SetWndShowState(ToolWndCashNetPosReport, 0);
				FuturisticPattern.AddDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), ToolWndCashNetPosReport);
				// Offset from the screen centre by a fixed (450,207), with size 980 by 415. On a
				// 1920x1040 area that gives (510,313); every report opens at the same point, with
				// no cascade.
				MiscMethods.SetWndLocAndSize(ToolWndCashNetPosReport, new System.Windows.Point(SystemParameters.MaximizedPrimaryScreenWidth / 2.0 - 450.0, SystemParameters.MaximizedPrimaryScreenHeight / 2.0 - 207.0), new System.Windows.Size(980.0, 415.0));
			}
			else
			{
				ToolWndCashNetPosReport = FuturisticPattern.GetDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey);
				// Content is assigned again on reuse, putting the shared report control back into
				// the found window.
				ToolWndCashNetPosReport.Content = ReportWindows.GetInstance().CashNetPosRptWindow;
			}
			MiscMethods.GoFocus(ToolWndCashNetPosReport);
			// The creation branch sets no Title, so unless something else has set one, the window
			// ends up titled "DefaultLayout". This also runs on reuse, filling in a title that is
			// empty.
			if (string.IsNullOrEmpty(ToolWndCashNetPosReport.Title))
			{
				ToolWndCashNetPosReport.Title = "DefaultLayout";
			}
			// Marks the shared report content as active after focus, on both branches.
			MiscMethods.SetActiveReport(ReportWindows.GetInstance().CashNetPosRptWindow);
            // An open is recorded on every call, including repeat calls that only refocus an
            // existing window.
            var rpt = new UATReportOpen
            {
                LayoutName = layoutName
            };
			PIMethods.UATLogger(rpt);
		}
		catch (Exception ex)
		{
			// Unlike the order-detail methods, failures here are logged through LogException with
			// the exception object.
			Logger.Logger.Instance.LogException("CreateCashNetPositionReportToolWindow:- ", ex);
		}
	}

	/// <summary>
	/// Same open-or-reuse flow as the net position report, using the shared CashDPSRRptWindow
	/// content, the same placement and size, and the same title default.
	/// </summary>
	public void CreateCashDPSRReportToolWindow(string toolWndKey, string layoutName = "")
	{
		try
		{
			if (!FuturisticPattern.CheckIfAlreadyLoaded(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey))
			{
				ToolWndCashDPSRReport = new ToolWindow();
				ToolWndCashDPSRReport.KeyDown += ToolWindow_KeyUp;
				// As with net position, header and content are set before the window is added to
				// the dock site.
				MiscMethods.SetHeader(ReportWindows.GetInstance().CashDPSRRptWindow, toolWndKey);
				ToolWndCashDPSRReport.Content = ReportWindows.GetInstance().CashDPSRRptWindow;
				ToolWndCashDPSRReport.CanAttach = true;
				ToolWndCashDPSRReport.CanAutoHide = true;
				ToolWndCashDPSRReport.CanBecomeDocument = true;
				ToolWndCashDPSRReport.CanClose = true;
				ToolWndCashDPSRReport.CanDockBottom = true;
				ToolWndCashDPSRReport.CanDockLeft = true;
				ToolWndCashDPSRReport.CanDockRight = true;
				ToolWndCashDPSRReport.CanDockTop = true;
				ToolWndCashDPSRReport.CanFloat = true;
				ToolWndCashDPSRReport.Key = toolWndKey;
				MiscMethods.SetWindowId(ToolWndCashDPSRReport, toolWndKey);
				MiscMethods.SetWndShowState(ToolWndCashDPSRReport, 0);
				FuturisticPattern.AddDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), ToolWndCashDPSRReport);
				MiscMethods.SetWndLocAndSize(ToolWndCashDPSRReport, new System.Windows.Point(SystemParameters.MaximizedPrimaryScreenWidth / 2.0 - 450.0, SystemParameters.MaximizedPrimaryScreenHeight / 2.0 - 207.0), new System.Windows.Size(980.0, 415.0));
			}
			else
			{
				ToolWndCashDPSRReport = FuturisticPattern.GetDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey);
				// On reuse the single DPSR content is put back into the found window.
				ToolWndCashDPSRReport.Content = ReportWindows.GetInstance().CashDPSRRptWindow;
			}
			MiscMethods.GoFocus(ToolWndCashDPSRReport);
			if (string.IsNullOrEmpty(ToolWndCashDPSRReport.Title))
			{
				ToolWndCashDPSRReport.Title = "DefaultLayout";
			}
			// The DPSR content becomes the active report, followed by the UAT record with
			// layoutName.
			MiscMethods.SetActiveReport(ReportWindows.GetInstance().CashDPSRRptWindow);
            var rpt = new UATReportOpen
            {
                LayoutName = layoutName
            };
			PIMethods.UATLogger(rpt);
		}
		catch (Exception ex)
		{
			Logger.Logger.Instance.LogException("CreateCashNetPositionReportToolWindow:- ", ex);
		}
	}

	/// <summary>
	/// Shows the unsettled position report from the shared cashUnsettledRptwindow instance. Unlike
	/// the net position and DPSR methods, header and content are set only after the window is added
	/// to the dock site.
	/// </summary>
	public void CreateCashUnsettledPosReportToolWindow(string toolWndKey, string layoutName = "")
	{
		try
		{
			if (!FuturisticPattern.CheckIfAlreadyLoaded(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey))
			{
				ToolWndUnsettledPosReport = new ToolWindow();
				ToolWndUnsettledPosReport.KeyDown += ToolWindow_KeyUp;
				ToolWndUnsettledPosReport.CanAttach = true;
				ToolWndUnsettledPosReport.CanAutoHide = true;
				ToolWndUnsettledPosReport.CanBecomeDocument = true;
				ToolWndUnsettledPosReport.CanClose = true;
				ToolWndUnsettledPosReport.CanDockBottom = true;
				ToolWndUnsettledPosReport.CanDockLeft = true;
				ToolWndUnsettledPosReport.CanDockRight = true;
				ToolWndUnsettledPosReport.CanDockTop = true;
				ToolWndUnsettledPosReport.CanFloat = true;
				ToolWndUnsettledPosReport.Key = toolWndKey;
				MiscMethods.SetWindowId(ToolWndUnsettledPosReport, toolWndKey);
				MiscMethods.SetWndShowState(ToolWndUnsettledPosReport, 0);
				FuturisticPattern.AddDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), ToolWndUnsettledPosReport);
				// Header and content follow AddDocWindow here, so the window joins the site empty
				// and is filled right after.
				MiscMethods.SetHeader(ReportWindows.GetInstance().cashUnsettledRptwindow, toolWndKey);
				ToolWndUnsettledPosReport.Content = ReportWindows.GetInstance().cashUnsettledRptwindow;
				// Same centre offset and 980 by 415 size as the other cash reports.
				MiscMethods.SetWndLocAndSize(ToolWndUnsettledPosReport, new System.Windows.Point(SystemParameters.MaximizedPrimaryScreenWidth / 2.0 - 450.0, SystemParameters.MaximizedPrimaryScreenHeight / 2.0 - 207.0), new System.Windows.Size(980.0, 415.0));
			}
			else
			{
				ToolWndUnsettledPosReport = FuturisticPattern.GetDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey);
				// Reuse puts the shared unsettled content back into the found window.
				ToolWndUnsettledPosReport.Content = ReportWindows.GetInstance().cashUnsettledRptwindow;
			}
			MiscMethods.GoFocus(ToolWndUnsettledPosReport);
			if (string.IsNullOrEmpty(ToolWndUnsettledPosReport.Title))
			{
				ToolWndUnsettledPosReport.Title = "DefaultLayout";
			}
			// Active report and UAT record follow the same pattern as the other reports.
			MiscMethods.SetActiveReport(ReportWindows.GetInstance().cashUnsettledRptwindow);
            var rpt = new UATReportOpen
            {
                LayoutName = layoutName
            };
			PIMethods.UATLogger(rpt);
		}
		catch (Exception ex)
		{
			Logger.Logger.Instance.LogException("CreateCashUnsettledPositionReportToolWindow:- ", ex);
		}
	}

	/// <summary>
	/// Shows the limit statement report from the shared cashLimitstmtRptWindow. The flow matches
	/// the unsettled report, including setting header and content after AddDocWindow.
	/// </summary>
	public void CreateCashLimitStmtReportToolWindow(string toolWndKey, string layoutName = "")
	{
		try
		{
			if (!FuturisticPattern.CheckIfAlreadyLoaded(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey))
			{
				ToolWndLimitSmtReport = new ToolWindow();
				ToolWndLimitSmtReport.KeyDown += ToolWindow_KeyUp;
				ToolWndLimitSmtReport.CanAttach = true;
				ToolWndLimitSmtReport.CanAutoHide = true;
				ToolWndLimitSmtReport.CanBecomeDocument = true;
				ToolWndLimitSmtReport.CanClose = true;
				ToolWndLimitSmtReport.CanDockBottom = true;
				ToolWndLimitSmtReport.CanDockLeft = true;
				ToolWndLimitSmtReport.CanDockRight = true;
				ToolWndLimitSmtReport.CanDockTop = true;
				ToolWndLimitSmtReport.CanFloat = true;
				ToolWndLimitSmtReport.Key = toolWndKey;
				MiscMethods.SetWindowId(ToolWndLimitSmtReport, toolWndKey);
				MiscMethods.SetWndShowState(ToolWndLimitSmtReport, 0);
				FuturisticPattern.AddDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), ToolWndLimitSmtReport);
				MiscMethods.SetHeader(ReportWindows.GetInstance().cashLimitstmtRptWindow, toolWndKey);
				ToolWndLimitSmtReport.Content = ReportWindows.GetInstance().cashLimitstmtRptWindow;
				// The window is taller than the other reports, 980 by 510, but keeps the same 207
				// vertical offset from the centre. Its lower edge therefore sits further down the
				// screen.
				MiscMethods.SetWndLocAndSize(ToolWndLimitSmtReport, new System.Windows.Point(SystemParameters.MaximizedPrimaryScreenWidth / 2.0 - 450.0, SystemParameters.MaximizedPrimaryScreenHeight / 2.0 - 207.0), new System.Windows.Size(980.0, 510.0));
			}
			else
			{
				ToolWndLimitSmtReport = FuturisticPattern.GetDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey);
				// On reuse the shared limit statement content is assigned again.
				ToolWndLimitSmtReport.Content = ReportWindows.GetInstance().cashLimitstmtRptWindow;
			}
			MiscMethods.GoFocus(ToolWndLimitSmtReport);
			if (string.IsNullOrEmpty(ToolWndLimitSmtReport.Title))
			{
				ToolWndLimitSmtReport.Title = "DefaultLayout";
			}
			// Marks the limit statement content active and records the open with layoutName.
			MiscMethods.SetActiveReport(ReportWindows.GetInstance().cashLimitstmtRptWindow);
            var rpt = new UATReportOpen
            {
                LayoutName = layoutName
            };
			PIMethods.UATLogger(rpt);
		}
		catch (Exception ex)
		{
			Logger.Logger.Instance.LogException("CreateLimitSmtReportToolWindow:- ", ex);
		}
	}

	/// <summary>
	/// Shows the obligation report from the shared cashCaObligationRptWindow, following the same
	/// order as the unsettled and limit statement methods.
	/// </summary>
	public void CreateCashobligationToolWindow(string toolWndKey, string layoutName = "")
	{
		try
		{
			if (!FuturisticPattern.CheckIfAlreadyLoaded(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey))
			{
				ToolWndCashObligationReport = new ToolWindow();
				ToolWndCashObligationReport.KeyDown += ToolWindow_KeyUp;
				ToolWndCashObligationReport.CanAttach = true;
				ToolWndCashObligationReport.CanAutoHide = true;
				ToolWndCashObligationReport.CanBecomeDocument = true;
				ToolWndCashObligationReport.CanClose = true;
				ToolWndCashObligationReport.CanDockBottom = true;
				ToolWndCashObligationReport.CanDockLeft = true;
				ToolWndCashObligationReport.CanDockRight = true;
				ToolWndCashObligationReport.CanDockTop = true;
				ToolWndCashObligationReport.CanFloat = true;
				ToolWndCashObligationReport.Key = toolWndKey;
				MiscMethods.SetWindowId(ToolWndCashObligationReport, toolWndKey);
				MiscMethods.SetWndShowState(ToolWndCashObligationReport, 0);
				FuturisticPattern.AddDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), ToolWndCashObligationReport);
				MiscMethods.SetHeader(ReportWindows.GetInstance().cashCaObligationRptWindow, toolWndKey);
				ToolWndCashObligationReport.Content = ReportWindows.GetInstance().cashCaObligationRptWindow;
				// Uses the common report placement of centre minus (450,207) with size 980 by 415.
				MiscMethods.SetWndLocAndSize(ToolWndCashObligationReport, new System.Windows.Point(SystemParameters.MaximizedPrimaryScreenWidth / 2.0 - 450.0, SystemParameters.MaximizedPrimaryScreenHeight / 2.0 - 207.0), new System.Windows.Size(980.0, 415.0));
			}
			else
			{
				ToolWndCashObligationReport = FuturisticPattern.GetDocWindow(DtdLoggingService.GetLayoutDockSite(dockSiteMain), toolWndKey);
				// On reuse the shared obligation content is placed back into the found window.
				ToolWndCashObligationReport.Content = ReportWindows.GetInstance().cashCaObligationRptWindow;
			}
			MiscMethods.GoFocus(ToolWndCashObligationReport);
			if (string.IsNullOrEmpty(ToolWndCashObligationReport.Title))
			{
				ToolWndCashObligationReport.Title = "DefaultLayout";
			}
			// Active report is set and the UAT open is recorded on both branches.
			MiscMethods.SetActiveReport(ReportWindows.GetInstance().cashCaObligationRptWindow);
            var rpt = new UATReportOpen
            {
                LayoutName = layoutName
            };
			PIMethods.UATLogger(rpt);
		}
		catch (Exception ex)
		{
			// Failures are logged with the exception and not rethrown, so callers cannot tell
			// whether the window opened.
			Logger.Logger.Instance.LogException("CreateCashobligationTooltWindow:- ", ex);
		}
	}
}
