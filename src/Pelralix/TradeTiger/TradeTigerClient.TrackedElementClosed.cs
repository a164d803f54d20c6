/*
 * Releases the tracked element through ElementHelper when the event fires, then clears the field,
 * even when already null.
 */
using System;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		private void OnTrackedElementClosed(object sender, EventArgs e)
		{
			if (this.trackedElement != null)
			{
				ElementHelper.Release(this.trackedElement);
			}
			this.trackedElement = null;
		}
	}
}
