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
