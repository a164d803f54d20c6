using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Pelralix.TradeTiger.AdvanceAndComplex
{
	/// <summary>
	/// Binds the static delegate fields of a proxy type to a constructor resolved by metadata token
	/// </summary>
	internal class ConstructorProxyBinder
	{
		private static ModuleHandle _module;

		static ConstructorProxyBinder()
		{
			if (typeof(MulticastDelegate) != null)
			{
				_module = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		/// <summary>
		/// Like MethodProxyBinder, but each wrapper forwards its arguments to the constructor and
		/// returns the new object. Resolution failures propagate, and per-field failures leave that
		/// field unset.
		/// </summary>
		public static void Bind(int typeToken, int constructorToken, int declaringTypeToken)
		{
			Type proxyType;
			ConstructorInfo constructorInfo;
			try
			{
				proxyType = Type.GetTypeFromHandle(_module.ResolveTypeHandle(typeToken));
				MemberInfo memberFromHandle;
				if (declaringTypeToken == 16777215)
				{
					memberFromHandle = MethodBase.GetMethodFromHandle(_module.ResolveMethodHandle(constructorToken));
				}
				else
				{
					memberFromHandle = MethodBase.GetMethodFromHandle(_module.ResolveMethodHandle(constructorToken), _module.ResolveTypeHandle(declaringTypeToken));
				}
				constructorInfo = (ConstructorInfo)memberFromHandle;
			}
			catch (Exception)
			{
				throw;
			}
			FieldInfo[] fields = proxyType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			for (int i = 0; i < fields.Length; i++)
			{
				try
				{
					ParameterInfo[] parameters = constructorInfo.GetParameters();
					int argumentCount = parameters.Length;
					Type[] argumentTypes = new Type[argumentCount];
					for (int j = 0; j < argumentCount; j++)
					{
						argumentTypes[j] = parameters[j].ParameterType;
					}
					DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, constructorInfo.DeclaringType, argumentTypes, proxyType, true);
					ILGenerator ilgenerator = dynamicMethod.GetILGenerator();
					// Constructors have no target argument, so the arguments map one-to-one onto
					// the constructor parameters, starting at argument 0.
					if (argumentCount > 0)
					{
						ilgenerator.Emit(OpCodes.Ldarg_0);
					}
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
					ilgenerator.Emit(OpCodes.Newobj, constructorInfo);
					ilgenerator.Emit(OpCodes.Ret);
					Delegate @delegate = dynamicMethod.CreateDelegate(proxyType);
					fields[i].SetValue(null, @delegate);
				}
				catch (Exception)
				{
				}
			}
		}
	} 
}
