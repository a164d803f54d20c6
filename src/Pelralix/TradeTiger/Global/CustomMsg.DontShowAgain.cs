namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The "don't show this again" state that the custom message box reads and writes back.
    /// </summary>
    public partial class CustomMsg
    {
        /// <summary>Set when the user ticked "don't show this message again".</summary>
        public bool IsDontShowMsg { get; set; }

        /// <summary>Set on a message that offers the "don't show again" choice once it has been shown.</summary>
        public bool AtleastOneTime { get; set; }

        /// <summary>The box shows its "don't show again" checkbox only for a message that offers the choice.</summary>
        public static bool ToIsDontShowMsgVisible(CustomMsg customMsg)
        {
            return customMsg != null && customMsg.AtleastOneTime;
        }

        /// <summary>
        /// The text to show. A message built from text with no '|' fields keeps that text in
        /// MsgUniqueID, so it stands as its own text.
        /// </summary>
        public static string ToString(CustomMsg customMsg)
        {
            if (customMsg == null)
                return string.Empty;
            return customMsg.Msg ?? customMsg.MsgUniqueID ?? string.Empty;
        }
    }
}
