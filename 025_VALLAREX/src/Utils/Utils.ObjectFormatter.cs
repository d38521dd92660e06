using System;
using System.Text;
using System.Globalization;
using System.Reflection;
using System.Collections;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Utils
{
	/// <summary> 
	/// ObjectFormatter used to Format an objet instance. 
	/// Example: output = String.Format(new VALLAREX.Utils.ObjectFormatter(), "Format to {0:Value}", objectRef);
	/// </summary>
	public sealed class ObjectFormatter : IFormatProvider, ICustomFormatter 
	{
		#region Constants
		private const string S_FORMATSTRING_PLACEHOLDER = "<FormatString>";
		private const string S_FORMATSPECIFIER = "{0:" + S_FORMATSTRING_PLACEHOLDER + "}";

		#endregion

		/// <summary>
		/// objects whose fields are being expanded by Members2 on this thread
		/// </summary>
		[ThreadStatic]
		private static ArrayList ms_MembersInProgress;

		/// <summary>
		/// tells whether the object is already being expanded by Members2 on this thread.
		/// </summary>
		private static bool IsInProgress(object value)
		{
			if (ms_MembersInProgress == null)
			{
				ms_MembersInProgress = new ArrayList();
			}
			foreach (object l_objItem in ms_MembersInProgress)
			{
				if (object.ReferenceEquals(l_objItem, value))
				{
					return true;
				}
			}
			return false;
		}
	
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ObjectFormatter() {}

		/// <summary>
		/// Reads common Type members directly, without reflection. Any other name falls back to the
		/// reflection lookup.
		/// </summary>
		private object Invoke(System.Type value, string member)
		{
			switch (member)
			{
				case "GetElementType":
					return (value.GetElementType());
				case "GetDefaultMembers":
					return (value.GetDefaultMembers());
				case "GetEvents":
					return (value.GetEvents());
				case "GetInterfaces":
					return (value.GetInterfaces());
				case "GetArrayRank":
					return (value.GetArrayRank());
				case "GetHashCode":
					return (value.GetHashCode());
				case "ToString":
					return (value.ToString());
				case "GetConstructors":
					return (value.GetConstructors());
				case "GetMethods":
					return (value.GetMethods());
				case "GetFields":
					return (value.GetFields());
				case "GetProperties":
					return (value.GetProperties());
				case "GetNestedTypes":
					return (value.GetNestedTypes());
				case "GetMembers":
					return (value.GetMembers());
				case "GetType":
					return (value.GetType());
				case "MemberType":
					return (value.MemberType);
				case "GUID":
					return (value.GUID);
				case "Module":
					return (value.Module);
				case "Assembly":
					return (value.Assembly);
				case "TypeHandle":
					return (value.TypeHandle);
				case "Name":
					return (value.Name);
				case "FullName":
					return (value.FullName);
				case "AssemblyQualifiedName":
					return (value.AssemblyQualifiedName);
				case "Namespace":
					return (value.Namespace);
				case "DeclaringType":
					return (value.DeclaringType);
				case "ReflectedType":
					return (value.ReflectedType);
				case "BaseType":
					return (value.BaseType);
				case "UnderlyingSystemType":
					return (value.UnderlyingSystemType);
				case "TypeInitializer":
					return (value.TypeInitializer);
				case "Attributes":
					return (value.Attributes);
				case "IsNotPublic":
					return (value.IsNotPublic);
				case "IsPublic":
					return (value.IsPublic);
				case "IsNestedPublic":
					return (value.IsNestedPublic);
				case "IsNestedPrivate":
					return (value.IsNestedPrivate);
				case "IsNestedFamily":
					return (value.IsNestedFamily);
				case "IsNestedAssembly":
					return (value.IsNestedAssembly);
				case "IsNestedFamANDAssem":
					return (value.IsNestedFamANDAssem);
				case "IsNestedFamORAssem":
					return (value.IsNestedFamORAssem);
				case "IsAutoLayout":
					return (value.IsAutoLayout);
				case "IsLayoutSequential":
					return (value.IsLayoutSequential);
				case "IsExplicitLayout":
					return (value.IsExplicitLayout);
				case "IsClass":
					return (value.IsClass);
				case "IsInterface":
					return (value.IsInterface);
				case "IsValueType":
					return (value.IsValueType);
				case "IsAbstract":
					return (value.IsAbstract);
				case "IsSealed":
					return (value.IsSealed);
				case "IsEnum":
					return (value.IsEnum);
				case "IsSpecialName":
					return (value.IsSpecialName);
				case "IsImport":
					return (value.IsImport);
				case "IsSerializable":
					return (value.IsSerializable);
				case "IsAnsiClass":
					return (value.IsAnsiClass);
				case "IsUnicodeClass":
					return (value.IsUnicodeClass);
				case "IsAutoClass":
					return (value.IsAutoClass);
				case "IsArray":
					return (value.IsArray);
				case "IsByRef":
					return (value.IsByRef);
				case "IsPointer":
					return (value.IsPointer);
				case "IsPrimitive":
					return (value.IsPrimitive);
				case "IsCOMObject":
					return (value.IsCOMObject);
				case "HasElementType":
					return (value.HasElementType);
				case "IsContextful":
					return (value.IsContextful);
				case "IsMarshalByRef":
					return (value.IsMarshalByRef);
				default:
					return (Invoke((object)value, member));
			}
		}

		private object Invoke(TraceContext value, string member)
		{
			switch (member)
			{
				case "GetHashCode":
					return (value.GetHashCode());
				case "ToString":
					return (value.ToString());
				case "GetType":
					return (value.GetType());
				case "Assembly":
					return (value.Assembly);
				case "ClassName":
					return (value.ClassName);
				case "NestingLevel":
					return (value.NestingLevel);
				case "ProcedureName":
					return (value.ProcedureName);
				case "SourceName":
					return (value.SourceName); 
				default:
					return (Invoke((object)value, member));
			}
		}

		/// <summary>
		/// Same lookup order as TypeHelper.InvokeAny: property, then field, then parameterless
		/// method. Null is returned if nothing matches. The value must be non-null; InvokeOptimized
		/// guarantees this.
		/// </summary>
		private object Invoke(object value, string member) 
		{
			//ritorna un valore membro di un oggetto rappresentato da value, il membro è 
			//identificato da member. Il valore membro può essere un property,
			//un field o il risultato invocato di un memberfunction.

			object returnValue = null;
			Type type = value.GetType();

			PropertyInfo propertyInfo = null;
			FieldInfo fieldInfo = null;
			MethodInfo methodInfo = null;
			propertyInfo = type.GetProperty(member, System.Type.EmptyTypes);
			if (propertyInfo != null)
			{
				returnValue = propertyInfo.GetValue(value, null);
			}
			if (propertyInfo == null)
			{
				fieldInfo = type.GetField(member);
				if (fieldInfo != null)
				{
					returnValue = fieldInfo.GetValue(value);
				}
			}
			if (propertyInfo == null && fieldInfo == null)
			{
				methodInfo = type.GetMethod(member, System.Type.EmptyTypes);
				if (methodInfo != null)
				{
					returnValue = methodInfo.Invoke(value, null);
				}
			}
			
			return returnValue;
		}

		/// <summary>
		/// Picks the direct switch for Type and TraceContext. Null short-circuits to null.
		/// </summary>
		private object InvokeOptimized(object value, string member)
		{
			//scannerizzazione dei possibili tipi ottimizzati:
			if (value == null)
			{
				return null;
			}
			if (value is Type) 
			{
				return this.Invoke((value as Type), member);
			}
			if (value is TraceContext) 
			{
				return this.Invoke(value as TraceContext, member);
			}

			return this.Invoke(value, member);
		}


		#region ICustomFormatter members

		/// <summary> Returns implementor's instances of IFormatProvider </summary>
		public object GetFormat(Type service) 
		{
			// String.Format asks for ICustomFormatter, and returning this routes every placeholder
			// through Format.
			if (service != typeof(ICustomFormatter))
				return null;
			return this;
		}

		/// <summary> Custom implementation for strings, IFormattables and Enumerables</summary>
		public string Format(string formatString, object value, IFormatProvider provider) 
		{
			//Initialize local variables
			string returnString = ObjectFormatter.S_FORMATSPECIFIER;
			string outputString = String.Empty;
			bool blChoose = false;
			bool blCustom = false;
			// prendo la classe del value
			System.Type type = value !=null? value.GetType() : null;

			// The assignments inside the condition only run when the preceding names fail to
			// match. This is why blCustom and blChoose stay false for "Value" and the other named
			// formats.
			if (formatString != null && 
				(formatString == "Value" ||
				formatString == "Value2" || 
				formatString == "Members" || 
				formatString == "Members2" ||
				(blCustom = formatString.StartsWith(".")) ||
				(blChoose = formatString.StartsWith("Choose(")))) 
			{
				switch (formatString) 
				{
					// This case is reached only for exactly ".ToString". Other dotted names go to
					// the default branch.
					case ".ToString":  //Invocazione di .NET
						if (value !=  null)
						{
							outputString = value.ToString();
						}
						else 
						{
							outputString = "null";
						}
						break;
					case "Value":			//FormattableType formatter
						if (value != null)
						{
							if (value is string || value is StringBuilder)
								returnString = "'{0}'";
							else
								returnString = String.Empty;
						}
						else 
						{
							returnString = "null";
						}

						if (value == null)
						{
							outputString = "null";
						}
						else if (value is IFormattable) 
						{
							// Here returnString is "" or "'{0}'". A string is never IFormattable,
							// so the quotes are not applied in practice.
							outputString = ((IFormattable)value).ToString(returnString, provider);
						}
						else 
						{
							outputString = value.ToString();
						}
						break;
					case "Value2":			//FormattableType formatter (IEnumerable)
						if (value != null)
						{
							if (value is string || value is StringBuilder)
								returnString = "'{0}'";
							else
								returnString = String.Empty;
						}
						else 
						{
							returnString = "null";
						}
						//no else!!

						if (value == null)
						{
							outputString = "null";
						}
						else if (value is IDictionary || value is ICollection)
						{
							StringBuilder l_strbldEnumerableLine = new StringBuilder();
							System.Collections.IEnumerable l_objEnumerable = value as System.Collections.IEnumerable;
							if (l_objEnumerable != null)
							{
								System.Collections.IEnumerator l_objEnumerator = null;
								try
								{
									l_objEnumerator = l_objEnumerable.GetEnumerator();
								}
								catch
								{
								}
								while( l_objEnumerator != null && l_objEnumerator.MoveNext())
								{
									object l_objCurrentItem = l_objEnumerator.Current;
									string l_strCurrentItemFormatted = string.Format(provider, "{0:Value}", l_objCurrentItem);
									// Commas inside an item become "|" so they cannot be confused
									// with the ", " separator between items.
									l_strCurrentItemFormatted = l_strCurrentItemFormatted.Replace(",", "|");
									l_strbldEnumerableLine.Append(l_strCurrentItemFormatted + ", ");
								}
							}
							// Drops the trailing ", " when at least one item was written.
							outputString = (l_strbldEnumerableLine.Length > 0) ? l_strbldEnumerableLine.Remove(l_strbldEnumerableLine.Length - 2, 2).ToString() : string.Empty;
						}
						else if (value is IFormattable) 
						{
							outputString = ((IFormattable)value).ToString(returnString, provider);
						}
						else 
						{
							outputString = value.ToString();
						}
						break;
					case "Members":			//ObjectType Formatter
						if (value != null)
						{
							if (value is IDictionary || value is ICollection)
							{
								StringBuilder l_strbldEnumerableLine = new StringBuilder();
								l_strbldEnumerableLine.Append("{Collection: ");
								System.Collections.IEnumerable l_objEnumerable = value as System.Collections.IEnumerable;
								if (l_objEnumerable != null)
								{
									System.Collections.IEnumerator l_objEnumerator = null;
									try
									{
										l_objEnumerator = l_objEnumerable.GetEnumerator();
									}
									catch
									{
									}
									while( l_objEnumerator != null && l_objEnumerator.MoveNext())
									{
										object l_objCurrentItem = l_objEnumerator.Current;
										string l_strCurrentItemFormatted = string.Format(provider, "{0:Value}", l_objCurrentItem);
										l_strbldEnumerableLine.Append(@"{'" + l_strCurrentItemFormatted + @"'}, ");
									}
								}
								// Length is never zero here because of the "{Collection: " prefix,
								// so an empty collection loses the last two characters of that
								// prefix.
								if (l_strbldEnumerableLine.Length > 0)
									l_strbldEnumerableLine.Remove(l_strbldEnumerableLine.Length - 2, 2);
								l_strbldEnumerableLine.Append("}");
								outputString = l_strbldEnumerableLine.ToString();
								break;
							}

							StringBuilder l_strbldObjectLine = new StringBuilder();
							l_strbldObjectLine.Append("{");
							l_strbldObjectLine.Append(type.Name);
							l_strbldObjectLine.Append(": ");

							PropertyInfo[] l_arrobjPropInfo = type.GetProperties();
							if (l_arrobjPropInfo.Length > 0)
							{
								l_strbldObjectLine.Append("Properties: ");
								foreach(PropertyInfo l_objPropInfo in l_arrobjPropInfo)
								{
									object l_objValue = null;
									try
									{
										l_objValue = l_objPropInfo.GetValue(value, null);
									}
									catch(System.Exception l_objException)
									{
										l_objValue = string.Format(@"#Exception '{0}' from '{1}': {2}#", l_objException.GetType().Name, l_objException.Source, l_objException.Message);
									}
									
									string l_strValue = string.Format(provider, "{0:Value}", l_objValue);
									l_strbldObjectLine.Append("{" + l_objPropInfo.Name + @"='" + l_strValue + @"'}, ");
								}
								
								// With no properties this check is skipped. When properties exist,
								// the trim removes their trailing ", ".
								if (l_strbldObjectLine.Length > 0)
									l_strbldObjectLine.Remove(l_strbldObjectLine.Length - 2, 2);
							}

							FieldInfo[] l_arrobjFldInfo = type.GetFields();
							if (l_arrobjFldInfo.Length > 0)
							{
								// The Fields group is appended directly after the properties
								// without a separator and is not closed before the final "}".
								l_strbldObjectLine.Append("{Fields: ");
								foreach(FieldInfo l_objFldInfo in l_arrobjFldInfo)
								{
									object l_objValue = null;
									try
									{
										l_objValue = l_objFldInfo.GetValue(value);
									}
									catch (System.Exception l_objException)
									{
										l_objValue = string.Format(@"#Exception '{0}' from '{1}': {2}#", l_objException.GetType().Name, l_objException.Source, l_objException.Message);
									}

									string l_strValue = string.Format(provider, "{0:Value}", l_objValue);
									l_strbldObjectLine.Append("{" + l_objFldInfo.Name + @"='" + l_strValue + @"'}, ");
								}

								if (l_strbldObjectLine.Length > 0)
									l_strbldObjectLine.Remove(l_strbldObjectLine.Length - 2, 2);
							}
							l_strbldObjectLine.Append("}");
							outputString = l_strbldObjectLine.ToString();
							break;
						}
						//no else!!
						outputString = "null";
						break;
					case "Members2":			//ObjectType formatter (IEnumerable)
						if (value == null)
						{
							outputString = "null";
							break;
						}
						// Primitives, strings and enums print as plain text rather than being
						// broken into members.
						if (type.IsPrimitive || value is string || type.IsEnum) 
						{
							outputString = value.ToString();
							break;
						}
						if (IsInProgress(value))
						{
							outputString = string.Format(provider, "{0:Value}", value);
							break;
						}
						if (value is IDictionary || value is ICollection)
						{
							StringBuilder l_strbldEnumerableLine = new StringBuilder();
							l_strbldEnumerableLine.Append("{Collection: ");
							System.Collections.IEnumerable l_objEnumerable = value as System.Collections.IEnumerable;
							if (l_objEnumerable != null)
							{
								System.Collections.IEnumerator l_objEnumerator = null;
								try
								{
									l_objEnumerator = l_objEnumerable.GetEnumerator();
								}
								catch
								{
								}
								while( l_objEnumerator != null && l_objEnumerator.MoveNext())
								{
									object l_objCurrentItem = l_objEnumerator.Current;
									// Items are formatted recursively with Members2. A collection
									// that contains itself recurses until the stack overflows.
									string l_strCurrentItemFormatted = string.Format(provider, "{0:Members2}", l_objCurrentItem);
									l_strbldEnumerableLine.Append(@"{'" + l_strCurrentItemFormatted + @"'}, ");
								}
							}
							if (l_strbldEnumerableLine.Length > 0)
								l_strbldEnumerableLine.Remove(l_strbldEnumerableLine.Length - 2, 2);
							l_strbldEnumerableLine.Append("}");
							outputString = l_strbldEnumerableLine.ToString();
							break;
						}
						//no else!!

						StringBuilder l_strbldObject2Line = new StringBuilder();
						l_strbldObject2Line.Append("{");
						l_strbldObject2Line.Append(type.Name);
						l_strbldObject2Line.Append(": ");

						PropertyInfo[] l_arrobjProp2Info = type.GetProperties();
						if (l_arrobjProp2Info.Length > 0)
						{
							l_strbldObject2Line.Append("Properties: ");
							foreach(PropertyInfo l_objPropInfo in l_arrobjProp2Info)
							{
								object l_objValue = null;
								try
								{
									l_objValue = l_objPropInfo.GetValue(value, null);
								}
								catch (System.Exception l_objException)
								{
									l_objValue = string.Format(@"#Exception '{0}' from '{1}': {2}#", l_objException.GetType().Name, l_objException.Source, l_objException.Message);
								}

								string l_strValue = string.Format(provider, "{0:Value}", l_objValue);
								l_strbldObject2Line.Append("{" + l_objPropInfo.Name + @"='" + l_strValue + @"'}, ");
							}
							if (l_strbldObject2Line.Length > 0)
								l_strbldObject2Line.Remove(l_strbldObject2Line.Length - 2, 2);
						}

						FieldInfo[] l_arrobjFld2Info = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
						if (l_arrobjFld2Info.Length > 0)
						{
							l_strbldObject2Line.Append("{Fields: ");
							foreach(FieldInfo l_objFldInfo in l_arrobjFld2Info)
							{
								object l_objValue = null;
								try
								{
									l_objValue = l_objFldInfo.GetValue(value);
								}
								catch(System.Exception l_objException)
								{
									l_objValue = string.Format(@"#Exception '{0}' from '{1}': {2}#", l_objException.GetType().Name, l_objException.Source, l_objException.Message);
								}

								// Fields recurse with Members2, whereas properties (formatted
								// above) are formatted only one level deep with Value.
								ms_MembersInProgress.Add(value);
								string l_strValue = string.Format(provider, "{0:Members2}", l_objValue);
								ms_MembersInProgress.RemoveAt(ms_MembersInProgress.Count - 1);
								l_strbldObject2Line.Append("{" + l_objFldInfo.Name + @"='" + l_strValue + @"'}, ");
							}
							if (l_strbldObject2Line.Length > 0)
								l_strbldObject2Line.Remove(l_strbldObject2Line.Length - 2, 2);
						}
						l_strbldObject2Line.Append("}");
						outputString = l_strbldObject2Line.ToString();
						break;
					default:
						if (blCustom)		//.{a-zA-Z_0-9}... 
						{
							object methodValue = null;
							// The text after the dot names the member, for example "{0:.Name}"
							// reads Name. The result is then formatted with Value2.
							string properties = formatString.Substring(1);
							
							if (value != null)
							{
								returnString = "{0:Value2}";
							}
							else 
							{
								returnString = "null";
							}
							
							if (value != null)
							{
								methodValue = this.InvokeOptimized(value, properties);
							}

							outputString = string.Format(provider, returnString, methodValue);
						}
						else if (blChoose)	//Choose Operator: Choose(expression, str1, str2, ...)
						{
							// Choose uses the value as a zero-based index into the comma-separated
							// list. For example, 1 with "Choose(a,b,c)" gives "b". Substring(7,
							// Length-8) removes "Choose(" and the closing ")". An index out of
							// range throws.
							int l_intExpressionValue = System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
							string[] l_strArray = formatString.Substring(7, formatString.Length - 8).Split(',');
							outputString = l_strArray[l_intExpressionValue];
						}
						break;
				}
			}
			else 
			{
				//formatString == null || !(value is IFormattable)

				if (formatString == null) 
				{
					returnString = String.Empty;
				}
				// Non-IFormattable values ignore formatString. A null value is formatted as an
				// empty string.
				if (value != null && ! (value is IFormattable))
				{
					outputString = value.ToString();
				}
				else 
				{
					returnString = returnString.Replace(ObjectFormatter.S_FORMATSTRING_PLACEHOLDER, formatString);
					if (value is IFormattable) 
					{
						outputString = ((IFormattable)value).ToString(formatString, provider);
					}
					else 
					{
						outputString = String.Empty; //value == null
					}
				}
			}

			// Escapes line breaks so that each formatted value stays on one trace line.
			outputString = outputString.Replace("\n", "\\n");
			return (outputString.Replace("\r", "\\r"));
		}
		#endregion //ICustomFormatter members
	}
}
