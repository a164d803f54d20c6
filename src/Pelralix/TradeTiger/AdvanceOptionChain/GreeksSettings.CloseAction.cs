using System;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public partial class GreeksSettings
    {
        /// <summary>
        /// Raised when the screen asks to be closed; the main window then closes its tool window
        /// (MainWindow.CreateGreeksSettingsToolWindow wires GreeksSettingControlOnCloseAction).
        /// </summary>
        public event Action OnCloseAction;
    }
}
