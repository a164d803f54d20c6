namespace Pelralix.TradeTiger.Global.Subcription
{
    /// <summary>
    /// Whether the signed-in user's subscription holds a module, defined and active.
    /// </summary>
    public static class TTEntitlements
    {
        public static bool IsEntitledTo(Constants.eAccessModule module)
        {
            return UserInfo.DicModule.CheckModuleNameDefined(module) && UserInfo.DicModule.CheckModuleStatusActive(module);
        }
    }
}
