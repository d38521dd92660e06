using System;
using System.IO;

namespace VALLAREX.Utils
{
    /// <summary>Offre des utilitaires sur la gestion des chemins de fichiers.</summary>
    public sealed class PathUtils
    {
        /// <summary>Obtient le chemin complet du fichier en tanant compte des chemins relatifs </summary>
        /// <param name="p_path">chemin du fichier</param>
        /// <returns>chemin complet du fichier</returns>
        public static string GetFullPath(string p_path)
        {
            // A rooted path is returned unchanged. A relative one is resolved against the
            // application base directory, not the current directory, e.g. "logs\a.txt" becomes
            // BaseDirectory plus "logs\a.txt".
            if (Path.IsPathRooted(p_path))
            {
                return p_path;
            }
            else
            {
                string dirWork = AppDomain.CurrentDomain.BaseDirectory;
                p_path = Path.Combine(dirWork, p_path);
                return p_path;
            }
        }

    }
}
