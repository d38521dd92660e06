using System;
using System.IO;

using VALLAREX.Utils.Trace;

namespace VALLAREX.Utils
{
	public static class PathAndDirectoryUtils
	{
		/// <summary>
		/// Copies contents from one directory to another.
		/// </summary>
		/// <param name="sourceDirectory">The source directory to copy from.</param>
		/// <param name="destinationDirectory">The destination directory to copy to.</param>
		public static void CopyDirectory(string sourceDirectory, string destinationDirectory)
		{
			CopyDirectory(sourceDirectory, destinationDirectory, true);
		}

		/// <summary>
		/// Copies contents from one directory to another.
		/// </summary>
		/// <param name="sourceDirectory">The source directory to copy from.</param>
		/// <param name="destinationDirectory">The destination directory to copy to.</param>
		public static void CopyDirectory(string sourceDirectory, string destinationDirectory, bool pRecursive)
		{
			using (TraceContext t = new TraceContext())
			{
				// The root destination must already exist; only subfolders are created.
				if (!Directory.Exists(destinationDirectory))
					throw new Exception(destinationDirectory + " destination does not exists");

				//
				// Get all files from the current folder & copy / overwrite them to the target folder.
				//
				String[] files = Directory.GetFiles(sourceDirectory);
				foreach (String fileName in files)
				{
					// A file that fails to copy is logged as a warning and skipped, so the copy
					// may end partial without any exception.
					try
					{
						File.Copy(fileName, Env.PreparePath(destinationDirectory, Path.GetFileName(fileName)), true); // overwrite
					}
					catch (Exception ex)
					{
						t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
					}
				}

				if (pRecursive)
				{
					//
					// For each sub folder, create it in the target folder & start the function over.
					//
					String[] subDirectories = Directory.GetDirectories(sourceDirectory);
					foreach (String subPath in subDirectories)
					{
						// Subfolders keep their names under the destination and are created before
						// recursing, since each level requires its destination to exist.
						String destinationSubDirectory = Env.PreparePath(destinationDirectory, Path.GetFileName(subPath));
						if (!Directory.Exists(destinationSubDirectory))
						{
							Directory.CreateDirectory(destinationSubDirectory);
						}

						CopyDirectory(subPath, destinationSubDirectory, pRecursive);
					}
				}
			}
		}
	}
}
