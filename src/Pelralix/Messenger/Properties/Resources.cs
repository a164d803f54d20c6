using System.Drawing;

namespace Pelralix.Messenger.Properties
{
    /// <summary>
    /// The icons the messenger's notification-area icon shows: signed in, and signed out.
    /// </summary>
    internal static class Resources
    {
        internal static Icon favicon { get { return SystemIcons.Application; } }
        internal static Icon tboffline { get { return SystemIcons.Shield; } }
    }
}
