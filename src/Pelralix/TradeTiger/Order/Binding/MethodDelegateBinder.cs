/*
 * Fills non-public static fields with delegates that call a method resolved from metadata tokens.
 * Bind resolves the owning type and the target method in the module held by the static
 * constructor, then handles each field on its own. A static target is wrapped directly, using the
 * field's type as the delegate type. An instance target gets a dynamic method that takes the
 * receiver as an extra first argument, passes on every argument and calls the method; that
 * delegate is built as the resolved type.
 */
namespace Pelralix.TradeTiger.Order.Binding
{
    using System;
    using System.Reflection;
    using System.Reflection.Emit;

    internal class MethodDelegateBinder
    {
        private static ModuleHandle moduleHandle;

        static MethodDelegateBinder()
        {
            moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
        }

        public static void Bind(int typeToken, int methodToken, int genericTypeToken)
        {
            Type type;
            MethodInfo method;
            try
            {
                type = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
                // As in the constructor binder, 0xffffff means no generic context; any other token
                // gives the declaring type used to resolve a method on a generic type.
                if (genericTypeToken != 0xffffff)
                {
                    method = (MethodInfo) MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken), moduleHandle.ResolveTypeHandle(genericTypeToken));
                }
                else
                {
                    method = (MethodInfo) MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken));
                }
            }
            catch (Exception)
            {
                throw;
            }
            foreach (FieldInfo info3 in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField))
            {
                // Failures are swallowed field by field, so a field whose type does not fit keeps
                // its value and the loop continues.
                try
                {
                    Delegate delegate2;
                    if (method.IsStatic)
                    {
                        delegate2 = System.Delegate.CreateDelegate(info3.FieldType, method);
                    }
                    else
                    {
                        ParameterInfo[] parameters = method.GetParameters();
                        // One extra slot holds the receiver. It is a by-ref of the declaring type
                        // for a value type, so the call acts on the caller's instance and not a
                        // copy, and object otherwise. A struct method with two parameters gives
                        // three slots: the struct by reference, then the two parameter types.
                        int length = parameters.Length + 1;
                        Type[] parameterTypes = new Type[length];
                        if (method.DeclaringType.IsValueType)
                        {
                            parameterTypes[0] = method.DeclaringType.MakeByRefType();
                        }
                        else
                        {
                            parameterTypes[0] = typeof(object);
                        }
                        for (int i = 1; i < length; i++)
                        {
                            parameterTypes[i] = parameters[i - 1].ParameterType;
                        }
                        DynamicMethod method2 = new DynamicMethod(string.Empty, method.ReturnType, parameterTypes, type, true);
                        ILGenerator iLGenerator = method2.GetILGenerator();
                        // Argument 0, the receiver, is always pushed, followed by the rest in
                        // order.
                        iLGenerator.Emit(OpCodes.Ldarg_0);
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
                        // The opcode depends on the field's accessibility: Callvirt, which
                        // dispatches virtually, when the field is protected internal, and Call,
                        // which invokes exactly this method, otherwise.
                        iLGenerator.Emit(info3.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, method);
                        iLGenerator.Emit(OpCodes.Ret);
                        delegate2 = method2.CreateDelegate(type);
                    }
                    info3.SetValue(null, delegate2);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
