namespace Pelralix.TradeTiger.DataModel
{
    public abstract partial class Tick
    {
        /// <summary>
        /// A copy of the tick's values at this moment (its fields copied one by one), as the
        /// scanner keeps the last tick of each row.
        /// </summary>
        public Tick Clone()
        {
            return (Tick)MemberwiseClone();
        }
    }
}
