/*
 * Parses version strings with a regular expression and turns them into comparable decimals. The
 * constructor runs the pattern once and keeps the match, and subclasses read its numbered groups.
 * ImportVersion packs a dotted major.minor.sub plus an optional alphanumeric build into one
 * decimal. ImportVersionStudio accepts a twelve-digit stamp and supports only the major value.
 * CheckVersion parses both strings as ImportVersion and compares them first by the packed numbers,
 * then by the build text.
 */
using System;
using System.Text.RegularExpressions;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Summary description for ImportVersionBase.
	/// </summary>
	/// 
	[Serializable]
	public abstract class ImportVersionBase
	{
		protected string	_version;
		protected Regex		r;
		protected Match		_match;
		
		public abstract decimal? GetMajMinSubVersionAsDecimal();
		public abstract decimal? GetBuildVersionAsDecimal();
		public abstract string GetBuildVersion();
		public abstract decimal? VersionDifferenceAsDecimal( ImportVersionBase version );
		public abstract decimal? GetVersionAsDecimal();
		
		

		public ImportVersionBase( string pRegEx, string pVersion )
		{
			r = new Regex(pRegEx);
			// Null becomes empty because Regex.Match rejects null; an empty string then fails to
			// match, and Match reports false.
			if( pVersion == null )
				_version= string.Empty; //its a RegExp not parse an empty version
			else
				_version = pVersion;
			_match = r.Match( _version );
		}
		/// <summary>
		/// Returns null when the version did not match. An optional group that captured nothing
		/// counts as 0, and anything else is parsed as an int.
		/// </summary>
		protected int? GetGroup( int pIndex )
		{
			if( _match.Success )
			{
				string res = r.Match( _version ).Groups[pIndex].Value;
				if( string.IsNullOrEmpty( res ) )
					return 0;
				return int.Parse( res );
			}
			return null;
		}
		public bool Match
		{
			get { return _match.Success;}
		}

		/// <summary>
		/// Example: "1.2.3" against "1.2.3A" packs both to 10,203,000, then the builds "000" and
		/// "00A" compare lower, giving previus1.
		/// </summary>
		public static CheckVersionEnum CheckVersion( string pVersion1, string pVersion2 )
		{
			ImportVersion versionImp = new ImportVersion( pVersion1 );
			ImportVersion versionModello = new ImportVersion( pVersion2 );
			if( !versionImp.Match )
				return CheckVersionEnum.dontmacth1;
			if( !versionModello.Match )
				return CheckVersionEnum.dontmatch2;
			decimal? majviImp = versionImp.GetMajMinSubVersionAsDecimal();
			decimal? majviMod = versionModello.GetMajMinSubVersionAsDecimal();
			if( majviImp > majviMod )
				return CheckVersionEnum.successive1;
			else if( majviImp < majviMod )
				return CheckVersionEnum.previus1;
			// This is a culture-sensitive comparison of builds padded to three characters, so "9"
			// and "10" compare as "009" and "010".
			int iComp = string.Compare( versionImp.GetBuildVersion(), versionModello.GetBuildVersion() );
			if( iComp == 0 )
				return CheckVersionEnum.equal;
			else if( iComp < 0 )
				return CheckVersionEnum.previus1;
			return CheckVersionEnum.successive1;
		}

		public enum CheckVersionEnum
		{
			previus1,		//v1 is previus then v2
			equal,		//version equal
			successive1,		//v1 is successive than v2
			dontmacth1,	//v1 don't match the format
			dontmatch2,	//v2 don't match the format
		}
	}

	/// <summary>
	/// Summary description for ImportVersion.
	/// </summary>
	/// 
	[Serializable]
	public class ImportVersion : ImportVersionBase
	{
		/// <summary>
		/// The separators after minor are optional, so "1.2.3AB" matches, and "1.23" also matches
		/// as 1.2.3 through backtracking.
		/// </summary>
		const string REGEX_STRING = @"(\d\d?)[.:](\d\d?)[.:]?(\d\d?)[.:]?([0-9A-Za-z]?[0-9A-Za-z]?[0-9A-Za-z]?)";
		const int DIGIT_TO_CONTAIN_10_BASE_CONVERTION_OF_BUILDPART = 5;
		const string bricks = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

		public ImportVersion( string pVersion ) : base( REGEX_STRING, pVersion )
		{
		}
		public override decimal? GetMajMinSubVersionAsDecimal()  //implicit conversion happy to result null
		{
			int? major = GetMajorVersion();
			int? minor = GetMinorVersion();
			int? sub = GetSubVersion();
			if( major.HasValue && minor.HasValue && sub.HasValue )
				return (decimal)(major *(int)Math.Pow( 10, 7 ) + minor * (int)Math.Pow( 10, 5 ) + sub* (int)Math.Pow( 10, 3));
			return null;
		}
		public override decimal?  GetBuildVersionAsDecimal()  //implicit conversion happy to result null
		{
			//little hard code, we know that build is digit placed in 4th position (4th in groups array)
			string build = GetBuildVersion();

			if( !string.IsNullOrEmpty( build ) )
			{
				decimal _build = 0;
				// Reads the build as a base-36 number over bricks, stopping at the first character
				// outside it. Example: "0AB" gives 11 + 10×36 = 371, and dividing by 10^5 gives
				// 0.00371. "ZZZ" tops out at 0.46655.
				char[] reverse = build.ToUpper().ToCharArray();
				Array.Reverse( reverse );
				int i,j;
				for( i=0;i<reverse.Length;i++ )
				{
					j = bricks.IndexOf( reverse[i] );
					if( j < 0 )
						break;
					_build += (decimal)Math.Pow( bricks.Length, i ) * j; //i is the exponent
				}
				int extraDigitForPadding = DIGIT_TO_CONTAIN_10_BASE_CONVERTION_OF_BUILDPART;
				_build /= (decimal)Math.Pow( 10, extraDigitForPadding );
				return _build;
			}
			return null;
		}
		public int? GetMajorVersion()
		{
			return GetGroup(1);
		}
		public int? GetMinorVersion()
		{
			return GetGroup(2);
		}
		public int? GetSubVersion()
		{
			return GetGroup(3);
		}
		public override string GetBuildVersion()
		{
			if( _match.Success )
			{
				// Group 4 is uppercased and left-padded with zeros to three characters: "AB"
				// becomes "0AB", and empty becomes "000".
				string rtn = r.Match( _version ).Groups[4].Value;
				if( rtn != null )
				{
					rtn = rtn.ToUpper();
					if( rtn.Length > 3 )
						rtn = rtn.Substring( 0, 3);
					else if( rtn.Length < 3 )
						rtn = rtn.PadLeft(3, '0');
				}
				else
					rtn = "000"; //hard code length
				return rtn;
			}
			return null;
		}
		/// <summary>
		/// Returns null when either side has no decimal. An ImportVersionStudio argument throws
		/// NotSupportedException.
		/// </summary>
		public override decimal? VersionDifferenceAsDecimal( ImportVersionBase version )
		{
			decimal? me = GetVersionAsDecimal();
			decimal? vers = version.GetVersionAsDecimal();
			if( me.HasValue && vers.HasValue )
				return me - vers;
			return null;
		}
		/// <summary>
		/// Example: 10.2.3AB gives 100,203,000 + 0.00371 = 100,203,000.00371; an unmatched version
		/// gives null.
		/// </summary>
		public override decimal? GetVersionAsDecimal()
		{
			decimal? vers = GetMajMinSubVersionAsDecimal();
			decimal? build = GetBuildVersionAsDecimal();
			if( vers.HasValue && build.HasValue )
				return vers + build;
			else if( vers.HasValue )
				return vers;
			return build;
		}
	}

	[Serializable]
	public class ImportVersionStudio : ImportVersionBase
	{
		const string REGEX_STRING = @"[0-9]{12,12}";

		public ImportVersionStudio():this( DateTime.Now.ToString("yyyyMMddHHmm") )
		{
		}

		public ImportVersionStudio( string pVersion ) : base( REGEX_STRING, pVersion )
		{
		}
		public override decimal? GetMajMinSubVersionAsDecimal()  //implicit conversion happy to result null
		{
			// Parses the whole stored string, not just the matched twelve digits, so a longer run
			// of digits yields its full value and surrounding non-digit text makes decimal.Parse
			// throw.
			if( !string.IsNullOrEmpty( _version ) )
				return decimal.Parse(_version);
			return null;
		}
		public override string GetBuildVersion()
		{
			if( _match.Success )
			{
				// The pattern has no capture groups, so group 4 is empty and a matching stamp
				// yields "000".
				string rtn = r.Match( _version ).Groups[4].Value;
				if( rtn != null )
				{
					rtn = rtn.ToUpper();
					if( rtn.Length > 3 )
						rtn = rtn.Substring( 0, 3);
					else if( rtn.Length < 3 )
						rtn = rtn.PadLeft(3, '0');
				}
				else
					rtn = "000"; //hard code length
				return rtn;
			}
			return null;
		}

		public override decimal? GetBuildVersionAsDecimal()
		{
			throw new NotSupportedException();
		}

		public override decimal? VersionDifferenceAsDecimal(ImportVersionBase version)
		{
			throw new NotSupportedException();
		}

		public override decimal? GetVersionAsDecimal()
		{
			throw new NotSupportedException();
		}
	}
}
