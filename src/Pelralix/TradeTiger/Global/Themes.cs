/*
 * Keeps the application's theme name and messenger theme name in static state, falls back to fixed
 * values when theme folders have no entries, and saves or restores both names through a resource
 * file. SerializeTheme writes CurrentTheme and the current messenger theme under two keys that
 * DeSerialedTheme reads back, so the two methods must use the same keys and file path. Restoring
 * the messenger theme checks a path built from MsgrThemePath, the name and a fixed suffix.
 * GetMsgrResourceDictionary checks that same combination before it loads. Exceptions are passed to
 * GXD.A with GeneralEvents.Reference instead of being thrown.
 */
using System;
using System.Collections;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using C = A.VVD;
using A;
using O = A.MYD;

namespace Pelralix.TradeTiger.Global
{
    public partial class Themes
    {
        public Themes()
        {
        }

        private static ResourceDictionary _resourceDictionary;

        private static string _currentMsgrTheme;

        public static string CurrentTheme = C.A(81058);
        /// <summary>
        /// _str and _returnStr are static, so they keep the last returned value between calls.
        /// </summary>
        private static string _str = string.Empty;

        public static string ThemePath = O.A(BRF.A(), C.A(81087));

        /// <summary>
        /// _dictionary is created once, and GetMsgrResourceDictionary updates and returns this same
        /// instance on every call, so all callers share it.
        /// </summary>
        private static ResourceDictionary _dictionary = JFH.A();
        public static string MsgrThemePath = O.A(BRF.A(), C.A(81104));

        private static string _returnStr = string.Empty;

        public static ResourceDictionary ResourceDictionary
        {
            get { return _resourceDictionary; }
            set { _resourceDictionary = value; }

        }

        public static string CurrentMsgrTheme
        {
            get { return _currentMsgrTheme; }
            set { _currentMsgrTheme = value; }

        }

        /// <summary>
        /// Returns CurrentTheme when the ThemePath listing has any entries, and a fixed name
        /// otherwise; it never assigns CurrentTheme. On an exception it returns an empty string.
        /// </summary>
        public static string SetTheme()
        {

            try
            {
                // When OCF.A rejects the object for this path, NCF.A is run on it before anything
                // is listed.
                var directoryInfo = PCF.A(O.A(BRF.A(), C.A(80610)));
                if (!OCF.A(directoryInfo))
                {
                    NCF.A(directoryInfo);
                }

                if (KFH.A(ThemePath).Length > 0)
                {
                    _str = CurrentTheme;
                }
                else
                {
                    _str = C.A(80625);

                }

                return _str;
            }
            catch (Exception exception)
            {
                GXD.A(GeneralEvents.Reference, null, HXD.A(exception));
            }
            return string.Empty;

        }

        /// <summary>
        /// Returns the current messenger theme when MsgrThemePath has entries, or else the fixed
        /// default that InitialMsgrTheme and GetMsgrResourceDictionary also use; CurrentMsgrTheme
        /// itself is left unchanged.
        /// </summary>
        public static string SetMsgrTheme()
        {
            try
            {
                var directoryInfo = PCF.A(MsgrThemePath);
                if (!OCF.A(directoryInfo))
                {
                    NCF.A(directoryInfo);
                }
                if (KFH.A(MsgrThemePath).Length > 0)
                {


                    _returnStr = LFH.A();

                }
                else
                {
                    _returnStr = C.A(80783);
                }
                return _returnStr;
            }
            catch (Exception exception)
            {
                GXD.A(GeneralEvents.Reference, null, HXD.A(exception));
            }
            return string.Empty;

        }

        public static void DeSerialedTheme()
        {
            // If NYD.A does not accept the settings path, CurrentTheme keeps its initial value and
            // the messenger theme comes straight from InitialMsgrTheme.
            if (NYD.A(O.A(BRF.A(), C.A(80947))))
            {
                try
                {
                    string themeWFN = string.Empty, themeMsgWFN = string.Empty;
                    ResourceReader resourceReader = SFH.A(O.A(BRF.A(), C.A(80947)));
                    IDictionaryEnumerator enumerator = RFH.A(resourceReader);
                    while (enumerator.MoveNext())
                    {
                        // Both keys are handled in one pass; a null value leaves that name empty.
                        if (HXD.A(QFH.A(enumerator)) == C.A(80984))
                        {
                            if (PFH.A(enumerator) != null)
                                themeWFN = HXD.A(PFH.A(enumerator));
                        }
                        else if (HXD.A(QFH.A(enumerator)) == C.A(81003))
                        {
                            if (PFH.A(enumerator) != null)
                                themeMsgWFN = HXD.A(PFH.A(enumerator));
                        }

                    }
                    // The reader is released before the restored names are applied.
                    OFH.A(resourceReader);
                    // CurrentTheme changes only when LAE.A rejects the stored name, so an empty
                    // entry keeps the previous theme.
                    if (!LAE.A(themeWFN))
                        CurrentTheme = themeWFN;

                    // If NYD.A does not accept the path for the stored messenger theme,
                    // InitialMsgrTheme runs and its result is assigned again; when it returns an
                    // empty string, CurrentMsgrTheme ends up empty.
                    if (NYD.A(IXD.A(MsgrThemePath, themeMsgWFN, C.A(81030))))
                        MFH.A(themeMsgWFN);
                    else
                        MFH.A(NFH.A());

                }
                catch (Exception exception)
                {
                    GXD.A(GeneralEvents.Reference, null, HXD.A(exception));

                }
            }
            else
            {
                MFH.A(NFH.A());
            }
        }


