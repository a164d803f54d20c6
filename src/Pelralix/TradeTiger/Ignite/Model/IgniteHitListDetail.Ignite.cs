namespace Pelralix.TradeTiger.Ignite.Model
{
    public partial class IgniteHitListDetail
    {
        /// <summary>
        /// The hit a detail row stands for, its action reference, data, quantity and price, read by
        /// IgniteHitsVM.HitsMapping, which takes the first row of each HitFor (whose Status is not 2) into the entry
        /// slots of the hit list watch: HitActionRef says what HitData is (2 an order id, 3 a position id, 4 a
        /// modified position id, 5 a modified order id).
        /// </summary>
        public HIT_FOR_TYPE HitFor { get; set; }
        public byte HitActionRef { get; set; }
        public string HitData { get; set; }
        public int HitQty { get; set; }
        public decimal HitPrice { get; set; }

        /// <summary>
        /// The band a detail row is (its display name), its colour and third value as the hit list generator sets
        /// them (IgniteHitListGenerate.SetColorType), and its change mark in a modify request (0 new, 1 changed,
        /// 2 removed; IgniteHitListGenerate.GetCalcTypeSetUp).
        /// </summary>
        public string DisplayName { get; set; }
        public int DisplayColor { get; set; }
        public string F3Value { get; set; }
        /// <summary>The band's fourth value, which the generator shows beside the third (IgniteHitListGenerate.CheckValid).</summary>
        public string F4Value { get; set; }
        public int IsModified { get; set; }
    }

    /// <summary>
    /// The entry a hit list detail row is for (IgniteHitListDetail.HitFor): the entry price and its three
    /// modifications, as IgniteHitsVM.HitsMapping fills the watch's entry slots.
    /// </summary>
    public enum HIT_FOR_TYPE
    {
        ENTRY_PRICE,
        MODIFIED_ENTRY_PRICE1,
        MODIFIED_ENTRY_PRICE2,
        MODIFIED_ENTRY_PRICE3
    }

    /// <summary>
    /// A key with a value and a text, as IgniteHitsVM.HitsMapping fills it (a detail row's action reference,
    /// data, and quantity and price joined by an underscore).
    /// </summary>
    public class KeyValuePair<TKey, TValue, TText>
    {
        public KeyValuePair(TKey key, TValue value, TText text)
        {
            Key = key;
            Value = value;
            Text = text;
        }

        public TKey Key { get; private set; }
        public TValue Value { get; private set; }
        public TText Text { get; private set; }
    }
}
