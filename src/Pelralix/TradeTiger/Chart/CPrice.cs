/*
 * Sets StartIndexInData to 0, so its series begins at the first row.
 */
namespace Pelralix.TradeTiger.Chart
{
    using System;

    [Serializable]
    public class CPrice : CBaseParam
    {
        public CPrice()
        {
            this.StartIndexInData = 0;
        }
    }
}
