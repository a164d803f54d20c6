/*
 * Turns metadata tokens into constructor-calling delegates. Bind resolves a type and a constructor
 * in the executing assembly's first module. It then gives every static non-public field of that
 * type a delegate, built over a dynamic method, that forwards its arguments to the constructor and
 * returns the new object. Failures while resolving tokens propagate, while failures for a single
 * field are swallowed.
 */
using System;
using System.Reflection.Emit;
using System.Reflection;

namespace A
{
	internal class ConstructorProxyBinder
	{
		/// <summary>
		/// An owner token equal to this value (0xFFFFFF) resolves the constructor without a
		/// declaring-type context.
		/// </summary>
		private const int GLOBAL_TOKEN = 16777215;

		private static ModuleHandle moduleHandle;

		static ConstructorProxyBinder()
		{
			moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}

		public static void Bind(int typeToken, int constructorToken, int ownerTypeToken)
		{
			 Type declaringType;
			ConstructorInfo constructorInfo;
			try
			{
				declaringType = Type.GetTypeFromHandle(ConstructorProxyBinder.moduleHandle.ResolveTypeHandle(typeToken));
				if (ownerTypeToken == ConstructorProxyBinder.GLOBAL_TOKEN)
				{
					constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(ConstructorProxyBinder.moduleHandle.ResolveMethodHandle(constructorToken));
				}
				else
				{
					constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(ConstructorProxyBinder.moduleHandle.ResolveMethodHandle(constructorToken), ConstructorProxyBinder.moduleHandle.ResolveTypeHandle(ownerTypeToken));
				}
			}
			catch (Exception)
			{
				throw;
			}
			FieldInfo[] fields = declaringType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			int i = 0;
			while (i < fields.Length)
			{
				FieldInfo fieldInfo = fields[i];
				try
				{
					ParameterInfo[] parameters = constructorInfo.GetParameters();
					int num = parameters.Length;
					Type[] array = new Type[num];
					for (int j = 0; j < num; j++)
					{
						array[j] = parameters[j].ParameterType;
					}
					// The resolved type owns the dynamic method and skipVisibility is on, so
					// non-public constructors can be reached; CreateDelegate below uses that same
					// type as the delegate type.
					DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, constructorInfo.DeclaringType, array, declaringType, true);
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
						// Arguments past the fourth use Ldarg_S; with six parameters, this loads
						// indexes 4 and 5.
						for (int k = 4; k < num; k++)
						{
							iLGenerator.Emit(OpCodes.Ldarg_S, (byte)k);
						}
					}
					iLGenerator.Emit(OpCodes.Newobj, constructorInfo);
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
