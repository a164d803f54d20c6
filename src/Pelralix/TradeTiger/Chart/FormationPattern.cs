/*
 * Four formation kinds plus None, which is zero and thus the default.
 */
namespace Pelralix.TradeTiger.Chart
{
    public enum FormationPattern
    {
        None, 
        RlyBaseRly, 
        DrBaseRly,
        RlyBaseDr,
        DrBaseDr
    }
}
