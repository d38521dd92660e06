using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Represents an item in an ImageListBox control.
	/// </summary>
	[Serializable]
	[DesignTimeVisible(false)]
	[TypeConverter(typeof(ImageListBoxItemConverter))]
	[ToolboxItem(false)]
	[DefaultProperty("Text")]
	public class ImageListBoxItem: ICloneable, ISerializable
	{

		#region Properties

		/// <summary>
		/// Stays -1 until code in this assembly assigns it; Index gives read-only access from
		/// outside.
		/// </summary>
		internal int _itemIndex = -1;
		/// <summary>
		/// Specifies the position of this item in the list control.
		/// </summary>
		[Browsable(false)]
		public int Index
		{
			get
			{
				return _itemIndex;
			}
		}


		/// <summary>
		/// Hidden, because the designer recreates the whole item through the converter's
		/// constructor call instead of setting this property.
		/// </summary>
		private string _text;
		/// <summary>
		/// Specifies the text of this item in the list control.
		/// </summary>
		[Localizable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Text
		{
			get
			{
				return this._text;
			}
			set
			{
				this._text = value;
			}
		}


		/// <summary>
		/// Never serialized or cloned, so it stays null on items made by deserialization or Clone.
		/// </summary>
		internal ImageList _imageList;
		/// <summary>
		/// Returns a reference to the image list that will stock the images for an ItemBox.
		/// </summary>
		[Browsable(false)]
		public ImageList ImageList
		{
			get
			{
				return _imageList;
			}
		}


		/// <summary>
		/// -1 means no image. DefaultValue(-1) must match this initial value for the designer to
		/// treat -1 as the default.
		/// </summary>
		private int _imageIndex = -1;
		/// <summary>
		/// Specifies the position of the image for this item in the image list.
		/// </summary>
		[Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
		[Localizable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(-1)]
		[TypeConverter("System.Windows.Forms.ImageIndexConverter")]
		public int ImageIndex
		{
			get
			{
				return this._imageIndex;
			}
			set
			{
				this._imageIndex = value;
			}
		}


		#endregion

		#region Constructors/Destructors


		/// <summary>
		/// Intializes a new instance of the <see cref="ImageListBoxItem"/> object.
		/// </summary>
		/// <param name="pText">A string representing the text of the item that needs to be displayed in the list box.</param>
		/// <param name="pImageIndex">An int specifying the index in image list for this item's image.</param>
		public ImageListBoxItem(string pText, int pImageIndex)
		{
			this._text = pText;
			this._imageIndex = pImageIndex;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageListBoxItem"/> object.
		/// </summary>
		/// <param name="pText">A string representing the text of the item that needs to be displayed in the list box.</param>
		public ImageListBoxItem(string pText)
			: this(pText, -1)
		{
		}

		/// <summary>
		/// Intializes a new instance of the <see cref="ImageListBoxItem"/> object.
		/// </summary>
		public ImageListBoxItem()
			: this(String.Empty, -1)
		{
		}

		/// <summary>
		/// Serialization constructor
		/// </summary>
		/// <param name="pInfo">The serialized data.</param>
		/// <param name="pContext">The source of the serialized data.</param>
		public ImageListBoxItem(SerializationInfo pInfo, StreamingContext pContext)
		{
			// The key names must match those written in GetObjectData. Index is not stored, so it
			// stays -1 here.
			_text = (string)pInfo.GetValue("Text", typeof(string));
			_imageIndex = (int)pInfo.GetValue("ImageIndex", typeof(int));
		}


		#endregion

		#region Public Methods/Events/Inherited Members

		/// <summary>
		/// Implements ICloneable.Clone to support cloning for <see cref="ImageListBoxItem"/>.
		/// </summary>
		/// <returns>A <see cref="ImageListBoxItem"/>.</returns>
		public object Clone()
		{
			// Copies only text and image index. The clone has Index -1 and no image list.
			ImageListBoxItem item = new ImageListBoxItem(_text, _imageIndex);
			return item;
		}

		/// <summary>
		/// Populates a SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		/// <param name="pInfo">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
		/// <param name="pContext">The destination (see <see cref="System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
		public void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
		{
			// Only these two values are written. Renaming a key breaks reading back existing data.
			pInfo.AddValue("Text", _text);
			pInfo.AddValue("ImageIndex", _imageIndex);
		}


		/// <summary>
		/// Displays Text
		/// </summary>
		public override string ToString()
		{
			// A null text concatenates as empty, giving "ImgListItem {}". Text "Apple" gives
			// "ImgListItem {Apple}".
			return "ImgListItem {" + this._text + "}";
		}


		#endregion
	}
}
