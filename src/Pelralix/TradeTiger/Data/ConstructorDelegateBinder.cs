using System;
using System.Reflection;
namespace Pelralix.TradeTiger.Data
{
    class ConstructorDelegateBinder
    {
        private static ModuleHandle moduleHandle;

        static ConstructorDelegateBinder()
        {
            moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
        }

        public static void Bind(int typeToken, int constructorToken, int genericTypeToken)
        {
            Type ownerType;
            ConstructorInfo constructor;
            try
            {
                ownerType = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
                if (genericTypeToken == 16777215)
                    constructor = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(constructorToken));
                else
                    constructor = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(constructorToken), moduleHandle.ResolveTypeHandle(genericTypeToken));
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
                    ParameterInfo[] parameters = constructor.GetParameters();
                    int argumentCount = parameters.Length;
                    Type[] argumentTypes = new Type[argumentCount];
                    for (int index = 0; index < argumentCount; index++)
                    {
                        argumentTypes[index] = parameters[index].ParameterType;
                    }
                    System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, constructor.DeclaringType, argumentTypes, ownerType, true);
                    System.Reflection.Emit.ILGenerator il = dynamicMethod.GetILGenerator();
                    if (argumentCount > 0) il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
                    if (argumentCount > 1) il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
                    if (argumentCount > 2) il.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);
                    if (argumentCount > 3) il.Emit(System.Reflection.Emit.OpCodes.Ldarg_3);
                    if (argumentCount > 4)
                    {
                        for (int argIndex = 4; argIndex < argumentCount; argIndex++) { il.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, (byte)argIndex); }
                    }
                    il.Emit(System.Reflection.Emit.OpCodes.Newobj, constructor);
                    il.Emit(System.Reflection.Emit.OpCodes.Ret);
                    target = dynamicMethod.CreateDelegate(ownerType);
                    field.SetValue(null, target);
                }
                catch (Exception) { }
            }
        }
    }
}
