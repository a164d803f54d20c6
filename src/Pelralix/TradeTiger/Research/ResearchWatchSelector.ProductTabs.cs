using System.Configuration;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The research watch's product names its close-call menu (UCResearchWat.mnuItemCloseCall_Click) compares the current
    /// tab with: each read from appSettings under its own name, empty when unset.
    /// </summary>
    public partial class ResearchWatchSelector
    {
        /// <summary>The product of simple calls (appSettings "SimpleCalls").</summary>
        public static string SimpleCalls { get { return ConfigurationManager.AppSettings["SimpleCalls"] ?? string.Empty; } }

        /// <summary>The product of advanced calls (appSettings "AdvancedCalls").</summary>
        public static string AdvancedCalls { get { return ConfigurationManager.AppSettings["AdvancedCalls"] ?? string.Empty; } }

        /// <summary>The product of delivery calls (appSettings "DeliveryCalls").</summary>
        public static string DeliveryCalls { get { return ConfigurationManager.AppSettings["DeliveryCalls"] ?? string.Empty; } }

        /// <summary>The product of intraday calls (appSettings "IntradayCalls").</summary>
        public static string IntradayCalls { get { return ConfigurationManager.AppSettings["IntradayCalls"] ?? string.Empty; } }

        // The tabs the research watch's FocusTab matches by header text, in the order it tries them; they are the
        // selector's first nine tabs, in that order.

        /// <summary>The first tab FocusTab tries (tabItem1).</summary>
        public TabItem G { get { return tabItem1; } }

        /// <summary>The second tab FocusTab tries (tabItem2).</summary>
        public TabItem F { get { return tabItem2; } }

        /// <summary>The third tab FocusTab tries (tabItem3).</summary>
        public TabItem C { get { return tabItem3; } }

        /// <summary>The fourth tab FocusTab tries (tabItem4).</summary>
        public TabItem D { get { return tabItem4; } }

        /// <summary>The fifth tab FocusTab tries (tabItem5).</summary>
        public TabItem mz { get { return tabItem5; } }

        /// <summary>The sixth tab FocusTab tries (tabItem6).</summary>
        public TabItem I { get { return tabItem6; } }

        /// <summary>The seventh tab FocusTab tries (tabItem7).</summary>
        public TabItem J { get { return tabItem7; } }

        /// <summary>The eighth tab FocusTab tries (tabItem8).</summary>
        public TabItem K { get { return tabItem8; } }

        /// <summary>The ninth tab FocusTab tries (tabItem9).</summary>
        public TabItem L { get { return tabItem9; } }
    }
}
