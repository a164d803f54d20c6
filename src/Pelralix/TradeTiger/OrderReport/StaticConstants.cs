namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Texts the report converters compare with or return: Visible is the text of Visibility.Visible,
    /// the order states are the converter parameters, Up marks a rising value.
    /// </summary>
    public static class StaticConstants
    {
        public const string EmptyString = "";
        public const string Error = "Error : ";
        public const string Visible = "Visible";
        public const string ExpandedOrder = "ExpandedOrder";
        public const string CollapsedOrder = "CollapsedOrder";
        public const string VisibleOrder = "VisibleOrder";
        public const string HiddenOrder = "HiddenOrder";
        public const string Up = "Up";
    }
}
