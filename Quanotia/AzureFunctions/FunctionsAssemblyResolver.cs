using System;
using System.Linq;
using System.Reflection;

namespace Quanotia.AzureFunctions
{
    /// <summary>
    /// Need to resolve assembly redirects correctly.
    /// There are problems with .Net Standard 2.0 functions and NuGet. Need to include
    /// including Newtonsoft.Json DLL in zip or app service wont start. Did not have this problem
    /// with .Net Framework 4.7.
    /// Resolve see https://github.com/Azure/azure-functions-host/issues/3718.
    /// </summary>
    public static class FunctionsAssemblyResolver
    {
        /// <summary>
        /// Hooks the resolver so later failed loads fall back to loading by simple name, ignoring
        /// the requested version.
        /// </summary>
        public static void RedirectAssembly()
        {
            var list = AppDomain.CurrentDomain.GetAssemblies().OrderByDescending(a => a.FullName).Select(a => a.FullName).ToList();

            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            AssemblyName requestedAssembly = new AssemblyName(args.Name);
            Assembly        resolvedAssembly = null;

            // Unhooked during the load so a failing Assembly.Load cannot re-enter this handler and
            // recurse.
            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
            try
            {
                // Loads by simple name only, so any version already available satisfies the
                // request.
                resolvedAssembly =Assembly.Load(requestedAssembly.Name);
            }
            catch (Exception)
            {
            }

            // Re-hooked even when the load failed, so later resolve requests still reach this
            // handler.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            // Null tells the runtime the assembly could not be resolved.
            return resolvedAssembly;
        }
    }
}
