namespace Pelralix.Chat
{
    /// <summary>
    /// One formatted piece of a received IM message as ParseIMMessage builds it from the HTML:
    /// the text and the formatting of its enclosing tags, or a line break.
    /// </summary>
    public class MessageText
    {
        public string MsgText { get; set; }
        public bool IsNewLine { get; set; }
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        public bool IsUnderlined { get; set; }
        public string MessageColor { get; set; }
        public string MessageFace { get; set; }
        public string MsgSize { get; set; }
    }
}
