namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// What UserSettings and BeepTypeVM read of an entry: its sound type (Constants.SoundType),
    /// the chosen sound's title, and the beep type name.
    /// </summary>
    public partial class SoundBeepType
    {
        public string Type { get; set; }

        public string Title { get; set; }

        public string ModuleName { get; set; }
    }
}
