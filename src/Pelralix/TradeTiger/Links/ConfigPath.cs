using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Links
{
    /// <summary>
    /// The folders of the program's own files that the settings screen reads: the sounds played
    /// on events (the log-in sound among them). The folder sits in the program's Sound folder
    /// under its own name.
    /// </summary>
    public static class ConfigPath
    {
        public static string Folder_SoundOnEvent
        {
            get { return Constants.StartUpApplicationPath + @"\Sound\SoundOnEvent"; }
        }
    }
}
