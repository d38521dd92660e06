using System;
using System.Reflection;

namespace VALLAREX.Utils
{
	/// <summary> TypeHelper è una classe di utility che permette di ottenere informazioni e
	///  invocazioni su .NET Types </summary> 
	public sealed class TypeHelper
	{
		private TypeHelper()
		{
			//Classe statica con soli metodi statici
		}

		/// <summary>
		/// Tries a public property, then a public field, then a public parameterless method with
		/// the given name. Null is returned for a null value or when no member matches. Overloaded
		/// property names make GetProperty throw AmbiguousMatchException.
		/// </summary>
		public static object InvokeAny(object value, string name) 
		{
			if (value == null)
				return null;
			
			//ritorna un valore membro di un oggetto rappresentato da value, il membro è 
			//identificato da name. Il valore membro può essere un property,
			//un field o il risultato invocato di un memberfunction.
			object returnValue = null;
			Type type = value.GetType();

			PropertyInfo propertyInfo = null;
			FieldInfo fieldInfo = null;
			MethodInfo methodInfo = null;
			// Passing EmptyTypes restricts the lookup to non-indexed properties.
			propertyInfo = type.GetProperty(name, System.Type.EmptyTypes);
			if (propertyInfo != null)
			{
				returnValue = propertyInfo.GetValue(value, null);
			}
			if (propertyInfo == null)
			{
				fieldInfo = type.GetField(name);
				if (fieldInfo != null)
				{
					returnValue = fieldInfo.GetValue(value);
				}
			}
			if (propertyInfo == null && fieldInfo == null)
			{
				methodInfo = type.GetMethod(name, System.Type.EmptyTypes);
				if (methodInfo != null)
				{
					returnValue = methodInfo.Invoke(value, null);
				}
			}
			
			return returnValue;
		}
	}
}
