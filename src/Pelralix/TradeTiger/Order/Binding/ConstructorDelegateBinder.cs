/*
 * Builds delegates that construct objects and stores them in static fields. Bind resolves a type
 * and a constructor from metadata tokens in the module held by the static constructor. For each
 * non-public static field of that type, it emits a dynamic method that passes its arguments to the
 * constructor and returns the new instance. The delegate is created as the resolved type itself,
 * so that type's signature must match the constructor.
 */
namespace Pelralix.TradeTiger.Order.Binding
{
    using System;
    using System.Reflection;
    using System.Reflection.Emit;

    internal class ConstructorDelegateBinder
    {
        private static ModuleHandle moduleHandle;

        static ConstructorDelegateBinder()
        {
            moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
        }

        public static void Bind(int typeToken, int constructorToken, int genericTypeToken)
        {
            Type type;
            ConstructorInfo info;
            try
            {
                type = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
                // 0xffffff means there is no generic context; any other token names the type that
                // supplies the declaring type for resolving a constructor on a generic type.
                if (genericTypeToken != 0xffffff)
                {
                    info = (ConstructorInfo) MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(constructorToken), moduleHandle.ResolveTypeHandle(genericTypeToken));
                }
                else
                {
                    info = (ConstructorInfo) MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(constructorToken));
                }
            }
            catch (Exception)
            {
                throw;
            }
            foreach (FieldInfo info2 in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField))
            {
                // A failure for one field, such as a signature mismatch in CreateDelegate, is
                // swallowed, so that field keeps its value and the loop moves on.
                try
                {
                    ParameterInfo[] parameters = info.GetParameters();
                    int length = parameters.Length;
                    Type[] parameterTypes = new Type[length];
                    for (int i = 0; i < length; i++)
                    {
                        parameterTypes[i] = parameters[i].ParameterType;
                    }
                    // The resolved type owns the dynamic method and visibility checks are skipped,
                    // so non-public constructors can be called; the parameters copy the
                    // constructor's parameters in order.
                    DynamicMethod method = new DynamicMethod(string.Empty, info.DeclaringType, parameterTypes, type, true);
                    ILGenerator iLGenerator = method.GetILGenerator();
                    // Arguments are pushed in order, using short forms for indices 0 to 3 and
                    // Ldarg_S after that; six parameters give Ldarg_0 to Ldarg_3, then Ldarg_S 4
                    // and Ldarg_S 5, then Newobj.
                    if (length > 0)
                    {
                        iLGenerator.Emit(OpCodes.Ldarg_0);
                    }
                    if (length > 1)
                    {
                        iLGenerator.Emit(OpCodes.Ldarg_1);
                    }
                    if (length > 2)
                    {
                        iLGenerator.Emit(OpCodes.Ldarg_2);
                    }
                    if (length > 3)
                    {
                        iLGenerator.Emit(OpCodes.Ldarg_3);
                    }
                    if (length > 4)
                    {
                        for (int i = 4; i < length; i++)
                        {
                            iLGenerator.Emit(OpCodes.Ldarg_S, (byte)i);
                        }
                    }
                    iLGenerator.Emit(OpCodes.Newobj, info);
                    iLGenerator.Emit(OpCodes.Ret);
                    Delegate delegate2 = method.CreateDelegate(type);
                    info2.SetValue(null, delegate2);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
