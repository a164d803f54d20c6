/*
 * Like the price type, it starts its series at row index 0.
 */
namespace Pelralix.TradeTiger.Chart
{
    using System;

    [Serializable]
    public class CVol : CBaseParam
    {
        public CVol()
        {
            this.StartIndexInData = 0;
        }
    }
}
