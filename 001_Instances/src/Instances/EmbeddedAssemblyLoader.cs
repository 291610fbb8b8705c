using System;
using System.IO;
using System.Reflection;
namespace Instances
{
    internal class EmbeddedAssemblyLoader
    {
        static readonly Assembly EmbeddedAssembly;
        static EmbeddedAssemblyLoader()
        {
            // Both handlers are hooked before the Load below, so OnAssemblyResolve can serve that
            // load from the resource.
            AppDomain.CurrentDomain.TypeResolve += OnTypeResolve;
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
            Assembly assembly = Assembly.GetExecutingAssembly();
            var embeddedName = GetEmbeddedName(assembly);
            EmbeddedAssembly = Assembly.Load(embeddedName);
        }
        /// <summary>
        /// Empty on purpose: calling it forces the static constructor to run once.
        /// </summary>
        internal static void EnsureLoaded()
        {
        }
        static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string embeddedName = GetEmbeddedName(assembly);
            // Exact match on the short name plus '&', e.g. a full name starting "Foo, Version="
            // gives "Foo&".
            if (args.Name.Equals(embeddedName))
            {
                Stream stream = assembly.GetManifestResourceStream(embeddedName);
                byte[] buffer = ProtectedStreamReader.ReadWithFallback(97L, stream);
                return Assembly.Load(buffer);
            }
            return null;
        }
        static string GetEmbeddedName(Assembly assembly)
        {
            string text = assembly.FullName;
            int num = text.IndexOf(',');
            if (num >= 0)
            {
                text = text.Substring(0, num);
            }
            return text + '&';
        }
        static Assembly OnTypeResolve(object sender, ResolveEventArgs args)
        {
            // A type name is served only when a resource of exactly that name exists in the
            // embedded assembly.
            if (EmbeddedAssembly != null)
            {
                foreach (var s in EmbeddedAssembly.GetManifestResourceNames())
                {
                    if (s == args.Name)
                        return EmbeddedAssembly;
                }
                return null;
            }
            return EmbeddedAssembly;
        }
    }
}
