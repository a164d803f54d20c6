namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The label texts of the square-off pop-up (WPFSqrOffPopUp): its title, the close kinds and the
    /// states written into the notice. Each label holds its own name;
    /// SPACED_OPEN_BRACE is the symbol its name gives (a space and an opening bracket before the
    /// expiry).
    /// </summary>
    public static class Labels
    {
        public const string SPACED_OPEN_BRACE = " (";
        public const string VALUE_AUTOMOVEMENT_STOPTRAILING = "VALUE_AUTOMOVEMENT_STOPTRAILING";
        public const string VALUE_CLOSECALL_BOOKLOSS = "VALUE_CLOSECALL_BOOKLOSS";
        public const string VALUE_CLOSECALL_BOOKPROFIT = "VALUE_CLOSECALL_BOOKPROFIT";
        public const string VALUE_CLOSECALL_CLOSED = "VALUE_CLOSECALL_CLOSED";
        public const string VALUE_CLOSECALL_CLOSEDSTATE = "VALUE_CLOSECALL_CLOSEDSTATE";
        public const string VALUE_CLOSECALL_ENTRYSTOP = "VALUE_CLOSECALL_ENTRYSTOP";
        public const string VALUE_CLOSECALL_FULLSQF = "VALUE_CLOSECALL_FULLSQF";
        public const string VALUE_CLOSECALL_FULLSQUAREOFF = "VALUE_CLOSECALL_FULLSQUAREOFF";
        public const string VALUE_CLOSECALL_HALFSQF = "VALUE_CLOSECALL_HALFSQF";
        public const string VALUE_CLOSECALL_HALFSQUAREOFF = "VALUE_CLOSECALL_HALFSQUAREOFF";
        public const string VALUE_CLOSECALL_SL = "VALUE_CLOSECALL_SL";
        public const string VALUE_CLOSECALL_SLSTATE = "VALUE_CLOSECALL_SLSTATE";
        public const string VALUE_CLOSECALL_TITLE = "VALUE_CLOSECALL_TITLE";
        public const string VALUE_CLOSECALL_TRAILSL1 = "VALUE_CLOSECALL_TRAILSL1";
        public const string VALUE_CLOSECALL_TRAILSL1STATE = "VALUE_CLOSECALL_TRAILSL1STATE";
        public const string VALUE_SQUAREOFF_BOOKLOSS = "VALUE_SQUAREOFF_BOOKLOSS";
        public const string VALUE_SQUAREOFF_BOOKPROFIT = "VALUE_SQUAREOFF_BOOKPROFIT";
        public const string VALUE_SQUAREOFF_ENTRYSTOP = "VALUE_SQUAREOFF_ENTRYSTOP";
    }
}
