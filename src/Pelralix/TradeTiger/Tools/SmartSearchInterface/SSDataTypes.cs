namespace Pelralix.TradeTiger.Tools.SmartSearchInterface
{
    /// <summary>
    /// Kinds of search data; SmartSearchViewModel compares a scrip's type and exchange code with the
    /// character of a member: each member holds the first letter of
    /// its own name.
    /// </summary>
    public enum SSDataTypes
    {
        INDICES = 'I',
        FUTURES = 'F'
    }
}
