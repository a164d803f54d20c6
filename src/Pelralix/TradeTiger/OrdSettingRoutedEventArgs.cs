/*
 * Extends WPF routed event arguments with a readable and writable SettingsInvoke value kept in a
 * private field.
 */
using System.Windows;

namespace Pelralix.TradeTiger
{
    public class OrdSettingRoutedEventArgs : RoutedEventArgs
    {
        SettingsInvoke settingsInvokeFrom;

        public SettingsInvoke SettingsInvokeFrom
        {
            get { return settingsInvokeFrom; }
            set { settingsInvokeFrom = value; }
        }
    }
}
