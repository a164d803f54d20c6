/*
 * Holds sixteen strings, each computed once from LSJ.A with a numeric argument when the class is
 * first initialized, then read through static readonly fields so later reads repeat no work.
 */
using A;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch
{
    internal static class SearchTexts
    {
        public static readonly string Text1 = LSJ.A(6303);
        public static readonly string Text2 = LSJ.A(17906);
        public static readonly string Text3 = LSJ.A(17929);
        public static readonly string Text4 = LSJ.A(17954);
        public static readonly string Text5 = LSJ.A(17963);
        public static readonly string Text6 = LSJ.A(17980);
        public static readonly string Text7 = LSJ.A(17991);
        public static readonly string Text8 = LSJ.A(18014);
        /// <summary>
        /// Text9 passes the same argument as Text6.
        /// </summary>
        public static readonly string Text9 = LSJ.A(17980);
        public static readonly string Text10 = LSJ.A(18041);
        public static readonly string Text11 = LSJ.A(18048);
        public static readonly string Text12 = LSJ.A(18059);
        public static readonly string Text13 = LSJ.A(18070);
        public static readonly string Text14 = LSJ.A(18089);
        public static readonly string Text15 = LSJ.A(18112);
        public static readonly string Text16 = LSJ.A(18139);
    }
}
