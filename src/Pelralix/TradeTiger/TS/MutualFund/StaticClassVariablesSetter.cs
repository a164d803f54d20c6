using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// Binds the private static delegate fields of a type, resolved from metadata tokens of this
    /// assembly's first module, to one resolved method.
    /// </summary>
    class StaticClassVariablesSetter
    {
        private static readonly ModuleHandle moduleHandle;
        static StaticClassVariablesSetter()
        {
            // This comparison is always true, so the module handle is always taken.
            if (typeof(MulticastDelegate) != null)
            {
                moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }
        /// <summary>
        /// Every non-public static field of the type receives a delegate to the same method. A
        /// field whose delegate type does not fit is left unchanged.
        /// </summary>
        public static void SetupSecuredClassVariables(int metadataTokenType, int metadataTokenMethod, int metadataTokenMethodType)
        {
            try
            {
                Type type = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(metadataTokenType));
                // 0xFFFFFF means no declaring-type token. Any other value resolves the method in
                // the context of that type, as needed for a method on a generic type
                // instantiation.
                MethodInfo methodInfo = (MethodInfo)((metadataTokenMethodType == 0xFFFFFF)
                                        ? MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(metadataTokenMethod))
                                        : MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(metadataTokenMethod), moduleHandle.ResolveTypeHandle(metadataTokenMethodType)));
                foreach (FieldInfo fieldInfo in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
                {
                    try
                    {
                        Delegate @delegate;
                        if (methodInfo.IsStatic)
                        {
                            @delegate = Delegate.CreateDelegate(fieldInfo.FieldType, methodInfo);
                        }
                        else
                        {
                            // An instance method is wrapped in a static dynamic method whose first
                            // parameter carries the target. It is passed by reference for value
                            // types, so the call acts on the caller's copy, and as object
                            // otherwise.
                            ParameterInfo[] args = methodInfo.GetParameters();
                            int num = args.Length + 1;
                            Type[] array = new Type[num];
                            if (methodInfo.DeclaringType.IsValueType)
                            {
                                array[0] = methodInfo.DeclaringType.MakeByRefType();
                            }
                            else
                            {
                                array[0] = typeof(object);
                            }

                            for (int i = 1; i < num; i++)
                            {
                                array[i] = args[i - 1].ParameterType;
                            }
                            // The final flag skips visibility checks, so the wrapper can call
                            // non-public methods of the owner type.
                            DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, methodInfo.ReturnType, array, type, true);
                            ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
                            iLGenerator.Emit(OpCodes.Ldarg_0);
                            // Arguments 0 to 3 have short opcodes. Later ones are loaded with
                            // Ldarg_S.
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
                                for (int j = 4; j < num; j++)
                                {
                                    iLGenerator.Emit(OpCodes.Ldarg_S, (byte)j);
                                }
                            }
                            // The field's own accessibility picks virtual dispatch. Fields
                            // declared protected internal get callvirt, all others get a direct
                            // call.
                            iLGenerator.Emit(fieldInfo.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
                            iLGenerator.Emit(OpCodes.Ret);
                            @delegate = dynamicMethod.CreateDelegate(type);
                        }
                        // A null target is passed because the fields are static.
                        fieldInfo.SetValue(null, @delegate);
                    }
                    catch (Exception)
                    {
                        // You can't do anything, so do nothing.
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
