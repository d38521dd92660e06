using System;
using System.Drawing;
using System.Reflection;
using System.Resources;

namespace VALLAREX.Cosmo.Components
{
    /// <summary>
    /// An icon or image of a resource file (.resx) embedded in an assembly, named by the file's short name
    /// ("Images") and the item's name.
    /// </summary>
    public static class ResourceData
    {
        public static Icon extractIcon(Assembly pAssembly, string pResourceFile, string pName)
        {
            return (Icon)pfGetObject(pAssembly, pResourceFile, pName);
        }

        public static Image extractImage(Assembly pAssembly, string pResourceFile, string pName)
        {
            return (Image)pfGetObject(pAssembly, pResourceFile, pName);
        }

        private static object pfGetObject(Assembly pAssembly, string pResourceFile, string pName)
        {
            foreach (string lResource in pAssembly.GetManifestResourceNames())
            {
                if (lResource.EndsWith("." + pResourceFile + ".resources", StringComparison.OrdinalIgnoreCase))
                    return new ResourceManager(lResource.Substring(0, lResource.Length - ".resources".Length), pAssembly).GetObject(pName);
            }
            throw new MissingManifestResourceException(pResourceFile + " is not a resource of " + pAssembly.FullName);
        }
    }
}