        /// <summary>
        /// Stores the names as they are now, so CurrentMsgrTheme should already hold the wanted
        /// value; every catch clause reports its exception the same way.
        /// </summary>
        public static void SerializeTheme()
        {
            try
            {
                ResourceWriter resourceWriter = VFH.A(O.A(BRF.A(), C.A(80947)));
                UFH.A(resourceWriter, C.A(80984), CurrentTheme);
                UFH.A(resourceWriter, C.A(81003), LFH.A());
                TFH.A(resourceWriter);

            }
            catch (ArgumentNullException exception)
            {
                GXD.A(GeneralEvents.Reference, null, HXD.A(exception));

            }
            catch (ArgumentException exception)
            {
                GXD.A(GeneralEvents.Reference, null, HXD.A(exception));

            }
            catch (InvalidOperationException exception)
            {
                GXD.A(GeneralEvents.Reference, null, HXD.A(exception));

            }
            catch (Exception exception)
            {
                GXD.A(GeneralEvents.Reference, null, HXD.A(exception));
            }

        }

        public static string InitialMsgrTheme()
        {
            try
            {
                var directoryInfo = PCF.A(MsgrThemePath);
                if (!OCF.A(directoryInfo))
                {
                    NCF.A(directoryInfo);
                }

                string[] strArray = KFH.A(MsgrThemePath);
                // An empty folder makes the fixed default the current messenger theme and returns
                // it.
                if (strArray.Length == 0)
                {
                    MFH.A(C.A(80783));
                    return LFH.A();
                }


                // Each entry overwrites CurrentMsgrTheme, and the loop returns at the first one
                // AAE.A accepts. For entries a and b with neither accepted, CurrentMsgrTheme keeps
                // b's value but an empty string is returned.
                foreach (string str in strArray)
                {
                    string fileName = LCF.A(str);
                    MFH.A(WJE.A(fileName, 0, ABE.A(fileName, C.A(26921))));
                    if (AAE.A(LFH.A(), C.A(81041)))
                    {
                        return LFH.A();
                    }
                }

                return string.Empty;
            }
            catch (Exception exception)
            {
                GXD.A(GeneralEvents.Reference, null, HXD.A(exception));

            }

            return string.Empty;
        }

        public static ResourceDictionary GetMsgrResourceDictionary()
        {
            try
            {


                // Loads from the file for the current name when NYD.A accepts its path, and
                // otherwise from the fixed default given as an absolute URI. On an exception the
                // shared dictionary is returned unchanged.
                if (NYD.A(IXD.A(MsgrThemePath, LFH.A(), C.A(81030))))
                {
                    WFH.A(_dictionary, XFH.A(LFE.A(MsgrThemePath, C.A(22302), LFH.A(), C.A(81030))));
                }
                else
                {
                    WFH.A(_dictionary, IIE.A(C.A(80783), UriKind.Absolute));
                }
            }
            catch (UriFormatException exception)
            {
                GXD.A(GeneralEvents.Reference, null, HXD.A(exception));
            }
            catch (Exception exception)
            {
                GXD.A(GeneralEvents.Reference, null, HXD.A(exception));

            }
            return _dictionary;

        }

    }
}

// Call proxies of Themes for its own messenger theme: the current one (get/set) and the default.
namespace A
{
    internal static class LFH { internal static string A() { return Pelralix.TradeTiger.Global.Themes.CurrentMsgrTheme; } }
    internal static class MFH { internal static void A(string theme) { Pelralix.TradeTiger.Global.Themes.CurrentMsgrTheme = theme; } }
    /// <summary>
    /// NFH runs InitialMsgrTheme in full, including its own assignments to CurrentMsgrTheme.
    /// </summary>
    internal static class NFH { internal static string A() { return Pelralix.TradeTiger.Global.Themes.InitialMsgrTheme(); } }
}
