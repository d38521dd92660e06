using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;

using VALLAREX.Utils.Trace;

namespace VALLAREX.Utils
{
	/// <summary>
	/// ObjectFormatter class provides access a custom object formatting engine.
	/// </summary>
	public sealed class ObjectFormatter : IFormatProvider, ICustomFormatter
	{
		/// <summary>
		/// marker text that the format string is reaplaced with
		/// </summary>
		private const string S_FORMATSTRING_PLACEHOLDER = "<FormatString>";

		/// <summary>
		/// formatter argument delimeter
		/// </summary>
		private const string S_FORMATSPECIFIER = "{0:" + S_FORMATSTRING_PLACEHOLDER + "}";

		/// <summary>
		/// objects whose fields are being expanded by Members2 on this thread
		/// </summary>
		[ThreadStatic]
		private static ArrayList membersInProgress;

		/// <summary>
		/// tells whether the object is already being expanded by Members2 on this thread.
		/// </summary>
		private static bool IsInProgress(object value)
		{
			if (membersInProgress == null)
			{
				membersInProgress = new ArrayList();
			}
			foreach (object item in membersInProgress)
			{
				if (object.ReferenceEquals(item, value))
				{
					return true;
				}
			}
			return false;
		}

		#region Constructors

		/// <summary>
		/// Instances the <see cref="ObjectFormatter" /> class.
		/// </summary>
		public ObjectFormatter() : base()
		{
		}

		#endregion

		/// <summary>
		/// invokes the member method or property.
		/// </summary>
		/// <param name="value">target object</param>
		/// <param name="member">member name</param>
		/// <returns>returns the run value from target object</returns>
		private object Invoke(Type value, string member)
		{
			// Fast path for well-known Type members that avoids reflection; any other name falls
			// back to the reflective lookup.
			switch(member)
			{
				case "GetElementType":
					return value.GetElementType();
				case "GetDefaultMembers":
					return value.GetDefaultMembers();
				case "GetEvents":
					return value.GetEvents();
				case "GetInterfaces":
					return value.GetInterfaces();
				case "GetArrayRank":
					return value.GetArrayRank();

				case "GetHashCode":
					return value.GetHashCode();
				case "ToString":
					return value.ToString();

				case "GetConstructors":
					return value.GetConstructors();
				case "GetMethods":
					return value.GetMethods();
				case "GetFields":
					return value.GetFields();
				case "GetProperties":
					return value.GetProperties();
				case "GetNestedTypes":
					return value.GetNestedTypes();
				case "GetMembers":
					return value.GetMembers();
				// Returns the runtime type of the Type object itself, not the type it describes.
				case "GetType":
					return value.GetType();

				case "MemberType":
					return value.MemberType;
				case "GUID":
					return value.GUID;
				case "Module":
					return value.Module;
				case "Assembly":
					return value.Assembly;
				case "TypeHandle":
					return value.TypeHandle;
				case "Name":
					return value.Name;
				case "FullName":
					return value.FullName;
				case "AssemblyQualifiedName":
					return value.AssemblyQualifiedName;
				case "Namespace":
					return value.Namespace;
				case "DeclaringType":
					return value.DeclaringType;
				case "ReflectedType":
					return value.ReflectedType;
				case "BaseType":
					return value.BaseType;
				case "UnderlyingSystemType":
					return value.UnderlyingSystemType;
				case "TypeInitializer":
					return value.TypeInitializer;
				case "Attributes":
					return value.Attributes;

				case "IsNotPublic":
					return value.IsNotPublic;
				case "IsPublic":
					return value.IsPublic;
				case "IsNestedPublic":
					return value.IsNestedPublic;
				case "IsNestedPrivate":
					return value.IsNestedPrivate;
				case "IsNestedFamily":
					return value.IsNestedFamily;
				case "IsNestedAssembly":
					return value.IsNestedAssembly;
				case "IsNestedFamANDAssem":
					return value.IsNestedFamANDAssem;
				case "IsNestedFamORAssem":
					return value.IsNestedFamORAssem;
				case "IsAutoLayout":
					return value.IsAutoLayout;
				case "IsLayoutSequential":
					return value.IsLayoutSequential;
				case "IsExplicitLayout":
					return value.IsExplicitLayout;
				case "IsClass":
					return value.IsClass;
				case "IsInterface":
					return value.IsInterface;
				case "IsValueType":
					return value.IsValueType;
				case "IsAbstract":
					return value.IsAbstract;
				case "IsSealed":
					return value.IsSealed;
				case "IsEnum":
					return value.IsEnum;
				case "IsSpecialName":
					return value.IsSpecialName;
				case "IsImport":
					return value.IsImport;
				case "IsSerializable":
					return value.IsSerializable;
				case "IsAnsiClass":
					return value.IsAnsiClass;
				case "IsUnicodeClass":
					return value.IsUnicodeClass;
				case "IsAutoClass":
					return value.IsAutoClass;
				case "IsArray":
					return value.IsArray;
				case "IsByRef":
					return value.IsByRef;
				case "IsPointer":
					return value.IsPointer;
				case "IsPrimitive":
					return value.IsPrimitive;
				case "IsCOMObject":
					return value.IsCOMObject;
				case "HasElementType":
					return value.HasElementType;
				case "IsContextful":
					return value.IsContextful;
				case "IsMarshalByRef":
					return value.IsMarshalByRef;

				default:
					// The cast selects the object overload, so unknown names resolve by reflection
					// instead of recursing here.
					return Invoke((object)value, member);
			}
		}

