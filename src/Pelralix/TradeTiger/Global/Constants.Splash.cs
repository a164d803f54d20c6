using System;
using System.IO;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The pictures of the splash window: the splash image in the Images folder beside the program (the Xpresstrader
    /// edition has its own), and the names of the main logo the image path converter hands out.
    /// </summary>
    public partial class Constants
    {
        public static string SplashScreenPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images", "SplashScreen.png");
        public static string XpressTraderSplashScreenPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images", "XpressTraderSplashScreen.png");
        public static string MainLogoName = "MainLogo.png";
        public static string XpressTraderMainLogoName = "XpressTraderMainLogo.png";
    }
}
