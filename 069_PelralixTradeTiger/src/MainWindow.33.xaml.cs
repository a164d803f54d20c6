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
        /// Applies the theme named by e and updates the twelve related controls. A null or
        /// unrecognised name gets the same result as the first named theme.
        /// </summary>
        private void ApplyTheme(string e)
        {
            try
            {
                DJCB.A(ii);
                // In every branch exactly two of the twelve controls receive false and the other
                // ten receive true. Adding a theme means adding a branch that follows the same
                // pattern, so that no two themes leave the same pair set to false.
                if (e != null)
                {
                    if (DKU.A(e, ADU.A(86159)))
                    {
                        KXAB.A(ii, DFU.A(ADU.A(122584), UriKind.Absolute));
                        YQU.A(lz, false);
                        YQU.A(me, true);
                        YQU.A(mb, true);
                        YQU.A(md, true);
                        YQU.A(ma, true);
                        YQU.A(mc, true);
                        YQU.A(NI, true);
                        YQU.A(KI, false);
                        YQU.A(PI, true);
                        YQU.A(MI, true);
                        YQU.A(OI, true);
                        YQU.A(LI, true);
                    }
                    else if (DKU.A(e, ADU.A(86148)))
                    {
                        KXAB.A(ii, DFU.A(ADU.A(122796), UriKind.Absolute));
                        YQU.A(lz, true);
                        YQU.A(me, false);
                        YQU.A(mb, true);
                        YQU.A(md, true);
                        YQU.A(ma, true);
                        YQU.A(KI, true);
                        YQU.A(PI, false);
                        YQU.A(mc, true);
                        YQU.A(NI, true);
                        YQU.A(MI, true);
                        YQU.A(OI, true);
                        YQU.A(LI, true);
                    }
                    else if (DKU.A(e, ADU.A(86175)))
                    {
                        KXAB.A(ii, DFU.A(ADU.A(123008), UriKind.Absolute));
                        YQU.A(lz, true);
                        YQU.A(me, true);
                        YQU.A(mb, false);
                        YQU.A(md, true);
                        YQU.A(ma, true);
                        YQU.A(KI, true);
                        YQU.A(PI, true);
                        YQU.A(MI, false);
                        YQU.A(OI, true);
                        YQU.A(LI, true);
                        YQU.A(mc, true);
                        YQU.A(NI, true);
                    }
                    else if (DKU.A(e, ADU.A(86180)))
                    {
                        KXAB.A(ii, DFU.A(ADU.A(123214), UriKind.Absolute));
                        YQU.A(lz, true);
                        YQU.A(me, true);
                        YQU.A(mb, true);
                        YQU.A(md, false);
                        YQU.A(ma, true);
                        YQU.A(KI, true);
                        YQU.A(PI, true);
                        YQU.A(MI, true);
                        YQU.A(OI, false);
                        YQU.A(LI, true);
                        YQU.A(mc, true);
                        YQU.A(NI, true);
                    }
                    else if (DKU.A(e, ADU.A(86170)))
                    {
                        KXAB.A(ii, DFU.A(ADU.A(123420), UriKind.Absolute));
                        YQU.A(lz, true);
                        YQU.A(me, true);
                        YQU.A(mb, true);
                        YQU.A(md, true);
                        YQU.A(ma, false);
                        YQU.A(KI, true);
                        YQU.A(PI, true);
                        YQU.A(MI, true);
                        YQU.A(OI, true);
                        YQU.A(LI, false);
                        YQU.A(mc, true);
                        YQU.A(NI, true);
                    }
                    else if (DKU.A(e, ADU.A(86185)))
                    {
                        KXAB.A(ii, DFU.A(ADU.A(123626), UriKind.Absolute));
                        YQU.A(lz, true);
                        YQU.A(me, true);
                        YQU.A(mb, true);
                        YQU.A(md, true);
                        YQU.A(mc, false);
                        YQU.A(ma, true);
                        YQU.A(KI, true);
                        YQU.A(PI, true);
                        YQU.A(MI, true);
                        YQU.A(OI, true);
                        YQU.A(NI, false);
                        YQU.A(LI, true);
                    }
                    else
                    {
                        // An unrecognised name falls back to exactly what the first branch sets.
                        KXAB.A(ii, DFU.A(ADU.A(122584), UriKind.Absolute));
                        YQU.A(lz, false);
                        YQU.A(me, true);
                        YQU.A(mb, true);
                        YQU.A(md, true);
                        YQU.A(ma, true);
                        YQU.A(mc, true);
                        YQU.A(NI, true);
                        YQU.A(KI, false);
                        YQU.A(PI, true);
                        YQU.A(MI, true);
                        YQU.A(OI, true);
                        YQU.A(LI, true);
                    }
                }
                else
                {
                    // A null name gets the same settings as the first branch and the unrecognised
                    // case.
                    KXAB.A(ii, DFU.A(ADU.A(122584), UriKind.Absolute));
                    YQU.A(lz, false);
                    YQU.A(me, true);
                    YQU.A(mb, true);
                    YQU.A(md, true);
                    YQU.A(ma, true);
                    YQU.A(mc, true);
                    YQU.A(NI, true);
                    YQU.A(KI, false);
                    YQU.A(PI, true);
                    YQU.A(MI, true);
                    YQU.A(OI, true);
                    YQU.A(LI, true);
                }
                // The keys are copied into a list before the second loop writes values back
                // through AJCB. Changing a collection while it is being enumerated throws, so
                // writing during the first pass would fail.
                List<string> resourceKeys = IMU.A();
                IEnumerator keyEnumerator = YNZ.A(CJCB.A(ii));
                try
                {
                    string key;
                    while (ZFV.A(keyEnumerator))
                    {
                        key = (string)BGV.A(keyEnumerator);
                        HMU.A(resourceKeys, key);
                    }
                }
                finally
                {
                    // The enumerator is disposed in the same way foreach would do it, even if
                    // reading a key throws.
                    IDisposable disposable = keyEnumerator as IDisposable;
                    if (disposable != null)
                    {
                        HKU.A(disposable);
                    }
                }
                List<string>.Enumerator keyIterator = YIU.A(resourceKeys);
                try
                {
                    while (WIU.A(ref keyIterator))
                    {
                        string resourceKey = XIU.A(ref keyIterator);
                        // The value rewriting below applies only to the CMR app. Other app IDs
                        // keep the values exactly as the theme file provides them.
                        if (Constants.AppID == Constants.AppIDs.CMR)
                        {
                            if (BJCB.A(ii, resourceKey) != null)
                            {
                                // The key's current value is rewritten twice with two different
                                // search strings, both mapped to the same replacement. A value
                                // holding either form therefore ends up the same.
                                AJCB.A(ii, resourceKey, UQW.A(SDU.A(BJCB.A(ii, resourceKey)), ADU.A(103188), ADU.A(123832)));
                                AJCB.A(ii, resourceKey, UQW.A(SDU.A(BJCB.A(ii, resourceKey)), ADU.A(123849), ADU.A(123832)));
                                AJCB.A(ii, ADU.A(123870), ADU.A(123881));
                                AJCB.A(ii, ADU.A(124011), ADU.A(124022));
                                AJCB.A(ii, ADU.A(124139), ADU.A(124152));
                                AJCB.A(ii, ADU.A(124456), ADU.A(124467));
                                AJCB.A(ii, ADU.A(124546), ADU.A(124557));
                                // This entry is rewritten from its own current value, not set to a
                                // fixed string, so it depends on what the theme has just loaded.
                                AJCB.A(ii, ADU.A(124873), UQW.A(SDU.A(BJCB.A(ii, ADU.A(124873))), ADU.A(124884), ""));
                                AJCB.A(ii, ADU.A(124903), ADU.A(124920));
                            }
                        }
                    }
                }
                finally
                {
                    keyIterator.Dispose();
                }

                // Sub-transaction code 4 records the theme change. e is passed as given, so it may
                // be null on the fallback path.
                Global.UAT.UATTools uatTools = JFBB.A();
                uatTools.SubTranCode = 4;
                uatTools.Data = e;
                NVU.A(uatTools);

            }
            catch (Exception ee)
            {
                // Any failure above is caught and passed to the logger, so the window stays up and
                // the theme may be only partly applied.
                WBU.A().A(ADU.A(124953), ee);
            }
        }

        /// <summary>
        /// A new instance replaces ih on every call, so only the screen opened most recently stays
        /// referenced. SaveLayout is passed as a callback, not run here.
        /// </summary>
        private void ShowFeedbackScreen(string e)
        {
            try
            {
                ih = GJCB.A();
                LFV.A(ih, this);
                // The selection string is stored on the instance and also passed to FJCB. Both
                // uses come from the same e value.
                ih.currentWindowSelection = e;
                FJCB.A(ih, e, VAW.B(CHU.A()));
                EJCB.A(ih, SaveLayout);
            }
            catch (Exception ex)
            {
                WBU.A().F(SDU.A(ex));
            }
        }

        /// <summary>
        /// The three feedback handlers differ only in the selection string they pass.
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
        /// The same screen object and SaveLayout callback are used as the feedback path, but it is
        /// opened through HJCB without a selection string.
        /// </summary>
        private void rbtnFeelItSayItCamera_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ih = GJCB.A();
                LFV.A(ih, this);
                EJCB.A(ih, SaveLayout);
                HJCB.A(ih, VAW.B(CHU.A()));
            }
            catch (Exception ex)
            {
                WBU.A().F(SDU.A(ex));
            }
        }

        private void SaveLayout()
        {
            VBBB.A(this, ADU.A(120279), null);
        }

        private void ChatWithUs_Click(object sender, RoutedEventArgs e)
        {
            OpenChatWithUs();
        }

        private void OpenChatWithUs()
        {
            try
            {
                // CMR returns from inside this block, so it never reaches the generic links below.
                // Each app picks one link depending on the VAW.B check.
                if (Constants.AppID == Constants.AppIDs.CMR)
                {
                    if (VAW.B(CHU.A()))
                    {
                        JCV.B(this, JJCB.A(ADV.A()), ADU.A(125123), WebLinks.OpenSecure);
                    }
                    else
                    {
                        JCV.B(this, WebLinks.LinkChatwithB4longComm, ADU.A(125123), WebLinks.OpenSecure);
                    }
                    return;
                }
                // When the check is true, the link is built from runtime values. When it is false,
                // the fixed link is used.
                if (VAW.B(CHU.A()))
                {
                    JCV.B(this, IJCB.A(ADV.A(), YFU.A()), ADU.A(125123), WebLinks.OpenSecure);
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
        private void TrackMyTicket_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If nothing under this key is open yet, a browser pane is configured and opened.
                // Otherwise the existing one under the same key is handed to QYU.B, so a second
                // copy is not opened.
                if (!IDV.A(HDV.A(dockSiteMain), ADU.A(115933)))
                {
                    BrowserOptions browserOptions = EFV.A();
                    DFV.A(browserOptions, WebLinks.TrackMyTicket);
                    MEBB.A(browserOptions, ADU.A(115933));
                    CFV.A(browserOptions, ADU.A(125148));
                    FQU.A(browserOptions, EJU.A(ADU.A(125179), KJCB.A(WebLinks.TrackAction, null, null)));
                    VEV.A(browserOptions, ADU.A(10896), ADU.A(10921));
                    KEBB.A(this, WebLinks.OpenSecure, browserOptions, null, false);
                    // The return skips the QYU.B call, which is reached only when the key is
                    // already present.
                    return;
                }
                QYU.B(this, ADU.A(115933), true);
            }
            catch (Exception ex)
            {
                WBU.A().F(EJU.A(ADU.A(125148), SDU.A(ex)));
            }
        }
        #endregion

        #region Ribbon Member Functions

        /// <summary>
        /// Only the case where the event has no clone yet is handled, so a clone supplied elsewhere
        /// is left as it is. Buttons, split buttons and menu buttons are copied by hand, property
        /// by property.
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
                        AYT buttonHandler = new AYT();
                        // ig is incremented before it is appended to the name, so each clone made
                        // in this session gets a distinct name suffix.
                        ig++;
                        // The instance created here is replaced at once by the cast. A source that
                        // is not a RibbonButton leaves null and nothing gets cloned.
                        buttonHandler.cbk = RKCB.A();
                        buttonHandler.cbk = (UJBB.A(e) as RibbonButton);
                        if (buttonHandler.cbk != null)
                        {
                            string text = EJU.A(XZU.A(buttonHandler.cbk), TIU.A(ref ig));
                            RibbonButton ribbonButton = RKCB.A();
                            BBW.A(ribbonButton, text);
                            // The first image is preferred. The second is used only when the first
                            // is null.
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
                            // The click goes through the handler object that holds the source
                            // button, so the copy runs the original's action.
                            OZAB.A(ribbonButton, new RoutedEventHandler(buttonHandler.A));
                            LJCB.A(e, ribbonButton);
                        }
                    }
                    else if (QEU.A(HRZ.A(uIElement), REU.A(typeof(RibbonSplitButton).TypeHandle)))
                    {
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
                            for (int i = NOU.A(FOU.A(splitButtonHandler.cbl)), index = 0; index < i; index++)
                            {
                                if (QEU.A(HRZ.A(MOU.A(FOU.A(splitButtonHandler.cbl), index)), REU.A(typeof(RibbonMenuItem).TypeHandle)))
                                {
                                    CYT menuItemHandler = new CYT();
                                    // Menu item names use the loop index rather than ig, so they
                                    // are unique only within one split button's clone.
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
                                    int menuItemIndex = EOU.A(FOU.A(ribbonSplitButton), ribbonMenuItem);
                                }
                            }
                            // The split button's own click is wired separately from the per-item
                            // clicks added in the loop.
                            HKCB.A(ribbonSplitButton, new RoutedEventHandler(splitButtonHandler.A));
                            LJCB.A(e, ribbonSplitButton);
                        }
                    }
                    else if (QEU.A(HRZ.A(uIElement), REU.A(typeof(RibbonMenuButton).TypeHandle)))
                    {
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
                            // ig is read here but not incremented in this branch, unlike the two
                            // above.
                            string text4 = LEU.A(XZU.A(ribbonMenuButton), ADU.A(125245), TIU.A(ref ig));
                            BBW.A(ribbonMenuButton2, text4);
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
                                        text4 = LEU.A(XZU.A(ribbonMenuButton), ADU.A(125258), TIU.A(ref index));
                                        BBW.A(ribbonGallery, text4);
                                        UJCB.A(ribbonGallery, VJCB.A(galleryHandler.cbn));
                                        FHV.A(ribbonGallery, YEV.A(galleryHandler.cbn));
                                        YQU.A(ribbonGallery, PGV.A(galleryHandler.cbn));
                                        KOU.A(ribbonGallery, YTU.A(galleryHandler.cbn));
                                        if (QEU.A(HRZ.A(MOU.A(FOU.A(galleryHandler.cbn), index)), REU.A(typeof(RibbonGalleryCategory).TypeHandle)))
                                        {
                                            RibbonGalleryCategory ribbonGalleryCategory = TJCB.A();
                                            text4 = LEU.A(XZU.A(ribbonGallery), ADU.A(125273), TIU.A(ref index));
                                            BBW.A(ribbonGalleryCategory, text4);
                                            RibbonGalleryCategory ribbonGalleryCategory2 = TJCB.A();
                                            GOU.A(ribbonGalleryCategory, NZAB.A(ribbonGalleryCategory2));
                                            ribbonGalleryCategory2 = (MOU.A(FOU.A(galleryHandler.cbn), index) as RibbonGalleryCategory);
                                            if (ribbonGalleryCategory2 != null)
                                            {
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
                                        else if (QEU.A(HRZ.A(MOU.A(FOU.A(galleryHandler.cbn), index)), REU.A(typeof(RibbonSeparator).TypeHandle)))
                                        {
                                            RibbonSeparator ribbonSeparator = VIBB.A();
                                            ribbonSeparator = (MOU.A(FOU.A(galleryHandler.cbn), index) as RibbonSeparator);
                                            RibbonSeparator separatorCopy = VIBB.A();
                                            BBW.A(separatorCopy, ADU.A(125295));
                                            if (ribbonSeparator != null)
                                            {
                                                OJCB.A(separatorCopy, PJCB.A(ribbonSeparator));
                                            }
                                        }
                                        // The gallery's selection change goes through a handler
                                        // that keeps the source gallery.
                                        NJCB.A(ribbonGallery, new RoutedPropertyChangedEventHandler<object>(galleryHandler.A));
                                        int galleryIndex = EOU.A(FOU.A(ribbonMenuButton2), ribbonGallery);
                                    }
                                    else if (QEU.A(HRZ.A(MOU.A(FOU.A(ribbonMenuButton), index)), REU.A(typeof(RibbonSeparator).TypeHandle)))
                                    {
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
                            }
                            LJCB.A(e, ribbonMenuButton2);
                        }
                    }
                    // The event is marked handled even when the element matched none of the three
                    // types, and then no clone is set.
                    ZXAB.A(e, true);
                }
            }
            catch (Exception ex)
            {
                WBU.A().F(SDU.A(ex));
            }
        }

        #endregion

        #region Execute Process
        /// <summary>
        /// Restarts a helper tool. Running processes with the looked-up name are ended when ZKCB
        /// gives the string built from the path, and then the tool is started again from the path.
        /// </summary>
        private void RunExternalProcess(object e)
        {
            try
            {
                string text = SDU.A(e);
                // An argument that fails the XJV.A check does nothing. No process is stopped or
                // started.
                if (XJV.A(text))
                {
                    Process[] processesByName = UXAB.A(ADU.A(125314));
                    if (processesByName != null && processesByName.Length > 0)
                    {
                        for (int i = 0; i < processesByName.Length; i++)
                        {
                            // The comparison uses a string built from the path, so same-named
                            // processes started from elsewhere are left alone.
                            if (PGU.A(ZKCB.A(processesByName[i]), EJU.A(RRX.A(text), ADU.A(125329))))
                            {
                                YKCB.A(processesByName[i]);
                            }
                        }
                    }
                    Process process = XKCB.A();
                    VKCB.A(process, WKCB.A(text));
                    bool start = UKCB.A(process);
                }
            }
            catch (Exception ex)
            {
                WBU.A().F(SDU.A(ex));
            }
        }

        #endregion

        public void MFPredefinedScrip(string fpath, string caption)
        {
            try
            {
                string text = fpath;
                if (XJV.A(text))
                {
                    // The two requests are sent at most once per run. The flag is set only after
                    // both calls return, so if either throws, they are tried again on the next
                    // call.
                    if (!Constants.IsMFPreRequestFlag)
                    {
                        CGBB.A(CHU.A(), VOW.B(CHU.A()));
                        BGBB.A(CHU.A(), VOW.B(CHU.A()));
                        Constants.IsMFPreRequestFlag = true;
                    }
                    // The current index names the new watch window, and the increment after it
                    // keeps the next name distinct.
                    string text2 = EJU.A(ADU.A(41136), TIU.A(ref MFMarketWatchIndex));
                    MFMarketWatchIndex++;
                    TJBB.A(AUX.B(this, text2, caption, true), text);
                }
            }
            catch (ArgumentNullException ex)
            {
                WBU.A().F(EJU.A(ADU.A(77910), SDU.A(ex)));
            }
            catch (ArgumentOutOfRangeException ex2)
            {
                WBU.A().F(EJU.A(ADU.A(78021), SDU.A(ex2)));
            }
            catch (ArgumentException ex3)
            {
                WBU.A().F(EJU.A(ADU.A(78144), SDU.A(ex3)));
            }
            catch (NotSupportedException ex4)
            {
                WBU.A().F(EJU.A(ADU.A(78247), SDU.A(ex4)));
            }
            catch (FileNotFoundException ex5)
            {
                WBU.A().F(EJU.A(ADU.A(78358), SDU.A(ex5)));
            }
            catch (DirectoryNotFoundException ex6)
            {
                WBU.A().F(EJU.A(ADU.A(78469), SDU.A(ex6)));
            }
            catch (UnauthorizedAccessException ex7)
            {
                WBU.A().F(EJU.A(ADU.A(78590), SDU.A(ex7)));
            }
            catch (PathTooLongException ex8)
            {
                WBU.A().F(EJU.A(ADU.A(78713), SDU.A(ex8)));
            }
            catch (IOException ex9)
            {
                WBU.A().F(EJU.A(ADU.A(78822), SDU.A(ex9)));
            }
            catch (Exception ex10)
            {
                WBU.A().F(EJU.A(ADU.A(78913), SDU.A(ex10)));
            }
        }

        /// <summary>
        /// Both MF handlers build a file path under the reference folder and open it with a fixed
        /// caption.
        /// </summary>
        private void MFArbitrage_Click(object sender, RoutedEventArgs e)
        {
            string text = EJU.A(QYV.A(FoldersPath.Reference), ADU.A(125338));
            ALCB.A(this, text, ADU.A(125393));
        }

        private void MFIndex_Click(object sender, RoutedEventArgs e)
        {
            string text = EJU.A(QYV.A(FoldersPath.Reference), ADU.A(125412));
            ALCB.A(this, text, ADU.A(125459));
        }

    }
}
