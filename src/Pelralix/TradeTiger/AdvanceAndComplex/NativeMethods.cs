using System;
using System.Runtime.InteropServices;
using System.Text;
using A;

namespace Pelralix.TradeTiger.AdvanceAndComplex
{

    /// <summary> 
    /// Items from WinBase.h 
    /// </summary>
	internal class NativeMethods
    {
        [DllImport("kernel32.dll", ExactSpelling = true)]
        static internal extern void SetLastError(uint dwErrCode);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern int CloseHandle(IntPtr hObject);
        internal delegate int NtQueryInformationProcess(IntPtr ProcessHandle, int ProcessInformationClass
            , ProcessBasicInformation ProcessInformation, uint ProcessInformationLength
            , out uint ReturnLength);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr OpenProcess(uint processAccess, int bInheritHandle, uint processId);
        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern uint GetCurrentProcessId();

        /// <summary>
        /// OpenProcess
        /// </summary>
        internal const uint PROCESS_QUERY_INFORMATION = 0x0400;
        internal const uint PROCESS_DUP_HANDLE = 0x0040;
        internal const int ProcessBasicInformationClass = 0;

        /// <summary>
        /// Set by the window callback. It is static, so concurrent detection runs would share it.
        /// </summary>
        private static bool _debuggerWindowFound;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr LoadLibrary(String lpModuleName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern NativeMethods.NtQueryInformationProcess GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern NativeMethods.CheckRemoteDebuggerPresent GetProcAddress2(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern NativeMethods.IsDebuggerPresent GetProcAddress3(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern NativeMethods.OutputDebugString GetProcAddress4(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern NativeMethods.NtQueryInformationProcessDebugPort GetProcAddress5(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern NativeMethods.EnumWindows GetProcAddress6(IntPtr hModule, string procName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// EnumWindows callback. Returning 0 stops enumeration at the first window whose class name
        /// matches, ignoring case. Returning 1 continues.
        /// </summary>
        private static int OnEnumWindow(IntPtr wnd, IntPtr lParam)
        {
            string[] debuggerClassNames = new string[] { StringDecryptor.Get(50562) };
            string className = GetWindowClassName(wnd);
            foreach (string debuggerClassName in debuggerClassNames)
            {
                if (string.Compare(className, debuggerClassName, true) == 0)
                {
                    _debuggerWindowFound = true;
                    return 0;
                }
            }
            return 1;
        }

        internal static string GetWindowClassName(IntPtr wnd)
        {
            // 260 characters is the buffer passed as the class name limit; longer names are cut
            // off.
            StringBuilder className = new StringBuilder(260);
            GetClassName(wnd, className, className.Capacity);
            return CLV.A(className);
        }

        /// <summary>
        /// Throws only when detection returns true.
        /// </summary>
        internal static void ThrowIfDebugged()
        {
            if (IsDebuggerDetected())
            {
                throw THX.A(StringDecryptor.Get(50577));
            }
        }

        /// <summary>
        /// Runs its checks in order, and the first positive check returns true. Any unexpected
        /// exception ends detection with false.
        /// </summary>
        internal static bool IsDebuggerDetected()
        {
            try
            {
                if (YHX.A())
                {
                    return true;
                }
                IntPtr kernelModule = LoadLibrary(StringDecryptor.Get(50733));
                NativeMethods.IsDebuggerPresent isDebuggerPresent = GetProcAddress3(kernelModule, StringDecryptor.Get(50758));
                // Entry points are bound through GetProcAddress. A missing export gives null and
                // that check is skipped.
                if (isDebuggerPresent != null)
                {
                    if (isDebuggerPresent() != 0)
                    {
                        return true;
                    }
                }
                uint processId = GetCurrentProcessId();
                IntPtr processHandle = OpenProcess(PROCESS_QUERY_INFORMATION, 0, processId);
                if (processHandle != IntPtr.Zero)
                {
                    try
                    {
                        NativeMethods.CheckRemoteDebuggerPresent checkRemoteDebugger = GetProcAddress2(kernelModule, StringDecryptor.Get(50793));
                        if (checkRemoteDebugger != null)
                        {
                            int debuggerPresent = 0;
                            // Counts as attached only when the call succeeds and the flag it sets
                            // is nonzero.
                            if (checkRemoteDebugger(processHandle, ref debuggerPresent) != 0 && debuggerPresent != 0)
                            {
                                return true;
                            }
                        }
                    }
                    finally
                    {
                        // The process handle is closed even when the check returns early.
                        CloseHandle(processHandle);
                    }
                }
                bool invalidHandleTrapped = false;
                try
                {
                    // Closing an invalid handle normally just fails and returns 0. It only raises
                    // an exception here when the call is trapped, and that exception counts as
                    // detection.
                    CloseHandle(new IntPtr(305419896));
                }
                catch
                {
                    invalidHandleTrapped = true;
                }
                if (invalidHandleTrapped)
                {
                    return true;
                }
                try
                {
                    IntPtr userModule = LoadLibrary(StringDecryptor.Get(50846));
                    NativeMethods.EnumWindows enumWindows = GetProcAddress6(userModule, StringDecryptor.Get(50867));
                    if (enumWindows != null)
                    {
                        // Cleared before enumeration so an earlier run's result is not reused.
                        _debuggerWindowFound = false;
                        enumWindows(new NativeMethods.EnumWindowsCallback(OnEnumWindow), IntPtr.Zero);
                        if (_debuggerWindowFound)
                        {
                            return true;
                        }
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }
            return false;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal class ProcessBasicInformation
        {
            internal IntPtr reserved1;
            internal IntPtr PebAddress;
            internal IntPtr reserved2;
            internal IntPtr reserved3;
            internal IntPtr UniquePid;
            internal IntPtr MoreReserved;
        }

        //ntdll.dll
        internal delegate int NtQueryInformationProcessDebugPort(IntPtr ProcessHandle, int ProcessInformationClass, out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);

        //kernel32.dll
        internal delegate int IsDebuggerPresent();

        //kernel32.DLL
        internal delegate void OutputDebugString([MarshalAs(UnmanagedType.LPStr)]string lpOutputString);

        //kernel32.dll
        //CheckRemoteDebuggerPresent
        internal delegate int CheckRemoteDebuggerPresent(IntPtr hProcess, ref int pbDebuggerPresent);

        internal delegate int EnumWindowsCallback(IntPtr wnd, IntPtr lParam);
        internal delegate int EnumWindows(NativeMethods.EnumWindowsCallback lpEnumFunc, IntPtr lParam);
    }
}
