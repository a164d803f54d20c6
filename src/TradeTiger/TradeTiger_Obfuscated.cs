using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Reflection.Emit;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using NSpring.Logging;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;

namespace TradeTiger {
	internal class EmbeddedAssemblyLoader {
		private static readonly Assembly embeddedAssembly;

		static EmbeddedAssemblyLoader() {
			if (embeddedAssembly == null) {
				Assembly executingAssembly = Assembly.GetExecutingAssembly();
				string resName = executingAssembly.GetName().Name;
				foreach (string res in executingAssembly.GetManifestResourceNames()) {
					if (resName == res) {
						Stream input = executingAssembly.GetManifestResourceStream(resName);
						byte[] fileBytes = ResourceDecoder.Unpack(input);
						embeddedAssembly = Assembly.Load(fileBytes);
						return;
					}
				}
			}
		}

		public EmbeddedAssemblyLoader() {
		}

		internal static void Register() {
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveAssembly);
		}

		private static Assembly ResolveAssembly(object sender, ResolveEventArgs args) {
			if (embeddedAssembly != null) {
				foreach (string resName in embeddedAssembly.GetManifestResourceNames()) {
					if (resName == args.Name) {
						return embeddedAssembly;
					}
				}
				return null;
			}
			return embeddedAssembly;
		}
	}

	internal class StringTable {
		internal static readonly byte[] data;

		static StringTable() {
			if (data == null) {
				Assembly assembly = Assembly.GetExecutingAssembly();
				Stream stream = assembly.GetManifestResourceStream(string.Concat(assembly.GetName().Name, assembly.GetName().Name));
				data = ResourceDecoder.Unpack(stream);
			}
		}

		public StringTable() {
		}

		internal static string Get(int offset) {
			int length = 0;
			if ((data[offset] & 0x80) == 0) {
				length = data[offset];
				offset++;
			}
			else if ((data[offset] & 0x40) == 0) {
				length = (data[offset] & ~0x80) << 8;
				length |= data[offset + 1];
				offset += 2;
			}
			else {
				length = (data[offset] & ~0xC0) << 24;
				length |= data[offset + 1] << 16;
				length |= data[offset + 2] << 8;
				length |= data[offset + 3];
				offset += 4;
			}
			if (length < 1) return string.Empty;
			string s = Encoding.UTF8.GetString(data, offset, length);
			return string.Intern(s);
		}
	}

	internal class ResourceDecoder {
		private static MemoryStream decryptBuffer;
		private static MemoryStream inflateBuffer;
		private static object syncRoot;
		private static int decryptBufferSize;
		private static int inflateBufferSize;

		static ResourceDecoder() {
			decryptBufferSize = int.MaxValue;
			inflateBufferSize = int.MinValue;
			decryptBuffer = null;
			inflateBuffer = null;
			syncRoot = new object();
		}

		public ResourceDecoder() {
		}

		internal static byte[] Unpack(Stream input) {
			byte[] result;
			object lockObject = syncRoot;
			Monitor.Enter(lockObject);
			try {
				Stream source = input;
				MemoryStream output = null;
				byte flags = (byte)input.ReadByte();
				if ((flags & 1) != 0) {
					DESCryptoServiceProvider des = new DESCryptoServiceProvider();
					byte[] key = new byte[8];
					input.Read(key, 0, 8);
					des.Key = key;
					byte[] iv = new byte[8];
					input.Read(iv, 0, 8);
					bool ivEmpty = true;
					foreach (byte b in iv) {
						if (b != 0) {
							ivEmpty = false;
							break;
						}
					}
					if (ivEmpty) {
						iv = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
					}
					des.IV = iv;
					if (decryptBuffer == null) {
						if (decryptBufferSize == int.MaxValue) {
							decryptBuffer = new MemoryStream((int)input.Length);
						}
						else {
							decryptBuffer = new MemoryStream(decryptBufferSize);
						}
					}
					decryptBuffer.Position = 0;
					decryptBuffer.SetLength(0);
					ICryptoTransform decryptor = des.CreateDecryptor();
					int inputBlockSize = decryptor.InputBlockSize;
					byte[] outputBlock = new byte[decryptor.OutputBlockSize];
					byte[] inputBlock = new byte[decryptor.InputBlockSize];
					int position = (int)input.Position;
					while (position + inputBlockSize < input.Length) {
						input.Read(inputBlock, 0, inputBlockSize);
						int written = decryptor.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
						decryptBuffer.Write(outputBlock, 0, written);
						position += inputBlockSize;
					}
					input.Read(inputBlock, 0, (int)(input.Length - position));
					byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
					decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
					source = decryptBuffer;
					source.Position = 0;
					output = decryptBuffer;
				}
				if ((flags & 2) != 0) {
					try {
						if (inflateBuffer == null) {
							if (inflateBufferSize == int.MinValue) {
								inflateBuffer = new MemoryStream((int)source.Length * 2);
							}
							else {
								inflateBuffer = new MemoryStream(inflateBufferSize);
							}
						}
						inflateBuffer.Position = 0;
						inflateBuffer.SetLength(0);
						DeflateStream inflater = new DeflateStream(source, CompressionMode.Decompress);
						int bufferSize = 1000;
						byte[] buffer = new byte[bufferSize];
						int count;
						do {
							count = inflater.Read(buffer, 0, bufferSize);
							if (count > 0) {
								inflateBuffer.Write(buffer, 0, count);
							}
						}
						while (count >= bufferSize);
						output = inflateBuffer;
					}
					catch (Exception) {
					}
				}
				if (output != null) {
					result = output.ToArray();
				}
				else {
					byte[] raw = new byte[input.Length - input.Position];
					input.Read(raw, 0, raw.Length);
					result = raw;
				}
			}
			finally {
				Monitor.Exit(lockObject);
			}
			return result;
		}
	}

	internal class DebuggerDetector {
		internal const uint PROCESS_QUERY_INFORMATION = 1024u;
		internal const uint SYNCHRONIZE = 64u;
		internal const int ERROR_SUCCESS = 0;
		private static bool debuggerWindowFound;

		[DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
		internal static extern void SetLastError(uint errorCode);
		[DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
		internal static extern int CloseHandle(IntPtr handle);
		[DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
		internal static extern IntPtr OpenProcess(uint desiredAccess, int inheritHandle, uint processId);
		[DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
		internal static extern uint GetCurrentProcessId();
		[DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern IntPtr LoadLibrary(string fileName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
		internal static extern QueryProcessBasicInformation GetProcAddress(IntPtr module, string procName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
		internal static extern QueryProcessDebugPort GetQueryProcessDebugPort(IntPtr module, string procName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
		internal static extern CheckRemoteDebuggerPresentProc GetCheckRemoteDebuggerPresent(IntPtr module, string procName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
		internal static extern IsDebuggerPresentProc GetIsDebuggerPresent(IntPtr module, string procName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
		internal static extern OutputDebugStringProc GetOutputDebugString(IntPtr module, string procName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
		internal static extern EnumWindowsProc GetEnumWindows(IntPtr module, string procName);
		[DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
		internal static extern int GetClassName(IntPtr window, StringBuilder className, int maxCount);

		public DebuggerDetector() {
		}

		private static int FindDebuggerWindow(IntPtr window, IntPtr lParam) {
			string[] classNames = new string[] { StringTable.Get(149679) };
			string className = GetWindowClassName(window);
			foreach (string name in classNames) {
				if (string.Compare(className, name, true) == 0) {
					debuggerWindowFound = true;
					return 0;
				}
			}
			return 1;
		}

		internal static string GetWindowClassName(IntPtr window) {
			StringBuilder stringBuilder = new StringBuilder(260);
			GetClassName(window, stringBuilder, stringBuilder.Capacity);
			return stringBuilder.ToString();
		}

		internal static void ThrowIfDebuggerAttached() {
			if (IsDebuggerAttached()) {
				throw new Exception(StringTable.Get(149694));
			}
		}

		internal static bool IsDebuggerAttached() {
			try {
				if (Debugger.IsAttached) {
					return true;
				}
				IntPtr kernelModule = LoadLibrary(StringTable.Get(149850));
				IsDebuggerPresentProc isDebuggerPresent = GetIsDebuggerPresent(kernelModule, StringTable.Get(149875));
				if (isDebuggerPresent != null) {
					if (isDebuggerPresent() != 0) {
						return true;
					}
				}
				uint processId = GetCurrentProcessId();
				IntPtr process = OpenProcess(PROCESS_QUERY_INFORMATION, 0, processId);
				if (process != IntPtr.Zero) {
					try {
						CheckRemoteDebuggerPresentProc checkRemoteDebugger = GetCheckRemoteDebuggerPresent(kernelModule, StringTable.Get(149910));
						if (checkRemoteDebugger != null) {
							int debuggerPresent = 0;
							if (checkRemoteDebugger(process, ref debuggerPresent) != 0 && debuggerPresent != 0) {
								return true;
							}
						}
					}
					finally {
						CloseHandle(process);
					}
				}
				bool flag = false;
				try {
					CloseHandle(new IntPtr(305419896));
				}
				catch {
					flag = true;
				}
				if (flag) {
					return true;
				}
				try {
					IntPtr userModule = LoadLibrary(StringTable.Get(149963));
					EnumWindowsProc enumWindows = GetEnumWindows(userModule, StringTable.Get(149984));
					if (enumWindows != null) {
						debuggerWindowFound = false;
						enumWindows(new EnumWindowsCallback(FindDebuggerWindow), IntPtr.Zero);
						if (debuggerWindowFound) {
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

		[StructLayout(LayoutKind.Sequential)]
		internal class ProcessBasicInformation {
			internal IntPtr ExitStatus;
			internal IntPtr PebBaseAddress;
			internal IntPtr AffinityMask;
			internal IntPtr BasePriority;
			internal IntPtr UniqueProcessId;
			internal IntPtr InheritedFromUniqueProcessId;

			public ProcessBasicInformation() {
			}
		}

		internal delegate int QueryProcessBasicInformation(IntPtr ProcessHandle, int ProcessInformationClass, ProcessBasicInformation ProcessInformation, uint ProcessInformationLength, out uint ReturnLength);
		internal delegate int QueryProcessDebugPort(IntPtr ProcessHandle, int ProcessInformationClass, out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);
		internal delegate int IsDebuggerPresentProc();
		internal delegate void OutputDebugStringProc([MarshalAs(UnmanagedType.LPStr)] string lpOutputString);
		internal delegate int CheckRemoteDebuggerPresentProc(IntPtr hProcess, ref int pbDebuggerPresent);
		internal delegate int EnumWindowsCallback(IntPtr wnd, IntPtr lParam);
		internal delegate int EnumWindowsProc(EnumWindowsCallback lpEnumFunc, IntPtr lParam);
	}

	internal partial class Log {
		private NSpring.Logging.Logger logger;
		private ExceptionLog exceptionLog;
		private CQueue<Tuple<string, string>> serverQueue;
		private Thread serverThread;

		private Log() {
		}

		private static Log instance = new Log();
		private static int sentExceptionCount = 0;

		private void StartServerWorker() {
			serverQueue = CQueue<Tuple<string, string>>.Create(StringTable.Get(105605));
			serverThread = new Thread(new ThreadStart(ProcessServerQueue));
			serverThread.Name = StringTable.Get(105634);
			serverThread.IsBackground = true;
			serverThread.Start();
		}

		private void ProcessServerQueue() {
			while (true) {
				try {
					Tuple<string, string> tuple = serverQueue.Dequeue();
					SendToServer(tuple.Item1, tuple.Item2);
				}
				catch (Exception ex) {
					Instance.Info(ex);
				}
			}
		}

		public static Log Instance {
			get {
				return instance;
			}
		}

		public void Initialize(string loggerName, int connectionTimeout) {
			logger = NSpring.Logging.Logger.GetLogger(loggerName);
			logger.IsInfoEnabled = true;
			logger.ConnectionTimeout = connectionTimeout;
			logger.EnableBackgroundWorker();
			StartServerWorker();
		}

		public void Shutdown() {
			if (logger != null) {
				logger.DisableBackgroundWorker();
			}
		}

		public void Trace(object message) {
		}

		public void Debug(object message) {
			if (logger.IsInfoEnabled) {
				logger.Log(Level.Debug, message);
			}
		}

		public void Verbose(object message) {
			if (logger.IsInfoEnabled) {
				logger.Log(Level.Verbose, message);
			}
		}

		public void Info(object message) {
			if (logger != null) {
				if (logger.IsInfoEnabled) {
					logger.Log(Level.Info, message);
				}
			}
		}

		public void Warning(object message) {
			if (logger.IsWarnEnabled) {
				logger.Log(Level.Warning, message);
			}
		}

		public void Error(object message) {
			try {
				if (logger.IsInfoEnabled) {
					logger.Log(Level.Exception, message);
				}
				if (Constants.IsNetworkAvailable) {
					EnqueueForServer("", message.ToString());
				}
			}
			catch (Exception) {
			}
		}

		private void EnqueueForServer(string moduleName, string errorMessage) {
			serverQueue.Enqueue(Tuple.Create<string, string>(moduleName, errorMessage));
		}

		public void Error(Exception exception) {
			if (logger != null) {
				if (logger.IsInfoEnabled) {
					logger.Log(Level.Exception, string.Concat(exception.Message, StringTable.Get(105671), exception.StackTrace));
				}
			}
			if (Constants.IsNetworkAvailable) {
				EnqueueForServer("", string.Concat(exception.Message, StringTable.Get(105671), exception.StackTrace));
			}
		}

		internal void Error(string context, Exception exception) {
			if (logger.IsInfoEnabled) {
				string[] parts = new string[5];
				parts[0] = context;
				parts[1] = StringTable.Get(105671);
				parts[2] = exception.Message;
				parts[3] = StringTable.Get(105676);
				parts[4] = exception.StackTrace;
				logger.Log(Level.Exception, string.Concat(parts));
			}
			if (Constants.IsNetworkAvailable) {
				string[] parts = new string[5];
				parts[0] = context;
				parts[1] = StringTable.Get(105671);
				parts[2] = exception.Message;
				parts[3] = StringTable.Get(105676);
				parts[4] = exception.StackTrace;
				EnqueueForServer("", string.Concat(parts));
			}
		}

		// Sends an exception line to the exception log server (implemented in Log's other partial declaration).
		partial void SendToServer(string moduleName, string errorMessage);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	internal class Resources {
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal Resources() {
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					ResourceManager temp = new ResourceManager(StringTable.Get(105781), typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
	}

	internal class MethodProxyBinder {
		private static ModuleHandle moduleHandle;

		static MethodProxyBinder() {
			if (typeof(MulticastDelegate) != null)
				moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}

		public MethodProxyBinder() {
		}

		public static void Bind(int typeToken, int methodToken, int contextTypeToken) {
			Type type = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
			MethodBase resolved;
			if (contextTypeToken == 16777215) {
				resolved = MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken));
			}
			else {
				resolved = MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken), moduleHandle.ResolveTypeHandle(contextTypeToken));
			}
			MethodInfo methodInfo = (MethodInfo)resolved;
			foreach (FieldInfo fieldInfo in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField)) {
				try {
					Delegate value;
					if (methodInfo.IsStatic) {
						value = Delegate.CreateDelegate(fieldInfo.FieldType, methodInfo);
					}
					else {
						ParameterInfo[] parameters = methodInfo.GetParameters();
						int num1 = parameters.Length + 1;
						Type[] array = new Type[num1];
						if (methodInfo.DeclaringType.IsValueType) {
							array[0] = methodInfo.DeclaringType.MakeByRefType();
						}
						else {
							array[0] = typeof(object);
						}
						for (int j = 1; j < num1; j++) {
							array[j] = parameters[j - 1].ParameterType;
						}
						DynamicMethod item = new DynamicMethod(string.Empty, methodInfo.ReturnType, array, type, true);
						ILGenerator iLGenerator = item.GetILGenerator();
						iLGenerator.Emit(OpCodes.Ldarg_0);
						if (num1 > 1) {
							iLGenerator.Emit(OpCodes.Ldarg_1);
						}
						if (num1 > 2) {
							iLGenerator.Emit(OpCodes.Ldarg_2);
						}
						if (num1 > 3) {
							iLGenerator.Emit(OpCodes.Ldarg_3);
						}
						if (num1 > 4) {
							for (int num2 = 4; num2 < num1; num2++) {
								iLGenerator.Emit(OpCodes.Ldarg_S, (byte)num2);
							}
						}
						iLGenerator.Emit(fieldInfo.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
						iLGenerator.Emit(OpCodes.Ret);
						value = item.CreateDelegate(type);
					}
					fieldInfo.SetValue(null, value);
				}
				catch (Exception) {
				}
			}
		}
	}

	internal class ConstructorProxyBinder {
		private static ModuleHandle moduleHandle;

		static ConstructorProxyBinder() {
			if (typeof(MulticastDelegate) != null)
				moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}

		public ConstructorProxyBinder() {
		}

		public static void Bind(int typeToken, int methodToken, int contextTypeToken) {
			Type type = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
			MethodBase resolved;
			if (contextTypeToken == 16777215) {
				resolved = MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken));
			}
			else {
				resolved = MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken), moduleHandle.ResolveTypeHandle(contextTypeToken));
			}
			ConstructorInfo constructorInfo = (ConstructorInfo)resolved;
			foreach (FieldInfo fieldInfo in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField)) {
				try {
					ParameterInfo[] parameters = constructorInfo.GetParameters();
					int num1 = parameters.Length;
					Type[] array = new Type[num1];
					for (int j = 0; j < num1; j++) {
						array[j] = parameters[j].ParameterType;
					}
					DynamicMethod item = new DynamicMethod(string.Empty, constructorInfo.DeclaringType, array, type, true);
					ILGenerator iLGenerator = item.GetILGenerator();
					if (num1 > 0) {
						iLGenerator.Emit(OpCodes.Ldarg_0);
					}
					if (num1 > 1) {
						iLGenerator.Emit(OpCodes.Ldarg_1);
					}
					if (num1 > 2) {
						iLGenerator.Emit(OpCodes.Ldarg_2);
					}
					if (num1 > 3) {
						iLGenerator.Emit(OpCodes.Ldarg_3);
					}
					if (num1 > 4) {
						for (int num2 = 4; num2 < num1; num2++) {
							iLGenerator.Emit(OpCodes.Ldarg_S, (byte)num2);
						}
					}
					iLGenerator.Emit(OpCodes.Newobj, constructorInfo);
					iLGenerator.Emit(OpCodes.Ret);
					Delegate value = item.CreateDelegate(type);
					fieldInfo.SetValue(null, value);
				}
				catch (Exception) {
				}
			}
		}
	}

	internal class StructConstructorProxyBinder {
		private static ModuleHandle moduleHandle;

		static StructConstructorProxyBinder() {
			if (typeof(MulticastDelegate) != null)
				moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}

		public StructConstructorProxyBinder() {
		}

		public static void Bind(int typeToken, int methodToken, int contextTypeToken) {
			Type type = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
			MethodBase resolved;
			if (contextTypeToken == 16777215) {
				resolved = MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken));
			}
			else {
				resolved = MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken), moduleHandle.ResolveTypeHandle(contextTypeToken));
			}
			ConstructorInfo constructorInfo = (ConstructorInfo)resolved;
			foreach (FieldInfo fieldInfo in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField)) {
				try {
					ParameterInfo[] parameters = constructorInfo.GetParameters();
					int num1 = parameters.Length + 1;
					Type[] array = new Type[num1];
					array[0] = constructorInfo.DeclaringType.MakeByRefType();
					for (int j = 1; j < num1; j++) {
						array[j] = parameters[j - 1].ParameterType;
					}
					DynamicMethod item = new DynamicMethod(string.Empty, null, array, type, true);
					ILGenerator iLGenerator = item.GetILGenerator();
					if (num1 > 0) {
						iLGenerator.Emit(OpCodes.Ldarg_0);
					}
					if (num1 > 1) {
						iLGenerator.Emit(OpCodes.Ldarg_1);
					}
					if (num1 > 2) {
						iLGenerator.Emit(OpCodes.Ldarg_2);
					}
					if (num1 > 3) {
						iLGenerator.Emit(OpCodes.Ldarg_3);
					}
					if (num1 > 4) {
						for (int num2 = 4; num2 < num1; num2++) {
							iLGenerator.Emit(OpCodes.Ldarg_S, (byte)num2);
						}
					}
					iLGenerator.Emit(OpCodes.Call, constructorInfo);
					iLGenerator.Emit(OpCodes.Ret);
					Delegate value = item.CreateDelegate(type);
					fieldInfo.SetValue(null, value);
				}
				catch (Exception) {
				}
			}
		}
	}

	internal class CompressionHelper {
		public CompressionHelper() {
		}

		public static string Compress(byte[] data) {
			MemoryStream memoryStream = new MemoryStream();
			try {
				using (Stream stream = new DeflateStream(memoryStream, CompressionMode.Compress)) {
					stream.Write(data, 0, data.Length);
					stream.Flush();
				}
				byte[] compressed = memoryStream.ToArray();
				return Encoding.Default.GetString(compressed);
			}
			catch (Exception exception) {
				Log.Instance.Error(string.Concat(StringTable.Get(111624), exception.Message, StringTable.Get(111707), exception.StackTrace));
				return null;
			}
		}

		public static string Decompress(byte[] data) {
			StringBuilder stringBuilder = new StringBuilder();
			byte[] buffer = new byte[data.Length * 3 + 150];
			using (MemoryStream memoryStream = new MemoryStream(data, 0, data.Length, true)) {
				memoryStream.Flush();
				using (Stream stream = new DeflateStream(memoryStream, CompressionMode.Decompress, false)) {
					try {
						while (true) {
							int read = stream.Read(buffer, 0, 100);
							if (read <= 0) {
								break;
							}
							stringBuilder.Append(Encoding.Default.GetString(buffer, 0, read));
						}
						return stringBuilder.ToString();
					}
					catch (Exception exception) {
						Log.Instance.Error(exception);
						return "";
					}
					finally {
						stream.Close();
						memoryStream.Close();
					}
				}
			}
		}

		public static string DecompressLenient(byte[] data) {
			StringBuilder stringBuilder = new StringBuilder();
			byte[] buffer = new byte[data.Length * 3 + 150];
			MemoryStream memoryStream = new MemoryStream(data, 0, data.Length, true);
			memoryStream.Flush();
			Stream stream = new DeflateStream(memoryStream, CompressionMode.Decompress, false);
			try {
				while (true) {
					int read = stream.Read(buffer, 0, 100);
					if (read <= 0) {
						break;
					}
					stringBuilder.Append(Encoding.Default.GetString(buffer, 0, read));
				}
				return stringBuilder.ToString();
			}
			catch (Exception exception) {
				Log.Instance.Error(exception);
			}
			finally {
				stream.Close();
				memoryStream.Close();
			}
			return stringBuilder.ToString();
		}
	}
}
