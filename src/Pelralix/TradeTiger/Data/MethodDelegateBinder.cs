using System;
using System.Reflection;
namespace Pelralix.TradeTiger.Data
{
    class MethodDelegateBinder
    {
        private static ModuleHandle moduleHandle;

        static MethodDelegateBinder()
        {
            moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
        }

        public static void Bind(int typeToken, int methodToken, int genericTypeToken)
        {
            Type ownerType;
            MethodInfo method;
            try
            {
                ownerType = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
                if (genericTypeToken == 16777215)
                    method = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken));
                else
                    method = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken), moduleHandle.ResolveTypeHandle(genericTypeToken));
            }
            catch (Exception)
            {
                throw;
            }
            foreach (FieldInfo field in ownerType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
            {
                try
                {
                    object target;
                    if (method.IsStatic)
                    {
                        target = Delegate.CreateDelegate(field.FieldType, method);
                    }
                    else
                    {
                        ParameterInfo[] parameters = method.GetParameters();
                        int argumentCount = parameters.Length + 1;
                        Type[] argumentTypes = new Type[argumentCount];
                        if (method.DeclaringType.IsValueType)
                            argumentTypes[0] = method.DeclaringType.MakeByRefType();
                        else
                            argumentTypes[0] = typeof(object);
                        for (int index = 1; index < argumentCount; index++)
                            argumentTypes[index] = parameters[index - 1].ParameterType;
                        System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, method.ReturnType, argumentTypes, ownerType, true);
                        System.Reflection.Emit.ILGenerator il = dynamicMethod.GetILGenerator();
                        il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
                        if (argumentCount > 1) il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
                        if (argumentCount > 2) il.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);
                        if (argumentCount > 3) il.Emit(System.Reflection.Emit.OpCodes.Ldarg_3);
                        if (argumentCount > 4)
                        {
                            for (int argIndex = 4; argIndex < argumentCount; argIndex++) { il.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, (byte)argIndex); }
                        }
                        il.Emit(field.IsFamilyOrAssembly ? System.Reflection.Emit.OpCodes.Callvirt : System.Reflection.Emit.OpCodes.Call, method);
                        il.Emit(System.Reflection.Emit.OpCodes.Ret);
                        target = dynamicMethod.CreateDelegate(field.FieldType);
                    }
                    field.SetValue(null, target);
                }
                catch (Exception) { }
            }
        }
    }
}
