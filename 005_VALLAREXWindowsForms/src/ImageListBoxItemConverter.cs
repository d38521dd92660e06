using System;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.ComponentModel;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Converter for ImageListBoxItem, which allows converting to an instance descriptor.
	/// </summary>
	public class ImageListBoxItemConverter: ExpandableObjectConverter
	{
		/// <summary>
		/// Overridden. See <see cref="System.ComponentModel.TypeConverter.CanConvertTo"/> for more info.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext pContext, Type pDestinationType)
		{
			// Reporting InstanceDescriptor support lets the designer generate a constructor call
			// for each item.
			if (pDestinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(pContext, pDestinationType);
		}

		/// <summary>
		/// Overridden. See <see cref="System.ComponentModel.TypeConverter.ConvertTo"/> for more info.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue, Type pDestinationType)
		{
			if (pDestinationType == typeof(InstanceDescriptor))
			{
				// Needs the (string, int) constructor. If that signature changes, GetConstructor
				// returns null.
				ConstructorInfo constructor = typeof(ImageListBoxItem).GetConstructor(new Type[] {typeof(string), typeof(int)});
				ImageListBoxItem item = (ImageListBoxItem)pValue;
				// true marks the descriptor complete, so no further property assignments are
				// generated.
				return new InstanceDescriptor(constructor, new object[] {item.Text, item.ImageIndex}, true);
			}
			return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
		}


	}
}
