using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

using VALLAREX.Utils.Configuration;

namespace VALLAREX.Utils
{
	/// <summary>
	/// Custom Object Formatter.
	/// </summary>
	public sealed class StringBuilder2
	{
		#region Formatter Properties
		/// <summary>
		/// regular expression engine RegexOptions configuration.
		/// </summary>
		[ThreadStatic]
		private const string CONFIGVALUE_FORMATREGEXOPTIONS		= @"FormatRegexOptions";
		/// <summary>
		/// Compiled is used when the configuration supplies no FormatRegexOptions.
		/// </summary>
		private const RegexOptions DEFAULTVALUE_FORMATREGEXOPTIONS = RegexOptions.Compiled;

		private static RegexOptions _eFormatRegexOptions = RegexOptions.Compiled;
		#endregion
		#region Compiled Regular Expression Object Model Rules

		/// <summary>
		/// regular expression parser to extract format syntax blocks
		/// </summary>
		private const string S_FORMATITEMPATTERN = @"{(?<placeholder>(?<objectindex>\d*)(?<objectitem>[\.|\!][^:}]+?)??)(:(?<formatstring>.*?))??}.*?";

		/// <summary>
		/// format engine
		/// </summary>
		private static Regex _reFormatParser;
		/// <summary>
		/// format group index for "placeholder"
		/// </summary>
		private static int _nPlaceholderGroup;
		/// <summary>
		/// format group index for "formatstring"
		/// </summary>
		private static int _nFormatstringGroup;
		/// <summary>
		/// format group index for "objectindex"
		/// </summary>
		private static int _nObjectindexGroup;
		/// <summary>
		/// format group index for "objectitem"
		/// </summary>
		private static int _nObjectitemGroup;

		#endregion

		/// <summary>
		/// Private so the class is used only through its static Format methods.
		/// </summary>
		private StringBuilder2()
		{
		}

		/// <summary>
		/// Reads the configured regular expression options and builds the format item parser.
		/// </summary>
		static StringBuilder2()
		{
			// A configuration error leaves the options at Compiled; other exceptions escape and
			// fail type initialisation.
			try
			{
				_eFormatRegexOptions = ConfigurationManager2.GetAppSetting<StringBuilder2, RegexOptions>(CONFIGVALUE_FORMATREGEXOPTIONS, DEFAULTVALUE_FORMATREGEXOPTIONS, CultureInfo.InvariantCulture);
			}
			catch(ConfigurationErrorsException)
			{
				// service is configured with default options
			}

			// The parser and group numbers are built once and shared by all threads.
			_reFormatParser = new Regex(S_FORMATITEMPATTERN, _eFormatRegexOptions);

			// define compiled regular expression group names
			_nPlaceholderGroup = _reFormatParser.GroupNumberFromName("placeholder");
			_nFormatstringGroup = _reFormatParser.GroupNumberFromName("formatstring");
			_nObjectindexGroup = _reFormatParser.GroupNumberFromName("objectindex");
			_nObjectitemGroup = _reFormatParser.GroupNumberFromName("objectitem");
		}

		/// <summary>
		/// Formats substitution parameters having additional formatting features over the native functionality of the native framework (i.e. 3.0).
		/// This funcion operates like string.Format(...) static supporting all its native features e.g. "{0}" plus its additional formatting features: 
		///
		/// - use "{.Description}" to intellegently replace from values that have a custom description.
		/// 
		/// NOTE: make sure not to use the "!" character
		/// </summary>
		/// <param name="format">a format string with either the native placeholder "{0}" style or "{.Description}".</param>
		/// <param name="args">substitution arguments</param>
		/// <exception cref="ArgumentNullException">format is set to a null reference. </exception>
		/// <exception cref="ArgumentException">Format specification is incorrect. </exception>
		public static string Format(string format, params Object[] args)
		{
			// hoist argument substitution values
			ArrayList alList = new ArrayList(args);

			// prepares each replacement
			StringBuilder2.MatchEval eval = new StringBuilder2.MatchEval(alList);

			// preprocess iterator state
			string preprocess = StringBuilder2._reFormatParser.Replace(format, new MatchEvaluator(eval.MatchReplace));

			// delegate format to string.Format
			return string.Format(new ObjectFormatter(), preprocess, alList.ToArray());
		}

		/// <summary>
		/// Formats substitution parameters having additional formatting features over the native functionality of the native framework (i.e. 3.0).
		/// This funcion operates like string.Format(...) static supporting all its native features e.g. "{0}" plus its additional formatting features: 
		///
		/// - use "{.Description}" to intellegently replace from values that have a custom description.
		/// </summary>
		/// <param name="format">a format string with either the native placeholder "{0}" style or "{.Description}".</param>
		/// <param name="args">substitution arguments</param>
		/// <exception cref="ArgumentNullException">format is set to a null reference. </exception>
		/// <exception cref="ArgumentException">Format specification is incorrect. </exception>
		public static string Format(IFormatProvider provider, string format, params Object[] args)
		{
			// hoist argument substitution values
			ArrayList alList = new ArrayList(args);

			// prepares each replacement
			StringBuilder2.MatchEval eval = new StringBuilder2.MatchEval(alList);

			// preprocess iterator state
			string preprocess = StringBuilder2._reFormatParser.Replace(format, new MatchEvaluator(eval.MatchReplace));

			// delegate format to string.Format
			return String.Format(provider, preprocess, alList.ToArray());
		}

