/*
 * Binds static fields to a struct constructor given by metadata tokens. Bind resolves a type and a
 * constructor in the executing assembly's first module. Each static non-public field of that type
 * then gets a delegate over a void dynamic method, which takes the struct by reference plus the
 * constructor's arguments and runs the constructor on it in place. Failures while resolving tokens
 * propagate, and failures for a single field are swallowed.
 */
using System;
using System.Reflection.Emit;
using System.Reflection;

namespace A
{
	internal class StructConstructorProxyBinder
	{
		/// <summary>
		/// An owner token of 0xFFFFFF resolves the constructor without a declaring-type context.
		/// </summary>
		private const int GLOBAL_TOKEN = 16777215;

		private static ModuleHandle moduleHandle;

		static StructConstructorProxyBinder()
		{
			moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}

		public static void Bind(int typeToken, int constructorToken, int ownerTypeToken)
		{
			 Type declaringType;
			ConstructorInfo constructorInfo;
			try
			{
				declaringType = Type.GetTypeFromHandle(StructConstructorProxyBinder.moduleHandle.ResolveTypeHandle(typeToken));
				if (ownerTypeToken == StructConstructorProxyBinder.GLOBAL_TOKEN)
				{
					constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(StructConstructorProxyBinder.moduleHandle.ResolveMethodHandle(constructorToken));
				}
				else
				{
					constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(StructConstructorProxyBinder.moduleHandle.ResolveMethodHandle(constructorToken), StructConstructorProxyBinder.moduleHandle.ResolveTypeHandle(ownerTypeToken));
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
					ParameterInfo[] parameters = constructorInfo.GetParameters();
					int num = parameters.Length + 1;
					Type[] array = new Type[num];
					// Example: an (int, int) constructor gives [ref T, int, int], so num is at
					// least 1 and Ldarg_0 always loads the reference.
					array[0] = constructorInfo.DeclaringType.MakeByRefType();
					for (int j = 1; j < num; j++)
					{
						array[j] = parameters[j - 1].ParameterType;
					}
					DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, null, array, declaringType, true);
					ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
					if (num > 0)
					{
						iLGenerator.Emit(OpCodes.Ldarg_0);
					}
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
					// Using call rather than newobj initializes the struct already at the
					// reference, which is why the method returns void.
					iLGenerator.Emit(OpCodes.Call, constructorInfo);
					iLGenerator.Emit(OpCodes.Ret);
					Delegate value = dynamicMethod.CreateDelegate(declaringType);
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
