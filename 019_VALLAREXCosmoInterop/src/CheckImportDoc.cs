/*
 * Holds what an import check records about one document: name, language id, usage, size and last
 * write time. The write time is stored as a long through _Date's Get and Set, and the size goes
 * through a NullableLong.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Summary description for CheckImportDoc.
	/// </summary>
	[Serializable]
	public class CheckImportDoc
	{
		string _nome;
		long _lastWriteTime;

		string _languageid;
		public string LanguageId
		{
			get{ return _languageid; }
			set{ _languageid = value; }
		}
		
		public string Nome
		{
			get { return _nome;}
			set { _nome = value;}
		}

		public DateTime? LastWriteTime
		{
			get { return _Date.Get( _lastWriteTime );}
			set { _lastWriteTime = _Date.Set( value );}
		}

		NullableLong _size = new NullableLong();

		public long? Size
		{
			get { return _size.Get();}
			set { _size.Set(value);}
		}
		DocumentUsageEnum _usage = DocumentUsageEnum.notspecified;
		public DocumentUsageEnum Usage
		{
			get{ return _usage;}
			set{ _usage = value;}
		}
		/// <summary>
		/// CheckImportDoc
		/// </summary>
		public CheckImportDoc()
		{
		}

		public CheckImportDoc Clone()
		{
			// Copies only Nome, Size and LastWriteTime, so in the copy LanguageId is null and
			// Usage is back to notspecified.
			return new CheckImportDoc(){Nome = Nome,Size= Size, LastWriteTime = LastWriteTime };
		}
	}
}