		#region Internal Classes

		/// <summary>
		/// MatchEval class provides regular expression repaced evaluation and manages its specific arguments in creation of the formatstring.
		/// </summary>
		/// <remarks>IMPORTANT: I used this alternate way instead of an anonymous anynomous closure (i.e. delegate(Match m) { ...inner closure... }) causting the inline formatstring to do essentially the same thing. Although inline lamba statements may be cleaner, I still prefer this InnerClass architecture where instead of using FormatItem[] as an iterator I can keep the as's and zip'ing ArrayList() items to build its data-portion of the delegated string.Format(...).</remarks>
		private sealed class MatchEval
		{
			/// <summary>
			/// index to the original argument values
			/// </summary>
			private readonly ArrayList _oArgs;

			/// <summary>
			/// Match evaluator accesses the format argument array.
			/// </summary>
			public MatchEval(ArrayList args)
			{
				// The list is shared with the caller so members resolved during matching are
				// appended as extra arguments.
				_oArgs = args;
			}

			/// <summary>
			/// Iterates on format item regular expression stream items.
			/// </summary>
			/// <param name="m">format item</param>
			/// <returns>replace matched item</returns>
			/// <exception cref="UnknownMatchException">if the match is a format item we were unable to evaluate. NOTE: This architecture allows Format(string, args) to be milti-valently overloaded. In this context it should be noted that it has the side effect of disallowing the previous/next line string blocks to be implemented via the compiled group name matches "objectindex2" and "formatstring". For example: "@{0,-10:C...}" usually if the "@" char was to exist on the format string passed a UnknownMatch exception will otherwise be thrown.</exception>
			public string MatchReplace(Match m)
			{
				// default index to zeroth argument
				string index = m.Groups[_nObjectindexGroup].Value;
				object _oMember;
				// A missing index refers to argument 0, so "{.Name}" means "{0.Name}"; with no
				// arguments this throws.
				if(index == null || index.Length == 0)
				{
					index = "0";
					_oMember = _oArgs[0];
				}
				else
				{
					// An index beyond the argument count throws ArgumentOutOfRangeException.
					_oMember = _oArgs[int.Parse(index, NumberStyles.Integer, CultureInfo.InvariantCulture)];
				}
				string sValueReference = m.Groups[_nObjectitemGroup].Value;
				string sFormatString = m.Groups[_nFormatstringGroup].Value;

				// The member result is appended to the argument list and the placeholder rewritten
				// to its new index, e.g. "{1.Name}" with two args becomes "{2}".
				if(sValueReference.StartsWith("."))
				{
					return "{" + _oArgs.Add(TypeHelper.InvokeAny(_oMember, sValueReference.Substring(1))) + (sFormatString.Length == 0 ? string.Empty : ":" + sFormatString) + "}";
				}
				else if(sValueReference.StartsWith("!"))
				{
					// The lookup key drops its leading "!"; an argument that is not an IDictionary
					// throws NullReferenceException.
					return "{" + _oArgs.Add((_oMember as IDictionary)[sValueReference.Substring(1)]) + (sFormatString.Length == 0 ? string.Empty : ":" + sFormatString) + "}";
				}
				else if(sValueReference.Length == 0)
				{
					// substituted "{0:C}" to "{0:C}" rather then "{0C}"
					return "{" + index + (sFormatString.Length == 0 ? string.Empty : ":" + sFormatString) + "}";
				}
				else
				{
					// generated an error
					throw new UnknownMatchException(m);
				}
			}

			#region Nested Classes

			/// <summary>
			/// UnknownMatchException used to throw exceptions over Match()es that this class can not manage.
			/// </summary>
			public class UnknownMatchException : SystemException
			{
				/// <summary>
				/// constructors perform default initializations.
				/// </summary>
				public UnknownMatchException() : base("an unknown match was found!")
				{
				}

				/// <summary>
				/// constructors perform default initializations.
				/// </summary>
				public UnknownMatchException(string message) : base(message)
				{
				}

				/// <summary>
				/// constructors perform default initializations.
				/// </summary>
				public UnknownMatchException(string message, Exception innerException) : base(message, innerException)
				{
				}

				/// <summary>
				/// contsructors perform default initializations.
				/// </summary>
				public UnknownMatchException(Match m) : base("Match '" + m.ToString() + "' is not valid")
				{
				}
			}
			#endregion // Nested Classes
		}
	#endregion // Internal Classes
	}
}
