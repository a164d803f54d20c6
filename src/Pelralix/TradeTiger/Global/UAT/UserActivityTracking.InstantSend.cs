namespace Pelralix.TradeTiger.Global.UAT
{
	public static partial class UserActivityTracking
	{
		public static bool IsInstantSend = false;	// For lockdown login refers web service instantly
	}
}
