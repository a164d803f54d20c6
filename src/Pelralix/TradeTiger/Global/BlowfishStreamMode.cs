/*
 * Two-value enum choosing whether a stream reads or writes.
 */
namespace Pelralix.TradeTiger.Global
{
	public enum BlowfishStreamMode
	{
		/// <summary>
		/// Read is value zero, so it is the default.
		/// </summary>
		Read,
		Write
	}
}
