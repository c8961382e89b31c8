// Stand-in for regasm, which Mono lacks (RegistrationServices.RegisterAssembly is not implemented
// there): `regasm [/u] <assembly>` invokes the static methods of the assembly's types marked
// [ComRegisterFunction] (with /u: [ComUnregisterFunction]), passing the type, as regasm does.
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Regasm
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            bool unregister = args.Length == 2 && args[0] == "/u";
            if (args.Length != (unregister ? 2 : 1))
            {
                Console.Error.WriteLine("usage: regasm [/u] <assembly>");
                return 2;
            }

            Type marker = unregister ? typeof(ComUnregisterFunctionAttribute) : typeof(ComRegisterFunctionAttribute);
            foreach (Type type in Assembly.LoadFrom(args[args.Length - 1]).GetTypes())
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.IsDefined(marker, false))
                        method.Invoke(null, new object[] { type });
                }
            }
            Console.WriteLine(unregister ? "Types un-registered successfully" : "Types registered successfully");
            return 0;
        }
    }
}
