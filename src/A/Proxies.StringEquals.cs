namespace A
{
    // Call forwarder named in the comment beside its call in TradeTigerClient.AddScripControl_OnAddScrip ("both compare through PGU.A rather than =="):
    // PGU.A(a, b) compares two strings for equality.
    internal static class PGU { internal static bool A(string a, string b) { return a == b; } }
}
