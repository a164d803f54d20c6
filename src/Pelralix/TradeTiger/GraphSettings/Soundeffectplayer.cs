using System.Media;

namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// The chart settings window hands it the .wav chosen for the alert sound (the default
    /// Settings\TradeTigerSoundAlerts\Alert.wav or the file picked by the user), and it plays that
    /// file, as the alert tools play theirs with a SoundPlayer.
    /// </summary>
    public static class Soundeffectplayer
    {
        public static void soundEffectPlayerSetting(string soundFilePath)
        {
            SoundPlayer player = new SoundPlayer(soundFilePath);
            player.Play();
        }
    }
}
