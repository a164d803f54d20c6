namespace A
{
    /// <summary>
    /// Base of the items a smart search source lists (FAQs among them).
    /// </summary>
    public abstract class AEPB
    {
    }

    /// <summary>
    /// Base of the order search parameters.
    /// </summary>
    internal class PFPB
    {
    }

    /// <summary>
    /// Base of the smart search result categories that keyword matches point back to.
    /// </summary>
    internal class UDPB
    {
    }
}
