using System;
using System.Runtime.InteropServices;

namespace Pelralix.MCastRawSocket
{
	/// <summary>
	/// Base64 text of a byte block, as the join line's uid field carries it.
	/// </summary>
	public class Base64Encoder
	{
		private readonly byte[] _source;

		public Base64Encoder(byte[] source)
		{
			_source = source;
		}

		public string GetEncoded()
		{
			return Convert.ToBase64String(_source);
		}
	}

	public static class Utility
	{
		[StructLayout(LayoutKind.Sequential)]
		private struct LASTINPUTINFO
		{
			public uint cbSize;
			public uint dwTime;
		}

		[DllImport("user32.dll")]
		private static extern bool GetLastInputInfo(ref LASTINPUTINFO info);

		/// <summary>
		/// Whole minutes since the user last used the keyboard or mouse; 0 when Windows cannot say.
		/// </summary>
		public static int GetIdleTime()
		{
			LASTINPUTINFO info = new LASTINPUTINFO();
			info.cbSize = (uint)Marshal.SizeOf(info);
			if (!GetLastInputInfo(ref info))
				return 0;
			return (int)(unchecked((uint)Environment.TickCount - info.dwTime) / 60000);
		}
	}
}
