using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

using SESC = Pelralix.TradeTiger.ExchangeIndices.SharedEntityConverter;

namespace DyamicCodes
{
  /// <summary>
  /// Runs a chain of checks and returns true at the first one that fires. Any unexpected exception
  /// makes the result false.
  /// </summary>
  internal class DebuggerDetector
  {
    internal const uint ProcessQueryInformation = 1024;
    internal const uint ProcessDupHandle = 0x40;
    internal const int InheritHandleFalse = 0;

    private static bool debuggerWindowFound;

    [DllImport("kernel32.dll", EntryPoint="SetLastError", ExactSpelling=true)]
    internal static extern void SetLastError(uint errorCode);

    [DllImport("kernel32.dll", EntryPoint="CloseHandle", ExactSpelling=true)]
    internal static extern int CloseHandle(IntPtr handle);

    [DllImport("kernel32.dll", EntryPoint="OpenProcess", ExactSpelling=true)]
    internal static extern IntPtr OpenProcess(uint desiredAccess, int inheritHandle, uint processId);

    [DllImport("kernel32.dll", EntryPoint="GetCurrentProcessId", ExactSpelling=true)]
    internal static extern uint GetCurrentProcessId();

    [DllImport("kernel32.dll", EntryPoint="LoadLibrary", CharSet=CharSet.Auto, SetLastError=true)]
    internal static extern IntPtr LoadLibrary(string fileName);

    [DllImport("kernel32.dll", EntryPoint="GetProcAddress", ExactSpelling=true, CharSet=CharSet.Ansi)]
    internal static extern DebuggerDetector.QueryInformationProcessHandler GetQueryInformationProcess(IntPtr module, string procName);

    [DllImport("kernel32.dll", EntryPoint="GetProcAddress", ExactSpelling=true, CharSet=CharSet.Ansi)]
    internal static extern DebuggerDetector.QueryDebugPortHandler GetQueryDebugPort(IntPtr module, string procName);

    [DllImport("kernel32.dll", EntryPoint="GetProcAddress", ExactSpelling=true, CharSet=CharSet.Ansi)]
    internal static extern DebuggerDetector.CheckRemoteDebuggerHandler GetCheckRemoteDebugger(IntPtr module, string procName);

    [DllImport("kernel32.dll", EntryPoint="GetProcAddress", ExactSpelling=true, CharSet=CharSet.Ansi)]
    internal static extern DebuggerDetector.IsDebuggerPresentHandler GetIsDebuggerPresent(IntPtr module, string procName);

    [DllImport("kernel32.dll", EntryPoint="GetProcAddress", ExactSpelling=true, CharSet=CharSet.Ansi)]
    internal static extern DebuggerDetector.OutputDebugStringHandler GetOutputDebugString(IntPtr module, string procName);

    [DllImport("kernel32.dll", EntryPoint="GetProcAddress", ExactSpelling=true, CharSet=CharSet.Ansi)]
    internal static extern DebuggerDetector.EnumWindowsHandler GetEnumWindows(IntPtr module, string procName);

    [DllImport("user32.dll", EntryPoint="GetClassName", CharSet=CharSet.Auto)]
    internal static extern int GetClassName(IntPtr window, StringBuilder className, int maxCount);

    /// <summary>
    /// EnumWindows callback. Returning 0 stops the enumeration at the first class that matches,
    /// case-insensitively. Returning 1 moves on to the next window.
    /// </summary>
    private static int CheckWindowClass(IntPtr window, IntPtr lParam)
    {
      string[] debuggerClasses = new string[] { SESC.Utilities.RS(2645) };
      string className = GetWindowClassName(window);
      foreach (string debuggerClass in debuggerClasses)
      {
        if (string.Compare(className, debuggerClass, true) == 0)
        {
          debuggerWindowFound = true;
          return 0;
        }
      }
      return 1;
    }

    internal static string GetWindowClassName(IntPtr window)
    {
      // Class names longer than the 260-character buffer come back truncated.
      StringBuilder className = new StringBuilder(260);
      int length = GetClassName(window, className, className.Capacity);
      return className.ToString();
    }

    /// <summary>
    /// Turns a positive detection into an exception for the caller.
    /// </summary>
    internal static void ThrowIfDebugged()
    {
      if (IsDebugged())
      {
        throw new Exception(SESC.Utilities.RS(2660));
      }
    }

    internal static bool IsDebugged()
    {
      try
      {
        if (Debugger.IsAttached)
        {
          return true;
        }
        IntPtr kernelModule = LoadLibrary(SESC.Utilities.RS(2816));
        // If the library or entry point cannot be found, the delegate is null and this check is
        // skipped.
        IsDebuggerPresentHandler isDebuggerPresent = GetIsDebuggerPresent(kernelModule, SESC.Utilities.RS(2841));
        if ((isDebuggerPresent != null) && (isDebuggerPresent() != 0))
        {
          return true;
        }
        uint processId = GetCurrentProcessId();
        // The handle is closed in the finally even when the check returns early.
        IntPtr processHandle = OpenProcess(ProcessQueryInformation, InheritHandleFalse, processId);
        if (processHandle != IntPtr.Zero)
        {
          try
          {
            CheckRemoteDebuggerHandler checkRemoteDebugger = GetCheckRemoteDebugger(kernelModule, SESC.Utilities.RS(2876));
            if (checkRemoteDebugger != null)
            {
              int debuggerPresent = 0;
              if ((checkRemoteDebugger(processHandle, ref debuggerPresent) != 0) && (debuggerPresent != 0))
              {
                return true;
              }
            }
          }
          finally
          {
            CloseHandle(processHandle);
          }
        }
        // Only a thrown exception counts as detection here. An ordinary failure return from
        // CloseHandle is ignored.
        bool closeHandleFailed = false;
        try
        {
          CloseHandle(new IntPtr(0x12345678));
        }
        catch
        {
          closeHandleFailed = true;
        }
        if (closeHandleFailed)
        {
          return true;
        }
        try
        {
          IntPtr userModule = LoadLibrary(SESC.Utilities.RS(2929));
          EnumWindowsHandler enumWindows = GetEnumWindows(userModule, SESC.Utilities.RS(2950));
          if (enumWindows != null)
          {
            // The flag is static, so it must be reset before each enumeration. Otherwise a hit
            // from an earlier run would carry over.
            debuggerWindowFound = false;
            int enumResult = enumWindows(new EnumWindowsProc(CheckWindowClass), IntPtr.Zero);
            if (debuggerWindowFound)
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
      internal IntPtr ExitStatus;
      internal IntPtr PebBaseAddress;
      internal IntPtr AffinityMask;
      internal IntPtr BasePriority;
      internal IntPtr UniqueProcessId;
      internal IntPtr InheritedFromUniqueProcessId;
    }

    internal delegate int QueryInformationProcessHandler(IntPtr ProcessHandle, int ProcessInformationClass, DebuggerDetector.ProcessBasicInformation ProcessInformation, uint ProcessInformationLength, out uint ReturnLength);

    internal delegate int QueryDebugPortHandler(IntPtr ProcessHandle, int ProcessInformationClass, out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);

    internal delegate int IsDebuggerPresentHandler();

    internal delegate void OutputDebugStringHandler([MarshalAs(UnmanagedType.LPStr)] string lpOutputString);

    internal delegate int CheckRemoteDebuggerHandler(IntPtr hProcess, ref int pbDebuggerPresent);

    internal delegate int EnumWindowsProc(IntPtr wnd, IntPtr lParam);

    internal delegate int EnumWindowsHandler(DebuggerDetector.EnumWindowsProc lpEnumFunc, IntPtr lParam);
  }
}
