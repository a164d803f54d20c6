/*
 * Registers an object implementing WAQ as the thread's COM message filter through
 * CoRegisterMessageFilter, and revokes it by passing null; the return codes are ignored.
 */
using System;
using System.Runtime.InteropServices;

namespace A
{
	internal class OleMessageFilter : WAQ
	{
		[DllImport("Ole32.dll", EntryPoint = "CoRegisterMessageFilter")]
		private static extern int CoRegisterMessageFilter(WAQ newFilter, out WAQ oldFilter);

		public OleMessageFilter()
		{
		}

		public static void Register()
		{
			OleMessageFilter filter = new OleMessageFilter();
			WAQ oldFilter = null;
			// Registration happens only when DRR.A(SDQ.A()) returns 0; otherwise an exception
			// built from a protected string is thrown.
			if (DRR.A(SDQ.A()) == 0)
			{
				int result = OleMessageFilter.CoRegisterMessageFilter(filter, out oldFilter);
				return;
			}
			throw CRR.A(ProtectedStrings.Get(14104));
		}

		public static void Revoke()
		{
			WAQ oldFilter = null;
			int result = OleMessageFilter.CoRegisterMessageFilter(null, out oldFilter);
		}

		int WAQ.A(int callType, IntPtr taskCaller, int tickCount, IntPtr interfaceInfo)
		{
			return 0;
		}

		int WAQ.B(IntPtr taskCallee, int tickCount, int rejectType)
		{
			if (rejectType == 2)
			{
				return 99;
			}
			return -1;
		}

		int WAQ.C(IntPtr taskCallee, int tickCount, int pendingType)
		{
			return 2;
		}
	}
}
