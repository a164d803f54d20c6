namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// The texts and keys the tell-a-friend screen and the scanner window's run read. EmailID is the key UserInfo keeps the
    /// e-mail address under; each other text is its own name (the
    /// instructions token must not be empty: the screen replaces it in its label), but TitleSeperator, which joins a
    /// scan's set and name in the scanner's scan list and splits them again (ScannerConditionDetWnd.mnuScanRep_Click).
    /// </summary>
    public static class StringResources
    {
        public const string EmailID = "EmailID";
        public const string TellAFriendInstructions = "TellAFriendInstructions";
        public const string COR659 = "COR659";
        public const string COR660 = "COR660";
        public const string COR661 = "COR661";
        public const string COR662 = "COR662";
        public const string COR663 = "COR663";
        public const string COR664 = "COR664";
        public const string COR665 = "COR665";
        public const string COR666 = "COR666";
        public const string COR667 = "COR667";
        public const string COR1021 = "COR1021";
        public const string NoCondIsExists = "NoCondIsExists";
        public const string ErrorStatus = "ErrorStatus";
        public const string TitleSeperator = " - ";
    }
}
