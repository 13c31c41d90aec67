namespace System.Runtime.CompilerServices
{
    /// <summary>Marks the method the compiler calls from the module initializer (not in net48's library).</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Costura
{
    static class ModuleInitializer
    {
        /// <summary>
        /// Runs when this assembly is loaded, before any of its types needs an embedded assembly.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Initialize()
        {
            AssemblyLoader.Attach();
        }
    }
}
