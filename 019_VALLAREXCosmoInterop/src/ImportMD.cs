/*
 * Describes an import request built through two factories. CreatePuntuale sets only the source
 * path and leaves UseFileFullPath null and LoadXmlDocSafe false, while CreateMassivo sets both
 * paths and the flag. The fields are public and writable, so they can still be changed after
 * creation.
 */
using System;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop
{
	public class ImportMD
	{
        public String SourceFileFullPath;
		public String UseFileFullPath;
        public bool LoadXmlDocSafe;
		public ImportType importType= ImportType.puntuale;

		public static ImportMD CreatePuntuale(String sourceFileFullPath)
		{
			var instance = new ImportMD();
			instance.SourceFileFullPath = sourceFileFullPath;
			instance.importType = ImportType.puntuale;
			return instance;
		}

		public static ImportMD CreateMassivo(String sourceFileFullPath, String useFileFullPath, bool methodLoadFileXmlSafe)
		{
			var instance = new ImportMD();
			instance.SourceFileFullPath = sourceFileFullPath;
			instance.UseFileFullPath = useFileFullPath;
			instance.LoadXmlDocSafe = methodLoadFileXmlSafe;
			instance.importType = ImportType.massivo;
			return instance;

		}
	}
}
