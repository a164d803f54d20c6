/*
 * Holds process-wide static values that any code can read or overwrite, with no locking.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
	internal class SharedValues
	{
		public static string FirstValue;

		public static string SecondValue;

		public static DateTime Timestamp;
	}
}
