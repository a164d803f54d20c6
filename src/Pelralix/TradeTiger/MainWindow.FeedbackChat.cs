/*
 * Handles the window's feedback, chat, ticket-tracking and quick access toolbar clone events.
 * Three feedback clicks pass different looked-up strings into ShowFeedbackScreen, and a camera
 * click builds the same kind of window without a selection. The chat handler picks one of four
 * links by application ID and a boolean check. Ticket tracking either builds and opens a
 * BrowserOptions object or calls QYU.B when the dock-site check returns true. State shared across
 * calls is the wndErrorsScreen field, overwritten on each feedback open, and the ig counter used
 * to suffix clone names. Each handler's exceptions are caught and passed through SDU.A to
 * WBU.A().F instead of escaping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Runtime.Remoting;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Tools;
using Microsoft.Windows.Controls.Ribbon;
using A;
using Pelralix.TradeTiger.Links;




namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {

        #region Other connect
        
        /// <summary>
        /// Builds a new window object on each call and stores it in the shared wndErrorsScreen
        /// field, replacing whatever the previous call left there. The selection string e is
        /// assigned to currentWindowSelection and is also passed to FJCB.A together with the
        /// boolean from VAW.B(CHU.A()). SaveLayout is handed over last, after the window has been
        /// set up.
        /// </summary>
        private void ShowFeedbackScreen(string e)
        {
            try
            {
                wndErrorsScreen = GJCB.A();
                LFV.A(wndErrorsScreen, this);
                wndErrorsScreen.currentWindowSelection = e;
                FJCB.A(wndErrorsScreen, e, VAW.B(CHU.A()));
                EJCB.A(wndErrorsScreen, SaveLayout);
            }
            catch (Exception ex)
            {
                // Failures are logged through WBU rather than rethrown, so a failing feedback open
                // does not propagate out of the click handler; the logged text comes from
                // SDU.A(ex).
                WBU.A().F(SDU.A(ex));
            }
        }

        /// <summary>
        /// Appreciation, Enhancement and Query differ only in the looked-up string they pass, which
        /// ends up in currentWindowSelection.
        /// </summary>
        private void Appreciation_Click(object sender, RoutedEventArgs e)
        {
            ShowFeedbackScreen(ADU.A(125016));
        }

        private void Enhancement_Click(object sender, RoutedEventArgs e)
        {
            ShowFeedbackScreen(ADU.A(125041));
        }

        private void Query_Click(object sender, RoutedEventArgs e)
        {
            ShowFeedbackScreen(ADU.A(125090));
        }

        /// <summary>
        /// Runs the same create-and-attach steps as ShowFeedbackScreen, but sets no selection and
        /// sends the boolean to HJCB.A instead of FJCB.A. Here EJCB.A receives SaveLayout before
        /// HJCB.A runs, the reverse of ShowFeedbackScreen's order.
        /// </summary>
        private void rbtnFeelItSayItCamera_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Overwrites the same wndErrorsScreen field that ShowFeedbackScreen uses, so only
                // the latest window is referenced from it.
                wndErrorsScreen = GJCB.A();
                LFV.A(wndErrorsScreen, this);
                EJCB.A(wndErrorsScreen, SaveLayout);
                HJCB.A(wndErrorsScreen, VAW.B(CHU.A()));
            }
            catch (Exception ex)
            {
                WBU.A().F(SDU.A(ex));
            }
        }

        private void ChatWithUs_Click(object sender, RoutedEventArgs e)
        {
            OpenChatWithUs();
        }

        /// <summary>
        /// Chooses exactly one link and passes it to JCV.B along with this window, the same
        /// looked-up string and WebLinks.OpenSecure. Two tests decide which link is used: whether
        /// Constants.AppID equals AppIDs.CMR, and the boolean from VAW.B(CHU.A()). For example, a
        /// non-CMR ID with the boolean true uses the link built by IJCB.A from ADV.A() and YFU.A(),
        /// and the same ID with false uses LinkChatWithUsB4Login.
        /// </summary>
        private void OpenChatWithUs()
        {
            try
            {
                if (Constants.AppID == Constants.AppIDs.CMR)
                {
                    if (VAW.B(CHU.A()))
                    {
                        // With the CMR ID and the check true, the link is computed by JJCB.A from
                        // ADV.A() alone, whereas the non-CMR path also passes YFU.A().
                        JCV.B(this, JJCB.A(ADV.A()), ADU.A(125123), WebLinks.OpenSecure);
                    }
                    else
                    {
                        JCV.B(this, WebLinks.LinkChatwithB4longComm, ADU.A(125123), WebLinks.OpenSecure);
                    }
                    // This return keeps the CMR path from falling through to the generic links
                    // below.
                    return;
                }
                if (VAW.B(CHU.A()))
                {
                    JCV.B(this, IJCB.A(ADV.A(), YFU.A()), ADU.A(125123), WebLinks.OpenSecure);
                    // Returning here ensures that JCV.B is called only once per click.
                    return;
                }
                JCV.B(this, WebLinks.LinkChatWithUsB4Login, ADU.A(125123), WebLinks.OpenSecure);
            }
            catch (Exception e)
            {
                WBU.A().F(SDU.A(e));
            }
        }
        #endregion

        #region Report Issue
        /// <summary>
        /// Asks IDV.A whether the dock site already holds an entry for the string looked up from
        /// 115933. When the answer is false, a BrowserOptions object is filled in and opened
        /// through KEBB.A. Otherwise QYU.B is called with the same key and true. The check, MEBB.A
        /// and QYU.B all receive that one key string.
        /// </summary>
        private void TrackMyTicket_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!IDV.A(HDV.A(dockSiteMain), ADU.A(115933)))
                {
                    BrowserOptions browserOptions = EFV.A();
                    DFV.A(browserOptions, WebLinks.TrackMyTicket);
                    MEBB.A(browserOptions, ADU.A(115933));
                    CFV.A(browserOptions, ADU.A(125148));
                    // The action value joins a looked-up prefix with KJCB.A(WebLinks.TrackAction,
                    // null, null), whose two trailing arguments are passed as null.
                    FQU.A(browserOptions, EJU.A(ADU.A(125179), KJCB.A(WebLinks.TrackAction, null, null)));
                    VEV.A(browserOptions, ADU.A(10896), ADU.A(10921));
                    // The return prevents QYU.B from also running after the options are opened.
                    KEBB.A(this, WebLinks.OpenSecure, browserOptions, null, false);
                    return;
                }
                QYU.B(this, ADU.A(115933), true);
            }
            catch (Exception ex)
            {
                // The logged message starts with the same looked-up string that was given to CFV.A
                // above, followed by SDU.A(ex).
                WBU.A().F(EJU.A(ADU.A(125148), SDU.A(ex)));
            }
        }
        #endregion

        #region Ribbon Member Functions

        /// <summary>
        /// Builds a new copy of a ribbon control and hands it back through LJCB.A(e, copy). Work
        /// happens only when TKCB.A(e) is null. The element from SKCB.A(e) is then tested against
        /// RibbonButton, RibbonSplitButton and RibbonMenuButton in that order, and the source cast
        /// from UJBB.A(e) supplies the properties to copy. When the element matches none of the
        /// three types, no copy is produced, but ZXAB.A(e, true) still runs.
        /// </summary>
        private void Ribbon_Clone(object sender, RibbonQuickAccessToolBarCloneEventArgs e)
        {
            try
            {
                if (TKCB.A(e) == null)
                {
                    UIElement uIElement = SKCB.A(e);
                    if (QEU.A(HRZ.A(uIElement), REU.A(typeof(RibbonButton).TypeHandle)))
                    {
                        // The handler object keeps the source button in cbk, and its A method is
                        // attached to the copy below, so the copy's click handler can reach the
                        // source button.
                        AYT buttonHandler = new AYT();
                        // The ig field is incremented before the name is built, so the suffix uses
                        // the new value: with ig at 4, TIU.A(ref ig) receives 5. The value
                        // persists across calls as a window field.
                        ig++;
                        buttonHandler.cbk = RKCB.A();
                        buttonHandler.cbk = (UJBB.A(e) as RibbonButton);
                        // A failed cast leaves cbk null and skips the whole copy, so LJCB.A is not
                        // called for this event.
                        if (buttonHandler.cbk != null)
                        {
                            string text = EJU.A(XZU.A(buttonHandler.cbk), TIU.A(ref ig));
                            RibbonButton ribbonButton = RKCB.A();
                            BBW.A(ribbonButton, text);
                            // The first property is preferred; the second is copied only when the
                            // first is null, and neither is set when both are null.
                            if (QKCB.A(buttonHandler.cbk) != null)
                            {
                                TRV.A(ribbonButton, QKCB.A(buttonHandler.cbk));
                            }
                            else if (PKCB.A(buttonHandler.cbk) != null)
                            {
                                TRV.A(ribbonButton, PKCB.A(buttonHandler.cbk));
                            }
                            NKCB.A(ribbonButton, OKCB.A(buttonHandler.cbk));
                            LKCB.A(ribbonButton, MKCB.A(buttonHandler.cbk));
                            JKCB.A(ribbonButton, KKCB.A(buttonHandler.cbk));
                            // The copy gets the handler object's A method rather than the source's
                            // own handlers.
                            OZAB.A(ribbonButton, new RoutedEventHandler(buttonHandler.A));
                            LJCB.A(e, ribbonButton);
                        }
                    }
                    else if (QEU.A(HRZ.A(uIElement), REU.A(typeof(RibbonSplitButton).TypeHandle)))
                    {
                        // Split buttons follow the button pattern but also copy each
                        // RibbonMenuItem child. cbl holds the source, and the handler's A method
                        // is attached to the copy only after the children are built.
                        BYT splitButtonHandler = new BYT();
                        ig++;
                        splitButtonHandler.cbl = IKCB.A();
                        splitButtonHandler.cbl = (UJBB.A(e) as RibbonSplitButton);
                        if (splitButtonHandler.cbl != null)
                        {
                            string text2 = EJU.A(XZU.A(splitButtonHandler.cbl), TIU.A(ref ig));
                            RibbonSplitButton ribbonSplitButton = IKCB.A();
                            BBW.A(ribbonSplitButton, text2);
                            if (FKCB.A(splitButtonHandler.cbl) != null)
                            {
                                DKCB.A(ribbonSplitButton, FKCB.A(splitButtonHandler.cbl));
                            }
                            else if (EKCB.A(splitButtonHandler.cbl) != null)
                            {
                                DKCB.A(ribbonSplitButton, EKCB.A(splitButtonHandler.cbl));
                            }
                            BKCB.A(ribbonSplitButton, CKCB.A(splitButtonHandler.cbl));
                            XJCB.A(ribbonSplitButton, YJCB.A(splitButtonHandler.cbl));
                            ZJCB.A(ribbonSplitButton, AKCB.A(splitButtonHandler.cbl));
                            KOU.A(ribbonSplitButton, YTU.A(splitButtonHandler.cbl));
                            YQU.A(ribbonSplitButton, PGV.A(splitButtonHandler.cbl));
                            // The child count is read once into i before iterating; children that
                            // are not RibbonMenuItem are skipped and never reach the copy.
                            for (int i = NOU.A(FOU.A(splitButtonHandler.cbl)), index = 0; index < i; index++)
                            {
                                if (QEU.A(HRZ.A(MOU.A(FOU.A(splitButtonHandler.cbl), index)), REU.A(typeof(RibbonMenuItem).TypeHandle)))
                                {
                                    CYT menuItemHandler = new CYT();
                                    // Child names combine the copy's XZU value, a looked-up string
                                    // and the loop index, so the third child is named using index
                                    // 2.
                                    string text3 = LEU.A(XZU.A(ribbonSplitButton), ADU.A(125232), TIU.A(ref index));
                                    menuItemHandler.cbm = XHBB.A();
                                    menuItemHandler.cbm = (MOU.A(FOU.A(splitButtonHandler.cbl), index) as RibbonMenuItem);
                                    RibbonMenuItem ribbonMenuItem = XHBB.A();
                                    BBW.A(ribbonMenuItem, text3);
                                    if (menuItemHandler.cbm != null)
                                    {
                                        SIBB.A(ribbonMenuItem, MJCB.A(menuItemHandler.cbm));
                                        GOU.A(ribbonMenuItem, NZAB.A(menuItemHandler.cbm));
                                        KOU.A(ribbonMenuItem, YTU.A(menuItemHandler.cbm));
                                        YQU.A(ribbonMenuItem, PGV.A(menuItemHandler.cbm));
                                        DOU.A(ribbonMenuItem, new RoutedEventHandler(menuItemHandler.A));
                                    }
                                    // Every matching child produces a new item that is passed to
                                    // EOU.A with the copy's collection, even when the cast failed
                                    // and no properties were copied; the returned int is not read.
                                    int menuItemIndex = EOU.A(FOU.A(ribbonSplitButton), ribbonMenuItem);
                                }
                            }
                            HKCB.A(ribbonSplitButton, new RoutedEventHandler(splitButtonHandler.A));
                            LJCB.A(e, ribbonSplitButton);
                        }
                    }
                    else if (QEU.A(HRZ.A(uIElement), REU.A(typeof(RibbonMenuButton).TypeHandle)))
                    {
                        // Menu buttons get no handler object of their own; only their gallery and
                        // menu-item children do. Unlike the two branches above, ig is not
                        // incremented here, so the name uses the current counter value.
                        RibbonMenuButton ribbonMenuButton = GKCB.A();
                        ribbonMenuButton = (UJBB.A(e) as RibbonMenuButton);
                        if (ribbonMenuButton != null)
                        {
                            RibbonMenuButton ribbonMenuButton2 = GKCB.A();
                            YQU.A(ribbonMenuButton2, PGV.A(ribbonMenuButton));
                            if (FKCB.A(ribbonMenuButton) != null)
                            {
                                DKCB.A(ribbonMenuButton2, FKCB.A(ribbonMenuButton));
                            }
                            else if (EKCB.A(ribbonMenuButton) != null)
                            {
                                DKCB.A(ribbonMenuButton2, EKCB.A(ribbonMenuButton));
                            }
                            BKCB.A(ribbonMenuButton2, CKCB.A(ribbonMenuButton));
                            ZJCB.A(ribbonMenuButton2, AKCB.A(ribbonMenuButton));
                            XJCB.A(ribbonMenuButton2, YJCB.A(ribbonMenuButton));
                            KOU.A(ribbonMenuButton2, YTU.A(ribbonMenuButton));
                            YQU.A(ribbonMenuButton2, PGV.A(ribbonMenuButton));
                            string text4 = LEU.A(XZU.A(ribbonMenuButton), ADU.A(125245), TIU.A(ref ig));
                            BBW.A(ribbonMenuButton2, text4);
                            // Each child is handled by type. RibbonGallery children are copied
                            // along with their categories and items, RibbonMenuItem children are
                            // copied the same way as split-button items, and any other child is
                            // skipped.
                            for (int i = NOU.A(FOU.A(ribbonMenuButton)), index = 0; index < i; index++)
                            {
                                if (QEU.A(HRZ.A(MOU.A(FOU.A(ribbonMenuButton), index)), REU.A(typeof(RibbonGallery).TypeHandle)))
                                {
                                    DYT galleryHandler = new DYT();
                                    galleryHandler.cbn = WJCB.A();
                                    galleryHandler.cbn = (MOU.A(FOU.A(ribbonMenuButton), index) as RibbonGallery);
                                    if (galleryHandler.cbn != null)
                                    {
                                        RibbonGallery ribbonGallery = WJCB.A();
                                        // text4 is reused here and now built from index, the
                                        // gallery's position within the menu button.
                                        text4 = LEU.A(XZU.A(ribbonMenuButton), ADU.A(125258), TIU.A(ref index));
                                        BBW.A(ribbonGallery, text4);
                                        UJCB.A(ribbonGallery, VJCB.A(galleryHandler.cbn));
                                        FHV.A(ribbonGallery, YEV.A(galleryHandler.cbn));
                                        YQU.A(ribbonGallery, PGV.A(galleryHandler.cbn));
                                        KOU.A(ribbonGallery, YTU.A(galleryHandler.cbn));
                                        // Inside a gallery, only RibbonGalleryCategory and
                                        // RibbonSeparator children are copied; categories carry
                                        // their items, and separators get a fixed looked-up name.
                                        for (int k = NOU.A(FOU.A(galleryHandler.cbn)), categoryItem = 0; categoryItem < k; categoryItem++)
                                        {
                                        if (QEU.A(HRZ.A(MOU.A(FOU.A(galleryHandler.cbn), categoryItem)), REU.A(typeof(RibbonGalleryCategory).TypeHandle)))
                                        {
                                            RibbonGalleryCategory ribbonGalleryCategory = TJCB.A();
                                            text4 = LEU.A(XZU.A(ribbonGallery), ADU.A(125273), TIU.A(ref index));
                                            BBW.A(ribbonGalleryCategory, text4);
                                            RibbonGalleryCategory ribbonGalleryCategory2 = TJCB.A();
                                            ribbonGalleryCategory2 = (MOU.A(FOU.A(galleryHandler.cbn), categoryItem) as RibbonGalleryCategory);
                                            if (ribbonGalleryCategory2 != null)
                                            {
                                                GOU.A(ribbonGalleryCategory, NZAB.A(ribbonGalleryCategory2));
                                                // Every item slot produces a new RibbonGalleryItem
                                                // named from itemIndex, even when the source entry
                                                // is not a RibbonGalleryItem; in that case the copy
                                                // carries only its name.
                                                for (int j = NOU.A(FOU.A(ribbonGalleryCategory2)), itemIndex = 0; itemIndex < j; itemIndex++)
                                                {
                                                    string text5 = LEU.A(XZU.A(ribbonGallery), ADU.A(125286), TIU.A(ref itemIndex));
                                                    RibbonGalleryItem ribbonGalleryItem = SJCB.A();
                                                    ribbonGalleryItem = (MOU.A(FOU.A(ribbonGalleryCategory2), itemIndex) as RibbonGalleryItem);
                                                    RibbonGalleryItem ribbonGalleryItem2 = SJCB.A();
                                                    BBW.A(ribbonGalleryItem2, text5);
                                                    if (ribbonGalleryItem != null)
                                                    {
                                                        QJCB.A(ribbonGalleryItem2, RJCB.A(ribbonGalleryItem));
                                                        HAW.A(ribbonGalleryItem2, XFV.A(ribbonGalleryItem));
                                                        FHV.A(ribbonGalleryItem2, YEV.A(ribbonGalleryItem));
                                                        YQU.A(ribbonGalleryItem2, PGV.A(ribbonGalleryItem));
                                                        KOU.A(ribbonGalleryItem2, YTU.A(ribbonGalleryItem));
                                                        DHV.A(ribbonGalleryItem2, AFV.A(ribbonGalleryItem));
                                                    }
                                                    int galleryItemIndex = EOU.A(FOU.A(ribbonGalleryCategory), ribbonGalleryItem2);
                                                }
                                            }
                                            int categoryIndex = EOU.A(FOU.A(ribbonGallery), ribbonGalleryCategory);
                                        }
                                        else if (QEU.A(HRZ.A(MOU.A(FOU.A(galleryHandler.cbn), categoryItem)), REU.A(typeof(RibbonSeparator).TypeHandle)))
                                        {
                                            RibbonSeparator ribbonSeparator = VIBB.A();
                                            ribbonSeparator = (MOU.A(FOU.A(galleryHandler.cbn), categoryItem) as RibbonSeparator);
                                            RibbonSeparator separatorCopy = VIBB.A();
                                            BBW.A(separatorCopy, ADU.A(125295));
                                            if (ribbonSeparator != null)
                                            {
                                                // Only the single property read by PJCB.A is carried
                                                // over to the separator copy.
                                                OJCB.A(separatorCopy, PJCB.A(ribbonSeparator));
                                            }
                                            int separatorIndex = EOU.A(FOU.A(ribbonGallery), separatorCopy);
                                        }
                                        }
                                        // The gallery's RoutedPropertyChangedEventHandler<object>
                                        // is wired to galleryHandler.A, whose cbn field holds the
                                        // source gallery.
                                        NJCB.A(ribbonGallery, new RoutedPropertyChangedEventHandler<object>(galleryHandler.A));
                                        int galleryIndex = EOU.A(FOU.A(ribbonMenuButton2), ribbonGallery);
                                    }
                                }
                                else if (QEU.A(HRZ.A(MOU.A(FOU.A(ribbonMenuButton), index)), REU.A(typeof(RibbonMenuItem).TypeHandle)))
                                    {
                                        // EYT plays the same role for menu-button items that CYT
                                        // plays for split-button items: cbo keeps the source item,
                                        // and A is attached to the copy.
                                        EYT separatorHandler = new EYT();
                                        string text6 = LEU.A(XZU.A(ribbonMenuButton), ADU.A(125232), TIU.A(ref index));
                                        separatorHandler.cbo = XHBB.A();
                                        separatorHandler.cbo = (MOU.A(FOU.A(ribbonMenuButton), index) as RibbonMenuItem);
                                        RibbonMenuItem ribbonMenuItem2 = XHBB.A();
                                        BBW.A(ribbonMenuItem2, text6);
                                        if (separatorHandler.cbo != null)
                                        {
                                            YQU.A(ribbonMenuItem2, PGV.A(separatorHandler.cbo));
                                            KOU.A(ribbonMenuItem2, YTU.A(separatorHandler.cbo));
                                            SIBB.A(ribbonMenuItem2, MJCB.A(separatorHandler.cbo));
                                            GOU.A(ribbonMenuItem2, NZAB.A(separatorHandler.cbo));
                                            DOU.A(ribbonMenuItem2, new RoutedEventHandler(separatorHandler.A));
                                        }
                                        int separatorItemIndex = EOU.A(FOU.A(ribbonMenuButton2), ribbonMenuItem2);
                                    }
                                }
                            // The copy is handed back only after all of its children are built, so
                            // the event receives it fully populated.
                            LJCB.A(e, ribbonMenuButton2);
                        }
                    }
                    // Runs for every element that passed the null check, including types that
                    // matched no branch.
                    ZXAB.A(e, true);
                }
            }
            catch (Exception ex)
            {
                // Any failure during copying is logged here; when it happens before ZXAB.A(e,
                // true), that call is skipped.
                WBU.A().F(SDU.A(ex));
            }
        }

        #endregion

    }
}
