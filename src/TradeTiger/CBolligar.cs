/*
 * Extends the base parameters with one float value, stored as STD.
 */
using System;

namespace TradeTiger
{
	[Serializable]
	public class CBolligar : CBaseParam
	{
		private float fStd;

		public float STD
		{
			get
			{
				return fStd;
			}
			set
			{
				fStd = value;
			}
		}

		public CBolligar()
		{
		}
	}
}
