namespace A
{
    internal sealed class BTU
    {
        protected internal static BTU ui;
    }
}
