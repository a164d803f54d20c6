namespace A
{
    // Call forwarder named by the comment beside its call in TradeTigerClient.22 ("both compare through PGU.A rather than =="):
    // PGU.A(a, b) compares two strings for equality.
    internal static class PGU { internal static bool A(string a, string b) { return a == b; } }
}
