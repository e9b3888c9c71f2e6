// Stand-in for the maker's common library (torneTec.Common.AssemblyLoader), which is not to be
// had here: it creates a class by its full name from the assemblies loaded in this process.
using System;

namespace torneTec.Common.AssemblyLoader
{
    /// <summary>
    /// Creates objects of classes named by their full type name.
    /// </summary>
    public static class AssemblyLoad
    {
        /// <summary>
        /// Creates an instance of the class with the given full name and returns it as T.
        /// </summary>
        public static T CreateObject<T>(string typeName)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName, false);
                if (type != null)
                    return (T)Activator.CreateInstance(type);
            }
            throw new TypeLoadException(string.Format("The type \"{0}\" is not found in the loaded assemblies.", typeName));
        }

        /// <summary>
        /// Creates an instance of the class with the given full name and returns it as T.
        /// </summary>
        public static T CreateObjectEx<T>(string typeName)
        {
            return CreateObject<T>(typeName);
        }
    }
}
