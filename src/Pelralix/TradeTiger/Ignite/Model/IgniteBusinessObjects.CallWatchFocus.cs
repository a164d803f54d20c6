using System;
using System.Threading;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Ignite.View;

namespace Pelralix.TradeTiger.Ignite.Model
{
	public sealed partial class IgniteBusinessObjects
	{
		/// <summary>
		/// event representing the on lost focus of call watch
		/// </summary>
		public delegate void OnXltCallWatchLostFocusHandler(IgniteCallWatch callWatch, eAccessModule type);

		private static IgniteBusinessObjects.OnXltCallWatchLostFocusHandler xltCallWatchLostFocus;

		public static event IgniteBusinessObjects.OnXltCallWatchLostFocusHandler OnXltCallWatchLostFocus
		{
			add
			{
				IgniteBusinessObjects.OnXltCallWatchLostFocusHandler onXltCallWatchLostFocusHandler = IgniteBusinessObjects.xltCallWatchLostFocus;
				IgniteBusinessObjects.OnXltCallWatchLostFocusHandler onXltCallWatchLostFocusHandler2;
				do
				{
					onXltCallWatchLostFocusHandler2 = onXltCallWatchLostFocusHandler;
					IgniteBusinessObjects.OnXltCallWatchLostFocusHandler value2 = (IgniteBusinessObjects.OnXltCallWatchLostFocusHandler)Delegate.Combine(onXltCallWatchLostFocusHandler2, value);
					onXltCallWatchLostFocusHandler = Interlocked.CompareExchange<IgniteBusinessObjects.OnXltCallWatchLostFocusHandler>(ref IgniteBusinessObjects.xltCallWatchLostFocus, value2, onXltCallWatchLostFocusHandler2);
				}
				while ((object)onXltCallWatchLostFocusHandler != onXltCallWatchLostFocusHandler2);
			}
			remove
			{
				IgniteBusinessObjects.OnXltCallWatchLostFocusHandler onXltCallWatchLostFocusHandler = IgniteBusinessObjects.xltCallWatchLostFocus;
				IgniteBusinessObjects.OnXltCallWatchLostFocusHandler onXltCallWatchLostFocusHandler2;
				do
				{
					onXltCallWatchLostFocusHandler2 = onXltCallWatchLostFocusHandler;
					IgniteBusinessObjects.OnXltCallWatchLostFocusHandler value2 = (IgniteBusinessObjects.OnXltCallWatchLostFocusHandler)Delegate.Remove(onXltCallWatchLostFocusHandler2, value);
					onXltCallWatchLostFocusHandler = Interlocked.CompareExchange<IgniteBusinessObjects.OnXltCallWatchLostFocusHandler>(ref IgniteBusinessObjects.xltCallWatchLostFocus, value2, onXltCallWatchLostFocusHandler2);
				}
				while ((object)onXltCallWatchLostFocusHandler != onXltCallWatchLostFocusHandler2);
			}
		}

		/// <summary>
		/// The call watch and module type pass straight to every handler. Nothing here checks them
		/// for null.
		/// </summary>
		public void RaiseOnXltCallWatchLostFocus(IgniteCallWatch callWatch, eAccessModule type)
		{
			if (IgniteBusinessObjects.xltCallWatchLostFocus != null)
			{
				IgniteBusinessObjects.xltCallWatchLostFocus(callWatch, type);
			}
		}
	}
}
