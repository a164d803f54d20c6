/*
 * Resolves metadata tokens against the first module of the executing assembly to find a type and a
 * method. It then stores a delegate to that method in each static non-public field of that type.
 * Static methods are bound directly to each field's delegate type. Instance methods get a dynamic
 * method whose first parameter carries the receiver (by reference for value types, as object
 * otherwise), and which loads the remaining arguments before calling the target.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Pelralix.TradeTiger.SheruAmibroker.Internal
{
    class DelegateProxyBinder
    {
        /// <summary>
        /// Captured once by the static constructor, and every token passed to BindDelegates is
        /// resolved against this one module.
        /// </summary>
        private static ModuleHandle moduleHandle;

        static DelegateProxyBinder()
        {
            if (typeof(MulticastDelegate) != null)
            {
                moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        public static void BindDelegates(int typeToken, int methodToken, int ownerTypeToken)
        {
            Type[] array;
            try
            {
                Type typeFromHandle = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
                // The value 16777215 selects resolution from the method handle alone. Any other
                // value also resolves the owner type handle and passes it, which
                // GetMethodFromHandle requires for methods declared on generic types.
                MethodInfo methodInfo = (MethodInfo)((ownerTypeToken == 16777215) ? MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken)) : MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken), moduleHandle.ResolveTypeHandle(ownerTypeToken)));
                FieldInfo[] fields = typeFromHandle.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
                for (int i = 0; i < fields.Length; i++)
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
                            // Slot 0 holds the receiver, so an instance method with two parameters
                            // gives num 3 and loads arguments 0, 1 and 2.
                            int num = parameters.Length + 1;
                            array = new Type[num];
                            if (methodInfo.DeclaringType.IsValueType)
                            {
                                array[0] = methodInfo.DeclaringType.MakeByRefType();
                            }
                            else
                            {
                                array[0] = typeof(object);
                            }
                            for (int j = 1; j < num; j++)
                            {
                                array[j] = parameters[j - 1].ParameterType;
                            }
                            DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, methodInfo.ReturnType, array, typeFromHandle, true);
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
                            // A FamilyOrAssembly field makes the stub dispatch virtually, and any
                            // other field gets a direct, non-virtual call.
                            iLGenerator.Emit(fieldInfo.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
                            iLGenerator.Emit(OpCodes.Ret);
                            value = dynamicMethod.CreateDelegate(typeFromHandle);
                        }
                        // If creating or storing the delegate throws, the catch below skips this
                        // field, leaves its value unchanged and moves on to the next one.
                        fieldInfo.SetValue(null, value);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch (Exception)
            {
                // Failures resolving the type or method tokens reach the caller with their
                // original stack.
                throw;
            }
        }
    }
}