		/// <summary>
		/// invokes the member method or property.
		/// </summary>
		/// <param name="value">target object</param>
		/// <param name="member">member name</param>
		/// <returns>returns the run value from target object</returns>
		private object Invoke(TraceContext value, string member)
		{
			// Fast path for TraceContext members; unknown names fall back to reflection.
			switch(member)
			{
				case "GetHashCode":
					return value.GetHashCode();
				case "ToString":
					return value.ToString();
				case "GetType":
					return value.GetType();

				case "Assembly":
					return value.Assembly;
				case "ClassName":
					return value.ClassName;
				case "NestingLevel":
					return value.NestingLevel;
				case "ProcedureName":
					return value.ProcedureName;
				case "SourceName":
					return value.SourceName;

				default:
					return Invoke((object)value, member);
			}
		}

		/// <summary>
		/// invokes the member method or property.
		/// </summary>
		/// <param name="value">target object</param>
		/// <param name="member">member name</param>
		/// <returns>returns the run value from target object</returns>
		private object Invoke(object value, string member)
		{
			// Lookup order is parameterless property, then public field, then parameterless
			// method; the first found wins, and null is returned if none exists.
			object ret = null;
			Type type = value.GetType();

			PropertyInfo property = null;
			FieldInfo field = null;
			MethodInfo method = null;

			// Perform a propert access
			property = type.GetProperty(member, Type.EmptyTypes);
			if (property != null)
			{
				ret = property.GetValue(value, null);
			}

			if (property == null)
			{
				// Perform a field access
				field = type.GetField(member);
				if (field != null)
				{
					ret = field.GetValue(value);
				}
			}

			if (property == null && field == null)
			{
				// Perform a method access
				method = type.GetMethod(member, Type.EmptyTypes);
				if (method != null)
				{
					ret = method.Invoke(value, null);
				}
			}

			return ret;
		}

		/// <summary>
		/// invokes the member method or property having optimized to invoke based on target type
		/// </summary>
		/// <param name="value">target object</param>
		/// <param name="member">member name</param>
		/// <returns>returns the run value from target object</returns>
		private object InvokeOptimized(object value, string member)
		{
			// A null target yields null, which the caller renders as "null".
			if(value == null)
			{
				return null;
			}

			// Dispatches on runtime type so the switch-based overloads are used when possible.
			if(value is Type)
			{
				return Invoke(value as Type, member);
			}
			else if(value is TraceContext)
			{
				return Invoke(value as TraceContext, member);
			}
			else
			{
				return Invoke(value, member);
			}
		}

