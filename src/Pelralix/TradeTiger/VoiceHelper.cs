using System;
using System.Configuration;
using System.Speech.Synthesis;
using System.Windows;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The voice prompts of the client's screens (the scanner's "Alert Trade"), spoken through the system's speech
    /// synthesizer, and their on/off settings kept in the application settings.
    /// </summary>
    internal static class VoiceHelper
    {
        private static SpeechSynthesizer synthesizer;

        /// <summary>
        /// Speaks text without holding up the caller; voice names an installed voice (null: the default voice), wait
        /// makes the call return after the text is spoken. owner is not used.
        /// </summary>
        internal static void SpeakText(Window owner, string text, string voice, bool wait)
        {
            try
            {
                if (synthesizer == null)
                    synthesizer = new SpeechSynthesizer();
                if (!string.IsNullOrEmpty(voice))
                    synthesizer.SelectVoice(voice);
                if (wait)
                    synthesizer.Speak(text);
                else
                    synthesizer.SpeakAsync(text);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }

        /// <summary>
        /// Whether the voice prompt named key is on: its application setting, or defaultValue when none is kept.
        /// owner is not used.
        /// </summary>
        internal static bool CheckSpeechConfigValue(Window owner, string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(ConfigurationManager.AppSettings[key], out value) ? value : defaultValue;
        }
    }
}
