namespace Pelralix.TradeTiger.Global
{
    public static partial class GlobalMethods
    {
        /// <summary>The code of the entity (exchange) a chart alert record names: the entity's name as given.</summary>
        public static string GetEntityCode(string entityName)
        {
            return entityName;
        }

        /// <summary>The logged-in client's code (UserInfo.ClientCode), as chart alert records carry it.</summary>
        public static string GetClientID()
        {
            return UserInfo.ClientCode;
        }
    }
}
