namespace A
{
    /// <summary>One bulk-order row as BulkOrderComposer.C(ZTE) validates it: its fields as the grid shows them, in text.</summary>
    public class ZTE
    {
        public string A, B, C, D, E, F, G, H, I, J, K, L, N, O;
    }
}
