namespace FeedStructures
{
    /// <summary>
    /// A feed record that converts itself to and from its binary wire form.
    /// </summary>
    public interface IStructBase
    {
        byte[] StructToByteArray();

        void ByteToStruct(byte[] byteData);
    }

    /// <summary>
    /// A whole feed message (header and body).
    /// </summary>
    public interface IStruct : IStructBase
    {
    }

    /// <summary>Index statistics message (7207).</summary>
    public interface I7207 : IStruct
    {
    }

    /// <summary>Market picture message (7208).</summary>
    public interface I7208 : IStruct
    {
    }

    /// <summary>Market depth message (7210).</summary>
    public interface I7210 : IStruct
    {
    }

    /// <summary>Market watch message (7212).</summary>
    public interface I7212 : IStruct
    {
    }
}
