using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Utilities
{
    public static partial class Utilities
    {
        /// <summary>
        /// The rights check of the video tool box's trade hunter tools (MainWindow.rbVideoTool_Click): it grants
        /// nothing, so it refuses and the tool's restriction notice shows.
        /// </summary>
        public static bool LogOut(Constants.eAccessModule module)
        {
            return false;
        }
    }
}
