namespace Pelralix.TradeTiger.Global
{
    public static partial class UserInfo
    {
        /// <summary>True only when the user's rights list the module and mark it active.</summary>
        public static bool HasModuleAccess(Constants.eAccessModule module)
        {
            return DicModule.CheckModuleNameDefined(module) && DicModule.CheckModuleStatusActive(module);
        }
    }
}
