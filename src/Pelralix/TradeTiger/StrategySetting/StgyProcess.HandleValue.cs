/*
 * Adds to StgyProcess a private method taking a long, with no statements in its body.
 */
namespace Pelralix.TradeTiger.StrategySetting
{
	public partial class StgyProcess
	{
		private void HandleValue(long value)
		{
		}
	}
}
