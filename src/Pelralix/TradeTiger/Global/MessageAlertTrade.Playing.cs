using System.Media;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The playing state of a tool alert's sound that the message board reads: how many times it has
    /// sounded, whether it loops, and the stop its menu gives.
    /// </summary>
    public partial class MessageAlertTrade
    {
        private int index;
        private bool loopSound;

        /// <summary>How many times the sound has played; the message board sorts its alerts by it.</summary>
        public int _index
        {
            get { return index; }
            set { index = value; Notify("_index"); }
        }

        public bool LoopSound
        {
            get { return loopSound; }
            set { loopSound = value; Notify("LoopSound"); }
        }

        /// <summary>
        /// Stops the alert's sound: the repeats end (the count reaches RemindMe), the looping flag
        /// takes the value given, and the sound the program is playing stops.
        /// </summary>
        public void StopPlaying(bool loop)
        {
            LoopSound = loop;
            _index = RemindMe;
            IsAlertPlaying = false;
            new SoundPlayer().Stop();
        }
    }
}
