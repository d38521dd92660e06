// Stand-in for the outside library Microsoft.Services.MidaContexts (not available): only the members that
// vallarex.utils' WCF encoder classes name. It holds the assembly a context was asked for.
using System.Reflection;

namespace Microsoft.Services.MidaContexts
{
    public interface IAssemblyContext
    {
        Assembly Assembly { get; }
    }

    public static class AssemblyContext
    {
        private class Context : IAssemblyContext
        {
            public Assembly Assembly { get; set; }
        }

        public static IAssemblyContext GetCtxAssembly(Assembly assembly)
        {
            return new Context { Assembly = assembly };
        }
    }
}
