namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The texts of the chart book's scrip list (ChartBookWindow): its title and the actions and errors it hands on.
    /// </summary>
    public static class ConstantStrings
    {
        public const string ChartBookTitle = "Chart Book [";
        public const string Scripdoublecliked = "ScripDoubleClicked";
        public const string KeyPressAction = "KeyPress";
        public const string Window_PreviewKeyDown_Error = "Chart book scrip list, key: ";
        public const string Window_Closed_Error = "Chart book scrip list, close: ";
    }
}
