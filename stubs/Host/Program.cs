// Stand-in for the CAD host: its program loads the add-in as the host does at startup, connects
// it, saves the drawing given, then disconnects and releases it.
using System;
using System.Linq;
using System.Reflection;

namespace Host
{
    public static class Program
    {
        // The drafting environment the add-in registers for (CATID.SEDraft).
        const string SEDraft = "{08244193-B78D-11d2-9216-00C04F79BE98}";

        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine(@"usage: Host <drawing> [Category\Name=Value ...]");
                return 2;
            }

            Application application = new Application();
            AddInInstance addInInstance = new AddInInstance();
            AutoPdfSeAddIn.AddIn addIn = new AutoPdfSeAddIn.AddIn();

            Connect(addIn, application, addInInstance);
            Console.WriteLine(addInInstance.Description);
            application.Save(new Document(args[0], args.Skip(1)));
            Disconnect(addIn);
            return 0;
        }

        public static void Connect(AutoPdfSeAddIn.AddIn addIn, Application application, AddInInstance addInInstance)
        {
            Call(addIn, "OnConnection", application, 1, addInInstance); // seConnectAtStartup
            Call(addIn, "OnConnectToEnvironment", SEDraft, null, true);
        }

        public static void Disconnect(AutoPdfSeAddIn.AddIn addIn)
        {
            Call(addIn, "OnDisconnection", 1); // seDisconnectAtShutdown
            Call(() => addIn.Dispose());
        }

        /// <summary>
        /// Calls into the add-in as COM does: an enum goes by its number, since the add-in's
        /// embedded enum types can't be named here.
        /// </summary>
        static void Call(AutoPdfSeAddIn.AddIn addIn, string methodName, params object[] args)
        {
            MethodInfo method = addIn.GetType().GetMethod(methodName);
            ParameterInfo[] parameters = method.GetParameters();
            for (int i = 0; i < args.Length; i++)
            {
                if (parameters[i].ParameterType.IsEnum)
                    args[i] = Enum.ToObject(parameters[i].ParameterType, args[i]);
            }
            Call(() => method.Invoke(addIn, args));
        }

        /// <summary>
        /// An exception from the add-in stands for a failed HRESULT: printed, and the host goes on.
        /// </summary>
        public static void Call(Action call)
        {
            try
            {
                call();
            }
            catch (Exception ex)
            {
                Exception inner = ex is TargetInvocationException ? ex.InnerException : ex;
                Console.Error.WriteLine(inner.GetType().Name + ": " + inner.Message);
            }
        }
    }
}
