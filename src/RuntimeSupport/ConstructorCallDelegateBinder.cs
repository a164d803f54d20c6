/*
 * Resolves a delegate type and a constructor from metadata tokens in this assembly's first module.
 * It then fills each non-public static field of that delegate type with a delegate over a dynamic
 * method. That method runs the constructor as a plain call on an existing value passed by
 * reference, without allocating. An error for a single field is swallowed and leaves that field
 * unchanged; errors while resolving the tokens are rethrown.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace RuntimeSupport
{
	internal class ConstructorCallDelegateBinder
	{
		public static void Bind(int delegateTypeToken, int constructorToken, int declaringTypeToken)
		{
			try
			{
				Type type = Type.GetTypeFromHandle(ConstructorCallDelegateBinder.moduleHandle.ResolveTypeHandle(delegateTypeToken));
				// The sentinel 16777215 picks the overload without a declaring type; any other
				// token resolves the constructor in the context of that declaring type.
				ConstructorInfo constructorInfo = (declaringTypeToken != 16777215) ? ((ConstructorInfo)MethodBase.GetMethodFromHandle(ConstructorCallDelegateBinder.moduleHandle.ResolveMethodHandle(constructorToken), ConstructorCallDelegateBinder.moduleHandle.ResolveTypeHandle(declaringTypeToken))) : ((ConstructorInfo)MethodBase.GetMethodFromHandle(ConstructorCallDelegateBinder.moduleHandle.ResolveMethodHandle(constructorToken)));
				foreach (FieldInfo fieldInfo in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
				{
					try
					{
						ParameterInfo[] parameters = constructorInfo.GetParameters();
						int num = parameters.Length + 1;
						Type[] array = new Type[num];
						// Slot 0 holds the declaring type by reference, so a constructor taking
						// (int, string) gives a method taking (ref T, int, string), with num 3.
						array[0] = constructorInfo.DeclaringType.MakeByRefType();
						for (int i = 1; i < num; i++)
						{
							array[i] = parameters[i - 1].ParameterType;
						}
						DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, null, array, type, true);
						ILGenerator ilgenerator = dynamicMethod.GetILGenerator();
						if (num > 0)
						{
							ilgenerator.Emit(OpCodes.Ldarg_0);
						}
						if (num > 1)
						{
							ilgenerator.Emit(OpCodes.Ldarg_1);
						}
						if (num > 2)
						{
							ilgenerator.Emit(OpCodes.Ldarg_2);
						}
						if (num > 3)
						{
							ilgenerator.Emit(OpCodes.Ldarg_3);
						}
						if (num > 4)
						{
							int j = 4;
							while (j < num)
							{
								// Arguments past index 3 have no short opcode, so each is pushed
								// by index with Ldarg_S.
								ilgenerator.Emit(OpCodes.Ldarg_S, (byte)j);
								j++;
							}
						}
						ilgenerator.Emit(OpCodes.Call, constructorInfo);
						ilgenerator.Emit(OpCodes.Ret);
						Delegate value = dynamicMethod.CreateDelegate(type);
						fieldInfo.SetValue(null, value);
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		private static ModuleHandle moduleHandle = typeof(ConstructorCallDelegateBinder).Assembly.GetModules()[0].ModuleHandle;
	}
}