		#region IFormatProvider interface implementation

		/// <summary>
		/// Returns reference to custom formatter service.
		/// </summary>
		/// <param name="service">service type</param>
		/// <returns>instance of <see cref="ICustomFormatter">ICustomFormatter</see>.
		/// Returns null in case of incompatible format type.</returns>
		public object GetFormat(Type service)
		{
			// Only ICustomFormatter is served, so string.Format routes every placeholder through
			// Format below.
			if(service != typeof(ICustomFormatter))
			{
				return null;
			}
			else
			{
				return this;
			}
		}

		/// <summary>
		/// Called to write a simple class out in an easy to read format.
		/// </summary>
		/// <param name="formatString">Directives:
		///	Value				- Simple string representation of the passed value object.
		///	Value2				- Simple string representation of the passed value object. Inspecta Collection.
		///	Members				- Recurses the object and it's members in sequence.
		///	Members2			- Recurses the object and it's members in sequence. Inspects Collection.
		///	.&lt;Member Name&gt;		- Invokes the object instance method or property signature of type (void).
		///	Choose(n,A,B,C)		- Choose an index item from the passed value of type Int16. Options are appended with , delimiter.</param>
		/// <param name="value">object to format</param>
		/// <param name="provider">performed with this value</param>
		public string Format(string formatString, object value, IFormatProvider provider)
		{
			string fs = S_FORMATSPECIFIER;
			string result = string.Empty;
			// These flags are assigned inside the condition; the short-circuit order means a
			// "Choose(" string is detected only when it does not start with ".".
			bool supressFormattedResult = false;
			bool invokesMember = false;
			bool directiveHandled = false;

			// append directive to custom format statement
			if (formatString != null)
			{
				if (formatString == "Value" ||
					formatString == "Value2" ||
					formatString == "Members" ||
					formatString == "Members2" ||
					(invokesMember = formatString.StartsWith(".")) ||
					(supressFormattedResult = formatString.StartsWith("Choose(")))
				{
					Type valueType = ((value != null) ? value.GetType() : null);

					// ".ToString" is handled here directly, before the generic member path in
					// default, so a null value prints "null" without invoking anything.
					switch (formatString)
					{
						case ".ToString":
							result = (value == null) ? "null" : value.ToString();
							break;
						case "Value":
							// Strings and StringBuilders get quoted; fs is only used by
							// IFormattable values, so the quoting text never reaches them.
							if (value != null)
								if ((value is string) || (value is StringBuilder))
									fs = @"'{0}'";
								else
									fs = string.Empty;
							else
								fs = "null";

							if (value == null)
							{
								result = "null";
							}
							else if (value is IFormattable)
							{
								result = ((IFormattable)value).ToString(fs, provider);
							}
							else
							{
								result = value.ToString();
							}
							break;
						case "Value2":
							if (value != null)
								if ((value is string) || (value is StringBuilder))
									fs = @"'{0}'";
								else
									fs = string.Empty;
							else
								fs = "null";

							if (value == null)
							{
								result = "null";
							}
							else if ( (value is IDictionary) || (value is ICollection /* aka IList */) )
							{
								// get custom view
								StringBuilder sb = new StringBuilder();
								IEnumerable enumerable = value as IEnumerable;
								if(enumerable != null)
								{
									IEnumerator enumerator = null;
									try
									{
										enumerator = enumerable.GetEnumerator();
									}
									catch
									{
									}

									while(enumerator != null && enumerator.MoveNext())
									{
										object current = enumerator.Current;
										// Each element is rendered recursively through the same
										// provider with the Value directive.
										string memberValue = string.Format(provider, "{0:Value}", current);
										memberValue = memberValue.Replace(",", "|");
										sb.Append(memberValue  + ", ");
									}
								}

								// Trims the trailing ", " left by the loop; an empty collection
								// yields an empty string.
								result = sb.Length > 0 ? sb.Remove(sb.Length - 2, 2).ToString() : string.Empty;
							}
							else if (value is IFormattable)
							{
								result = ((IFormattable)value).ToString(fs, provider);
							}
							else
							{
								result = value.ToString();
							}
							break;
						case "Members":
							if (value == null)
							{
								result = "null";
							}
							else if ( (value is IDictionary) || (value is ICollection /* aka IList */) )
							{
								// get custom view
								StringBuilder sb = new StringBuilder();
								sb.Append("{Collection: ");
								IEnumerable enumerable = value as IEnumerable;
								if(enumerable != null)
								{
									IEnumerator enumerator = null;
									try
									{
										enumerator = enumerable.GetEnumerator();
									}
									catch
									{
									}

									while(enumerator != null && enumerator.MoveNext())
									{
										object current = enumerator.Current;
										string memberValue = string.Format(provider, "{0:Value}", current);
										sb.Append("{'").Append(memberValue + "'}, ");
									}
								}
								// The builder always holds "{Collection: " here, so the trim runs
								// even with no elements and cuts the header's ": ".
								if (sb.Length > 0)
								{
									sb.Remove(sb.Length - 2, 2);
								}
								sb.Append("}");

								result = sb.ToString();
							}
							else
							{
								// get custom view
								StringBuilder sb = new StringBuilder();
								sb.Append("{");
								sb.Append(valueType.Name);
								sb.Append(": ");

								// Only public instance properties and fields are listed; a getter
								// that throws is shown as an inline "#Exception ...#" text instead
								// of aborting.
								PropertyInfo[] properties = valueType.GetProperties();
								if(properties.Length > 0)
								{
									sb.Append("Properties: ");
									foreach(PropertyInfo property in properties)
									{
										object memberValue = null;
										try
										{
											memberValue = property.GetValue(value, null);
										}
										catch(Exception e)
										{
											memberValue = string.Format("#Exception '{0}' from '{1}': {2}#", e.GetType().Name, e.Source, e.Message);
										}
										string strMemberValue = string.Format(provider, "{0:Value}", memberValue);
										sb.Append("{").Append(property.Name).Append("='").Append(strMemberValue + "'}, ");
									}
									if (sb.Length > 0)
									{
										sb.Remove(sb.Length - 2, 2);
									}
								}

								FieldInfo[] fields = valueType.GetFields();
								if(fields.Length > 0)
								{
									sb.Append("{Fields: ");
									foreach(FieldInfo field in fields)
									{
										object memberValue = null;
										try
										{
											memberValue = field.GetValue(value);
										}
										catch(Exception e)
										{
											memberValue = string.Format("#Exception '{0}' from '{1}': {2}#", e.GetType().Name, e.Source, e.Message);
										}
										string strMemberValue = string.Format(provider, "{0:Value}", memberValue);
										sb.Append("{").Append(field.Name).Append("='").Append(strMemberValue + "'}, ");
									}
									if (sb.Length > 0)
									{
										sb.Remove(sb.Length - 2, 2);
									}
								}
								sb.Append("}");

								result = sb.ToString();
							}
							break;
						case "Members2":
							if (value == null)
							{
								result = "null";
							}
							else if(valueType.IsPrimitive || (value is string) || (valueType.IsEnum))
							{
								result = value.ToString();
							}
							else if (IsInProgress(value))
							{
								result = string.Format(provider, "{0:Value}", value);
							}
							else if ( (value is IDictionary) || (value is ICollection /* aka IList */) )
							{
								// get custom view
								StringBuilder sb = new StringBuilder();
								sb.Append("{Collection: ");
								IEnumerable enumerable = value as IEnumerable;
								if(enumerable != null)
								{
									IEnumerator enumerator = null;
									try
									{
										enumerator = enumerable.GetEnumerator();
									}
									catch
									{
									}

									while(enumerator != null && enumerator.MoveNext())
									{
										object current = enumerator.Current;
										// Elements recurse with Members2, so nested collections
										// and objects are expanded in depth; a collection that
										// contains itself would recurse without end.
										string memberValue = string.Format(provider, "{0:" + formatString + "}", current);
										sb.Append("{'").Append(memberValue + "'}, ");
									}
								}
								if (sb.Length > 0)
								{
									sb.Remove(sb.Length - 2, 2);
								}
								sb.Append("}");

								result = sb.ToString();
							}
							else
							{
								// get custom view
								StringBuilder sb = new StringBuilder();
								sb.Append("{");
								sb.Append(valueType.Name);
								sb.Append(": ");

								PropertyInfo[] properties = valueType.GetProperties();
								if(properties.Length > 0)
								{
									sb.Append("Properties: ");
									foreach(PropertyInfo property in properties)
									{
										object memberValue = null;
										try
										{
											memberValue = property.GetValue(value, null);
										}
										catch(Exception e)
										{
											memberValue = string.Format("#Exception '{0}' from '{1}': {2}#", e.GetType().Name, e.Source, e.Message);
										}
										string strMemberValue = string.Format(provider, "{0:Value}", memberValue);
										sb.Append("{").Append(property.Name).Append("='").Append(strMemberValue + "'}, ");
									}
									if (sb.Length > 0)
									{
										sb.Remove(sb.Length - 2, 2);
									}
								}

								FieldInfo[] fields = valueType.GetFields(BindingFlags.Public | BindingFlags.Instance);
								if(fields.Length > 0)
								{
									sb.Append("{Fields: ");
									foreach(FieldInfo field in fields)
									{
										object memberValue = null;
										try
										{
											memberValue = field.GetValue(value);
										}
										catch(Exception e)
										{
											memberValue = string.Format("#Exception '{0}' from '{1}': {2}#", e.GetType().Name, e.Source, e.Message);
										}
										// Fields recurse with Members2 while properties above use
										// Value, so only fields are expanded in depth.
										membersInProgress.Add(value);
										string strMemberValue = string.Format(provider, "{0:" + formatString + "}", memberValue);
										membersInProgress.RemoveAt(membersInProgress.Count - 1);
										sb.Append("{").Append(field.Name).Append("='").Append(strMemberValue + "'}, ");
									}
									if (sb.Length > 0)
									{
										sb.Remove(sb.Length - 2, 2);
									}
								}
								sb.Append("}");

								result = sb.ToString();
							}
							break;
						default:
							if (invokesMember)
							{
								object invokeResult = null;
								string invokeMember = formatString.Substring(1);

								if (value == null)
								{
									fs = "null";
								}
								else
								{
									// The member result is reformatted as Value2, so collections
									// returned by a member are flattened.
									fs = "{0:Value2}";
								}

								if (value != null)
								{
									invokeResult = InvokeOptimized(value, invokeMember);
								}

								// use our custom formatter
								result = string.Format(provider, fs, invokeResult);
							}
							else if (supressFormattedResult)
							{
								// The value is the 0-based option index; "Choose(A,B,C)" with 1
								// gives "B". An index outside the list throws.
								int index = Convert.ToInt32(value, CultureInfo.InvariantCulture);
								// Strips "Choose(" (7 chars) and the closing ")"; options are
								// split on commas and cannot contain them.
								string[] options = formatString.Substring(7, formatString.Length - 8).Split(',');
								result = options[index];
							}
							break;
					}

					directiveHandled = true;
				}
			}

			if (!directiveHandled)
			{
				if (formatString==null)
				{
					fs = string.Empty;
				}

				// Non-formattable values ignore the format string and use ToString.
				if ((value != null) && !(value is IFormattable))
				{
					result = value.ToString();
				}
				else
				{
					// inject the formatstring directive
					fs = fs.Replace(S_FORMATSTRING_PLACEHOLDER, formatString);

					// format the value passed
					if (value is IFormattable)
					{
						result = ((IFormattable)value).ToString(formatString, provider);
					}
					else
					{
						result = string.Format(CultureInfo.InvariantCulture, fs, value);
					}
				}
			}

			// Newlines are escaped as \n and \r so every formatted value stays on one line.
			result = result.Replace("\n", "\\n");		// C encode any new lines we may use
			return result.Replace("\r", "\\r");			// C encode any new lines we may use
		}
		#endregion	// IFormatProvider interface implementation
	}
}
