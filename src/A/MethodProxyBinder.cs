/*
 * Binds static fields to a method given by metadata tokens. Bind resolves a type and a method in
 * the executing assembly's first module, then assigns each static non-public field of that type a
 * delegate. Static methods are wrapped directly using the field's own type, while instance methods
 * get a dynamic method that takes the target first and is wrapped using the resolved type.
 * Failures while resolving tokens propagate, and failures for a single field are swallowed.
 */
using System;
using System.Reflection.Emit;
using System.Reflection;

namespace A
{
	internal class MethodProxyBinder
	{
		private const int GLOBAL_TOKEN = 16777215;

		private static ModuleHandle moduleHandle;

		static MethodProxyBinder()
		{
			moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}

		public static void Bind(int typeToken, int methodToken, int ownerTypeToken)
		{
			 Type declaringType;
			MethodInfo methodInfo;
			try
			{
				declaringType = Type.GetTypeFromHandle(MethodProxyBinder.moduleHandle.ResolveTypeHandle(typeToken));
				// 0xFFFFFF as the owner token means no declaring-type context is passed.
				if (ownerTypeToken == MethodProxyBinder.GLOBAL_TOKEN)
				{
					methodInfo = (MethodInfo)MethodBase.GetMethodFromHandle(MethodProxyBinder.moduleHandle.ResolveMethodHandle(methodToken));
				}
				else
				{
					methodInfo = (MethodInfo)MethodBase.GetMethodFromHandle(MethodProxyBinder.moduleHandle.ResolveMethodHandle(methodToken), MethodProxyBinder.moduleHandle.ResolveTypeHandle(ownerTypeToken));
				}
			}
			catch (Exception)
			{
				throw ;
			}
			FieldInfo[] fields = declaringType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			int i = 0;
			while (i < fields.Length)
			{
				FieldInfo fieldInfo = fields[i];
				try
				{
					Delegate value;
					if (methodInfo.IsStatic)
					{
						value = Delegate.CreateDelegate(fieldInfo.FieldType, methodInfo);
					}
					else
					{
						ParameterInfo[] parameters = methodInfo.GetParameters();
						int num = parameters.Length + 1;
						Type[] array = new Type[num];
						// Struct targets come in by reference so the call acts on the caller's
						// value; reference targets come in as object.
						if (methodInfo.DeclaringType.IsValueType)
						{
							array[0] = methodInfo.DeclaringType.MakeByRefType();
						}
						else
						{
							array[0] = typeof(object);
						}
						// Example: an instance method with two parameters gives num 3 and types
						// [object or ref T, p0, p1], loaded by Ldarg_0 to Ldarg_2.
						for (int j = 1; j < num; j++)
						{
							array[j] = parameters[j - 1].ParameterType;
						}
						DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, methodInfo.ReturnType, array, declaringType, true);
						ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
						iLGenerator.Emit(OpCodes.Ldarg_0);
						if (num > 1)
						{
							iLGenerator.Emit(OpCodes.Ldarg_1);
						}
						if (num > 2)
						{
							iLGenerator.Emit(OpCodes.Ldarg_2);
						}
						if (num > 3)
						{
							iLGenerator.Emit(OpCodes.Ldarg_3);
						}
						if (num > 4)
						{
							for (int k = 4; k < num; k++)
							{
								iLGenerator.Emit(OpCodes.Ldarg_S, (byte)k);
							}
						}
						// Fields declared protected internal get callvirt, and internal fields get
						// call.
						iLGenerator.Emit(fieldInfo.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
						iLGenerator.Emit(OpCodes.Ret);
						value = dynamicMethod.CreateDelegate(declaringType);
					}
					fieldInfo.SetValue(null, value);
				}
				catch (Exception)
				{
				}
				i++;
			}
		}
	}
}
