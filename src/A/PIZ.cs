#pragma warning disable 1591

namespace A
{
    using System;
    using System.Reflection;
    using System.Reflection.Emit;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Checks several ways in which a debugger can be attached to this process. Any positive check
    /// returns true, and any failure counts as not being debugged.
    /// </summary>
    internal class DebuggerDetector
    {
        internal const uint ProcessQueryInformation = 1024;

        internal const uint ProcessDupHandle = 64;

        internal const int InheritHandleFalse = 0;

        [DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
        internal static extern void SetLastError(uint dwErrCode);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
        internal static extern int CloseHandle(IntPtr hProcess);

        [DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
        internal static extern IntPtr OpenProcess(uint fdwAccess, int fInherit, uint IDProcess);

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
        internal static extern uint GetCurrentProcessId();

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr LoadLibrary(string DLLName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern QueryProcessBasicInformation GetQueryProcessBasicInformation(IntPtr hModule, string ProcName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern QueryProcessDebugPort GetQueryProcessDebugPort(IntPtr hModule, string ProcName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern CheckRemoteDebuggerPresentDelegate GetCheckRemoteDebuggerPresent(IntPtr hModule, string ProcName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern IsDebuggerPresentDelegate GetIsDebuggerPresent(IntPtr hModule, string ProcName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern OutputDebugStringDelegate GetOutputDebugString(IntPtr hModule, string ProcName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern EnumWindowsDelegate GetEnumWindows(IntPtr hModule, string ProcName);

        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
        internal extern static int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [StructLayout(LayoutKind.Sequential)]
        internal class ProcessBasicInformation
        {
            internal IntPtr ExitStatus = default(IntPtr);

            internal IntPtr PebBaseAddress = default(IntPtr);

            internal IntPtr AffinityMask = default(IntPtr);

            internal IntPtr BasePriority = default(IntPtr);

            internal IntPtr UniqueProcessId = default(IntPtr);

            internal IntPtr InheritedFromUniqueProcessId = default(IntPtr);
        }

        internal delegate int QueryProcessBasicInformation(IntPtr ProcessHandle, int ProcessInformationClass, ProcessBasicInformation ProcessInformation, uint ProcessInformationLength, out uint ReturnLength);

        internal delegate int QueryProcessDebugPort(IntPtr ProcessHandle, int ProcessInformationClass, out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);

        internal delegate int IsDebuggerPresentDelegate();

        internal delegate int CheckRemoteDebuggerPresentDelegate(IntPtr hProcess, ref int pbDebuggerPresent);

        internal delegate void OutputDebugStringDelegate([MarshalAs(UnmanagedType.LPStr)]string lpOutputString);

        internal delegate int EnumWindowsProcDelegate(IntPtr wnd, IntPtr lParam);

        internal delegate int EnumWindowsDelegate(EnumWindowsProcDelegate lpEnumFunc, IntPtr lParam);

        /// <summary>
        /// Set by EnumWindowsProc during a single EnumWindows pass. It is reset to false before
        /// each pass.
        /// </summary>
        private static bool debuggerWindowFound;

        /// <summary>
        /// Returning 0 stops the enumeration at the first window whose class matches one of the
        /// names, compared without regard to case. Returning 1 continues to the next window.
        /// </summary>
        private static int EnumWindowsProc(IntPtr wnd, IntPtr lParam)
        {
            string[] IDEs;
            string classText;
            IDEs = new string[] {
                global::TradeTiger.StringTable.Get(3048)
            };
            classText = GetWindowClassName(wnd);
            foreach (string IDE in IDEs) {
                if ((WRZ.A(classText, IDE, true) == 0)) {
                    DebuggerDetector.debuggerWindowFound = true;
                    return 0;
                }
            }

            return 1;
        }

        internal static string GetWindowClassName(IntPtr hWnd)
        {
            StringBuilder ClassName;
            // 260 characters is the buffer capacity passed to GetClassName. Longer class names are
            // truncated.
            ClassName = YRZ.A(260);
            int result = GetClassName(hWnd, ClassName, XRZ.A(ClassName));
            return XJZ.A(ClassName);
        }

        internal static void ThrowIfDebugged()
        {
            if (IsDebugged()) {
                throw ZRZ.A(global::TradeTiger.StringTable.Get(3063));
            }

        }

        internal static bool IsDebugged()
        {
            try {
                if (ESZ.A()) {
                    return true;
                }

                IntPtr hModule = LoadLibrary(global::TradeTiger.StringTable.Get(3219));
                IsDebuggerPresentDelegate IsDebuggerPresent = GetIsDebuggerPresent(hModule, global::TradeTiger.StringTable.Get(3244));
                if ((IsDebuggerPresent != null)) {
                    if ((DSZ.A(IsDebuggerPresent) != 0)) {
                        return true;
                    }

                }

                uint ProcessID = GetCurrentProcessId();
                // 1024 is the query-information access right needed for the remote debugger check.
                IntPtr pHandle = OpenProcess(1024, 0, ProcessID);
                if ((CSZ.A(pHandle, IntPtr.Zero))) {
                    try {
                        CheckRemoteDebuggerPresentDelegate CheckRemoteDebuggerPresent = GetCheckRemoteDebuggerPresent(hModule, global::TradeTiger.StringTable.Get(3279));
                        if ((CheckRemoteDebuggerPresent != null)) {
                            int isPresent = 0;
                            if (((BSZ.A(CheckRemoteDebuggerPresent, pHandle, ref isPresent) != 0)
                                        && (isPresent != 0))) {
                                return true;
                            }

                        }

                    }
                    finally {
                        int result = CloseHandle(pHandle);
                    }

                }

                // Closing an invalid handle normally just fails. Getting an exception here is
                // treated as a sign of a debugger.
                bool isSet = false;
                try {
                    int result = CloseHandle(new System.IntPtr(0x12345678));
                }
                catch {
                    isSet = true;
                }

                if ((isSet == true)) {
                    return true;
                }

                IntPtr user32Module;
                EnumWindowsDelegate myEnumWindows;
                try {
                    user32Module = LoadLibrary(global::TradeTiger.StringTable.Get(3332));
                    myEnumWindows = GetEnumWindows(user32Module, global::TradeTiger.StringTable.Get(3353));
                    if ((myEnumWindows != null)) {
                        DebuggerDetector.debuggerWindowFound = false;
                        int success = ASZ.A(myEnumWindows, new EnumWindowsProcDelegate(DebuggerDetector.EnumWindowsProc), IntPtr.Zero);
                        if ((DebuggerDetector.debuggerWindowFound == true)) {
                            return true;
                        }

                    }

                }
                catch {
                }

            }
            catch {
            }

            return false;
        }
    }

    /// <summary>
    /// Binds every static delegate field of the type named by the token to one method. Instance
    /// methods get an extra first argument, which is a reference for value types and an object
    /// otherwise.
    /// </summary>
    internal class SIZ {
        private static ModuleHandle module;
        static SIZ()
        {
            if (typeof(MulticastDelegate) != null)
            {
                module = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        public static void A(int typeToken, int methodToken, int genericTypeToken)
        {
            Type delegateHolder;
            MethodInfo targetMethod;
            try
            {
                delegateHolder = Type.GetTypeFromHandle(module.ResolveTypeHandle(typeToken));
                // 0xffffff means there is no generic context. Any other value is resolved and used
                // as the declaring type of the method.
                targetMethod = (MethodInfo)((genericTypeToken == 0xffffff) ? MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(methodToken)) : MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(methodToken), module.ResolveTypeHandle(genericTypeToken)));
            }
            catch (Exception)
            {
                throw;
            }
            foreach (FieldInfo field in delegateHolder.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
            {
                try
                {
                    System.Delegate proxy;
                    if (targetMethod.IsStatic)
                    {
                        proxy = System.Delegate.CreateDelegate(field.FieldType, targetMethod);
                    }
                    else
                    {
                        ParameterInfo[] parameters = targetMethod.GetParameters();
                        int argCount = parameters.Length + 1;
                        Type[] argTypes = new Type[argCount];
                        if (targetMethod.DeclaringType.IsValueType)
                        {
                            argTypes[0] = targetMethod.DeclaringType.MakeByRefType();
                        }
                        else
                        {
                            argTypes[0] = typeof(object);
                        }
                        for (int argIndex = 1; argIndex < argCount; argIndex++)
                        {
                            argTypes[argIndex] = parameters[argIndex - 1].ParameterType;
                        }
                        DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, targetMethod.ReturnType, argTypes, delegateHolder, true);
                        ILGenerator il = dynamicMethod.GetILGenerator();
                        il.Emit(OpCodes.Ldarg_0);
                        // Ldarg_0..3 have short forms. Arguments from index 4 use Ldarg_S, which
                        // limits the method to 255 arguments.
                        if (argCount > 1)
                        {
                            il.Emit(OpCodes.Ldarg_1);
                        }
                        if (argCount > 2)
                        {
                            il.Emit(OpCodes.Ldarg_2);
                        }
                        if (argCount > 3)
                        {
                            il.Emit(OpCodes.Ldarg_3);
                        }
                        if (argCount > 4)
                        {
                            for (int argIndex = 4; argIndex < argCount; argIndex++)
                            {
                                il.Emit(OpCodes.Ldarg_S, (byte)argIndex);
                            }
                        }
                        // Fields marked family-or-assembly get a virtual call. Other fields get a
                        // direct call.
                        il.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, targetMethod);
                        il.Emit(OpCodes.Ret);
                        proxy = dynamicMethod.CreateDelegate(delegateHolder);
                    }
                    field.SetValue(null, proxy);
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// Binds every static delegate field of the type named by the token to a factory that calls the
    /// chosen constructor with the delegate's arguments.
    /// </summary>
    internal class TIZ
    {
        private static ModuleHandle module;
        static TIZ()
        {
            if (typeof(MulticastDelegate) != null)
            {
                module = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }
        public static void A(int typeToken, int methodToken, int genericTypeToken)
        {
            Type delegateHolder;
            ConstructorInfo targetConstructor;
            try
            {
                delegateHolder = Type.GetTypeFromHandle(module.ResolveTypeHandle(typeToken));
                targetConstructor = (ConstructorInfo)((genericTypeToken == 0xffffff) ? MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(methodToken)) : MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(methodToken), module.ResolveTypeHandle(genericTypeToken)));
            }
            catch (Exception)
            {
                throw;
            }
            foreach (FieldInfo field in delegateHolder.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
            {
                try
                {
                    ParameterInfo[] parameters = targetConstructor.GetParameters();
                    int argCount = parameters.Length;
                    Type[] argTypes = new Type[argCount];
                    for (int argIndex = 0; argIndex < argCount; argIndex++)
                    {
                        argTypes[argIndex] = parameters[argIndex].ParameterType;
                    }
                    DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, targetConstructor.DeclaringType, argTypes, delegateHolder, true);
                    ILGenerator il = dynamicMethod.GetILGenerator();
                    // Constructors have no this argument, so argument 0 is pushed only when at
                    // least one parameter exists.
                    if (argCount > 0)
                    {
                        il.Emit(OpCodes.Ldarg_0);
                    }
                    if (argCount > 1)
                    {
                        il.Emit(OpCodes.Ldarg_1);
                    }
                    if (argCount > 2)
                    {
                        il.Emit(OpCodes.Ldarg_2);
                    }
                    if (argCount > 3)
                    {
                        il.Emit(OpCodes.Ldarg_3);
                    }
                    if (argCount > 4)
                    {
                        for (int argIndex = 4; argIndex < argCount; argIndex++)
                        {
                            il.Emit(OpCodes.Ldarg_S, (byte)argIndex);
                        }
                    }
                    il.Emit(OpCodes.Newobj, targetConstructor);
                    il.Emit(OpCodes.Ret);
                    field.SetValue(null, dynamicMethod.CreateDelegate(delegateHolder));
                }
                catch (Exception)
                {
                }
            }
        }
    }
}

#pragma warning restore 1591
