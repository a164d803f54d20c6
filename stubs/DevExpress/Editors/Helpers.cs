// Part of a plain stand-in for DevExpress WPF 18.1: the commands of the numeric spin buttons.
using System.Windows.Input;

namespace DevExpress.Xpf.Editors.Helpers
{
    public static class NumericUpDownCommands
    {
        public static RoutedCommand IncreaseValue { get; } = new RoutedCommand("IncreaseValue", typeof(NumericUpDownCommands));
        public static RoutedCommand DecreaseValue { get; } = new RoutedCommand("DecreaseValue", typeof(NumericUpDownCommands));
    }
}
