/*
 * Adds a Refresh extension that blocks until the element's dispatcher has run work queued at
 * Render priority or higher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    public static class ExtensionMethods
    {
        public static void Refresh(this UIElement uiElement)
        {
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, new Action(delegate { }));
        }
    }
}
