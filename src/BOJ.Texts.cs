/// <summary>
/// The smart search's name for the search texts of SearchTexts, in the global namespace its
/// readers name: the panels read them by letter, the obfuscated names of SearchTexts' sixteen texts
/// in their declaration order (A is Text1 … P is Text16). Only the letters read are declared.
/// </summary>
internal static class BOJ
{
    internal static string D { get { return Pelralix.TradeTiger.SmartSearch.SearchTexts.Text4; } }
    internal static string L { get { return Pelralix.TradeTiger.SmartSearch.SearchTexts.Text12; } }
}
