/*
 * Uses the same token resolution as the call-based binder. Here, each emitted dynamic method
 * forwards its arguments to Newobj and returns the new instance, so the delegate works as a
 * factory for the declaring type. Every non-public static field of the delegate type receives such
 * a delegate. An error for one field is swallowed and leaves it unset, while errors resolving the
 * tokens propagate.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace RuntimeSupport
{
	internal class ConstructorDelegateBinder
	{
		public static void Bind(int delegateTypeToken, int constructorToken, int declaringTypeToken)
		{
			try
			{
				Type type = Type.GetTypeFromHandle(ConstructorDelegateBinder.moduleHandle.ResolveTypeHandle(delegateTypeToken));
				ConstructorInfo constructorInfo = (declaringTypeToken != 16777215) ? ((ConstructorInfo)MethodBase.GetMethodFromHandle(ConstructorDelegateBinder.moduleHandle.ResolveMethodHandle(constructorToken), ConstructorDelegateBinder.moduleHandle.ResolveTypeHandle(declaringTypeToken))) : ((ConstructorInfo)MethodBase.GetMethodFromHandle(ConstructorDelegateBinder.moduleHandle.ResolveMethodHandle(constructorToken)));
				foreach (FieldInfo fieldInfo in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
				{
					try
					{
						ParameterInfo[] parameters = constructorInfo.GetParameters();
						int num = parameters.Length;
						Type[] array = new Type[num];
						for (int i = 0; i < num; i++)
						{
							array[i] = parameters[i].ParameterType;
						}
						// Returns the declaring type and takes the constructor's parameters one to
						// one. It is owned by the delegate type and skips visibility checks. If
						// the delegate signature differs, CreateDelegate throws and the field is
						// skipped.
						DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, constructorInfo.DeclaringType, array, type, true);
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
								ilgenerator.Emit(OpCodes.Ldarg_S, (byte)j);
								j++;
							}
						}
						ilgenerator.Emit(OpCodes.Newobj, constructorInfo);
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

		private static ModuleHandle moduleHandle = typeof(ConstructorDelegateBinder).Assembly.GetModules()[0].ModuleHandle;
	}
}
