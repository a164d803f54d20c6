using System;

namespace Pelralix.TradeTiger.Global
{
    public static class TTExtensions
    {
        public static T CloneDeep<T>(this Object source)
        {
            return Activator.CreateInstance<T>();
        }

    }
}
