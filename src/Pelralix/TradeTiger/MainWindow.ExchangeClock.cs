/*
 * Keeps a shared exchange clock running: each timer tick adds the timer interval to it under a
 * lock and calls UpdateTimeExchangeWise, while StopTimer halts further ticks.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
		private void timerTick_Tick(object sender, EventArgs e)
		{
			try
			{
				lock (syncLock)
				{
					// Adds the fixed interval rather than the time actually elapsed, so late ticks
					// make the clock fall behind.
					Constants.ExchangeTime = Constants.ExchangeTime.Add(timerTick.Interval);
					UpdateTimeExchangeWise();
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.Reference.ForError(A.SDU.A(ex));
			}
		}

		public void StopTimer()
		{
			timerTick.Stop();
		}
    }
}
