/*
 * Installs a COM message filter on the calling thread, so that calls rejected by a busy COM server
 * are retried rather than failed at once. Register throws for any thread outside a single-threaded
 * apartment, and Revoke passes null to remove the filter again. The filter accepts every incoming
 * call.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Pelralix.TradeTiger.MarketWatch
{
    internal class MessageFilter : IOleMessageFilter
    {
        [DllImport("Ole32.dll")]
        static extern int CoRegisterMessageFilter(IOleMessageFilter newFilter, out IOleMessageFilter oldFilter);

        public static void Register()
        {
            IOleMessageFilter newFilter = new MessageFilter();
            IOleMessageFilter oldFilter = null;
            // CoRegisterMessageFilter applies only in a single-threaded apartment, so other
            // apartments are refused before the call.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                int hr = CoRegisterMessageFilter(newFilter, out oldFilter);
            }
            else
            {
                throw new ApplicationException("Not STA");
            }
        }

        public static void Revoke()
        {
            IOleMessageFilter newFilter = null;
            int hr = CoRegisterMessageFilter(null, out newFilter);

        }
        int IOleMessageFilter.HandleInComingCall(int dwCallType, System.IntPtr hTaskCaller, int dwTickCount, System.IntPtr lpInterfaceInfo)
        {
            return 0;
        }
        int IOleMessageFilter.RetryRejectedCall(System.IntPtr hTaskCallee, int dwTickCount, int dwRejectType)
        {
            // A rejection of type 2 is the retry-later case; returning 99, which is below 100,
            // asks COM to retry at once. Any other rejection returns -1, which cancels the call.
            if (dwRejectType == 2)
            {
                return 99;
            }
            return -1;
        }
        int IOleMessageFilter.MessagePending(System.IntPtr hTaskCallee, int dwTickCount, int dwPendingType)
        {
            return 2;
        }
    }

    /// <summary>The OLE message filter interface that CoRegisterMessageFilter takes.</summary>
    [ComImport, Guid("00000016-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IOleMessageFilter
    {
        [PreserveSig]
        int HandleInComingCall(int dwCallType, System.IntPtr hTaskCaller, int dwTickCount, System.IntPtr lpInterfaceInfo);

        [PreserveSig]
        int RetryRejectedCall(System.IntPtr hTaskCallee, int dwTickCount, int dwRejectType);

        [PreserveSig]
        int MessagePending(System.IntPtr hTaskCallee, int dwTickCount, int dwPendingType);
    }
}
