using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Pelralix.TradeTiger.AdvanceAndComplex
{
    /// <summary>
    /// Binds the static delegate fields of a proxy type to a method resolved by metadata token
    /// </summary>
	internal class MethodProxyBinder
    {
        private static ModuleHandle _module;

        static MethodProxyBinder()
        {
			if (typeof(MulticastDelegate) != null)
			{
				_module = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
        }

		/// <summary>
		/// Assigns a delegate that calls the resolved method to every static non-public field of
		/// the proxy type. Type and method resolution failures propagate. Per-field failures are
		/// swallowed, which leaves that field unset.
		/// </summary>
		public static void Bind(int typeToken, int methodToken, int declaringTypeToken)
		{
			Type proxyType;
			MethodInfo method;
			try
			{
				proxyType = Type.GetTypeFromHandle(_module.ResolveTypeHandle(typeToken));
				MethodBase methodBase;
				// The value 16777215 selects resolution without a declaring type context.
				if (declaringTypeToken == 16777215)
				{
					methodBase = MethodBase.GetMethodFromHandle(_module.ResolveMethodHandle(methodToken));
				}
				else
				{
					methodBase = MethodBase.GetMethodFromHandle(_module.ResolveMethodHandle(methodToken), _module.ResolveTypeHandle(declaringTypeToken));
				}
				method = (MethodInfo)methodBase;
			}
			catch (Exception)
			{
				throw;
			}
			FieldInfo[] fields = proxyType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			for (int i = 0; i < fields.Length; i++)
			{
				FieldInfo fieldInfo = fields[i];
				try
				{
					Delegate @delegate;
					if (method.IsStatic)
					{
						@delegate = Delegate.CreateDelegate(fieldInfo.FieldType, method);
					}
					else
					{
						// Instance methods get a wrapper whose first argument is the target. Value
						// types take it by reference so the call acts on the caller's copy. For
						// example, a method with 2 parameters yields a 3-argument wrapper.
						ParameterInfo[] parameters = method.GetParameters();
						int argumentCount = parameters.Length + 1;
						Type[] argumentTypes = new Type[argumentCount];
						if (method.DeclaringType.IsValueType)
						{
							argumentTypes[0] = method.DeclaringType.MakeByRefType();
						}
						else
						{
							argumentTypes[0] = typeof(object);
						}
						for (int argumentIndex = 1; argumentIndex < argumentCount; argumentIndex++)
						{
							argumentTypes[argumentIndex] = parameters[argumentIndex - 1].ParameterType;
						}
						DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, method.ReturnType, argumentTypes, proxyType, true);
						ILGenerator ilgenerator = dynamicMethod.GetILGenerator();
						ilgenerator.Emit(OpCodes.Ldarg_0);
						if (argumentCount > 1)
						{
							ilgenerator.Emit(OpCodes.Ldarg_1);
						}
						if (argumentCount > 2)
						{
							ilgenerator.Emit(OpCodes.Ldarg_2);
						}
						if (argumentCount > 3)
						{
							ilgenerator.Emit(OpCodes.Ldarg_3);
						}
						if (argumentCount > 4)
						{
							for (int j = 4; j < argumentCount; j++)
							{
								ilgenerator.Emit(OpCodes.Ldarg_S, (byte)j);
							}
						}
						// Fields marked family-or-assembly get a virtual call; all others get a
						// direct call.
						ilgenerator.Emit(fieldInfo.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, method);
						ilgenerator.Emit(OpCodes.Ret);
						@delegate = dynamicMethod.CreateDelegate(proxyType);
					}
					fieldInfo.SetValue(null, @delegate);
				}
				catch (Exception)
				{
				}
			}
		}
    }
}
