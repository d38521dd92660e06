namespace VALLAREX.Windows.Forms
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Drawing.Design;
	using System.Collections;

	/// <summary>
	/// Extends the standard ListBox; using internally a standard ListBox is a bad design because it is not a real standard Control...
	/// </summary>
	[DefaultProperty("Items"),
	DefaultEvent("SelectedIndexChanged")]
	public class ImageListBox : ListBox
	{
		//table of images used by the ListBox
		ImageList	_imageList;
		/// <summary>
		/// Facade over base.Items, which holds the ImageListBoxItem objects themselves; every
		/// operation on it is routed through the private methods below.
		/// </summary>
		ItemCollection	_items;

		/// <summary>
		/// Constructor
		/// </summary>
		public ImageListBox() : base()
		{
			//we need to force general settings for the Listbox
			base.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			// The collection keeps no storage of its own, so it only needs this control to forward
			// to.
			_items = new ItemCollection( this );
		}

		/// <summary>
		/// Browsable property to make sure we are seting a fixed draw mode 
		/// </summary>
		[Browsable(false)]
		public override System.Windows.Forms.DrawMode DrawMode
		{
			// The override has only a getter, so DrawMode cannot be set from outside and stays
			// OwnerDrawFixed as the constructor sets it; OnDrawItem relies on that.
			get{	return base.DrawMode;	}
		}

		/// <summary>
		/// a collection of our items in the ListBox
		/// </summary>
		[
		Category ( "Behavior" ),
		Description ( "The items in the list box" ),
		Localizable ( true ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
		MergableProperty ( false )
		]
		public new ItemCollection Items
		{
			get{	return _items;	}
		}

		/// <summary>
		/// get the current ImageList object used to retrieve images for this control
		/// </summary>
		[
		Category("Appearance"),
		DefaultValue(null),
		Description("The ImageList control from which this list box takes the images")
		]
		public ImageList ImageList
		{
			get
			{ 
				return _imageList;
			}
			set
			{ 
				_imageList = value;
				//propagate the new imagelist
				for ( int i=0; i<_items.Count; i++ )
				{
					// Each item keeps its own reference to the image list, so replacing the list
					// must update every existing item as well, not just the field.
					_items[i]._imageList = _imageList;
				}

				//ensure the list is redrawn (it could be pretty heavy on long lists)
				this.Invalidate (); 
			}
		}

		/// <summary>
		/// draw one item in the ListBox
		/// </summary>
		/// <param name="pArgs">the object holding all data on the object to draw (item index, rectangle,...)</param>
		protected override void OnDrawItem ( DrawItemEventArgs pArgs )
		{
			//in all cases draw the background of the cell as the base class
			pArgs.DrawBackground ();

			//for now, rectangles for focus are drawn in the middle we would like them to encompass only the text zone
			pArgs.DrawFocusRectangle ();

			//for each item, first draw icon and then text next to it
			Rectangle	lRect = pArgs.Bounds;

			//check that we don't have a non-existent item
			if ( pArgs.Index >= 0 && pArgs.Index < base.Items.Count )
			{
				// This cast assumes that every entry in base.Items is an ImageListBoxItem, which
				// holds while items are added only through ItemCollection.
				ImageListBoxItem	lItem = ( ImageListBoxItem ) base.Items[pArgs.Index];
			
				//here offset text because of image
				int		lOffset = 0;

				//if we have an imagelist, check for our selected icon index validity
				if ( _imageList != null )
				{
					//if we have an invalid index (that is we don't draw one ;), then check that the imagelist has enough images
					if ( lItem.ImageIndex != -1 && lItem.ImageIndex < _imageList.Images.Count )
					{
						//finally... draw the icon !
						_imageList.Draw ( pArgs.Graphics, lRect.Left, lRect.Top, lItem.ImageIndex );
					}

					//update the offset
					//(we kind or force here the font to be the same for all items in the LB... some might nice to have a different font...)
					lOffset += _imageList.ImageSize.Width;
				}
				
				//finally draw the text, respecting that we can have an image next to it
				pArgs.Graphics.DrawString ( lItem.Text, pArgs.Font, new SolidBrush ( pArgs.ForeColor ), lRect.Left + lOffset, lRect.Top );
			}

			//if some method /delegate subscribed to the event, call it as well
			base.OnDrawItem (pArgs);
		}

		/// <summary>
		/// add a new item at the specified position
		/// </summary>
		/// <param name="pIndex">the index of the item</param>
		/// <param name="pItem">an ImageListBoxItem object</param>
		private int AddItem ( int pIndex, ImageListBoxItem pItem )
		{
			//update our params of this valid item object
			pItem._imageList = _imageList;

			// Insert shifts the item at pIndex and the ones after it down by one rather than
			// replacing any of them.
			base.Items.Insert ( pIndex, pItem );
			// The new item and the ones it shifted take their positions.
			RenumberItems ( pIndex );

			return pIndex;
		}

		/// <summary>
		/// give each item from the given position on its current position, after an insert or a removal
		/// </summary>
		/// <param name="pFrom">the first position that changed</param>
		private void RenumberItems ( int pFrom )
		{
			for ( int i=pFrom; i<base.Items.Count; i++ )
				( ( ImageListBoxItem ) base.Items[i] )._itemIndex = i;
		}

		/// <summary>
		/// retrieve a given item in our collection
		/// </summary>
		/// <param name="pIndex">the index of the item to retrieve</param>
		/// <returns>the object that was found</returns>
		private ImageListBoxItem GetItem ( int pIndex )
		{
			return (ImageListBoxItem) base.Items[pIndex];
		}

		/// <summary>
		/// return an enumerator on this object
		/// </summary>
		/// <returns>a new enumerator object</returns>
		private IEnumerator GetEnumerator ()
		{
			return base.Items.GetEnumerator ();
		}

		/// <summary>
		/// remove an item from the listbox
		/// </summary>
		/// <param name="pItem">the item to remove</param>
		private void RemoveItem ( ImageListBoxItem pItem )
		{
			base.Items.Remove ( pItem );
			RenumberItems ( 0 );
		}

		//remove an item at the given index
		private void RemoveItemAt ( int pIndex )
		{
			base.Items.RemoveAt ( pIndex );
			RenumberItems ( pIndex );
		}

		/// <summary>
		/// remove all items cleanly
		/// </summary>
		private void ClearCollection ()
		{
			base.Items.Clear ();
		}

		/// <summary>
		/// indicate if the given item is contained in the listbox
		/// </summary>
		/// <param name="pItem">the object to find</param>
		/// <returns>true/false</returns>
		private bool ContainsItem ( ImageListBoxItem pItem )
		{
			return base.Items.Contains ( pItem );
		}

		/// <summary>
		/// return the location of the given item in the ListBox; warning, this value is a position
		/// not anything contained in the item itself
		/// </summary>
		/// <param name="pItem">the oject to find</param>
		/// <returns>index in the collection</returns>
		private int IndexOfItem ( ImageListBoxItem pItem )
		{
			return base.Items.IndexOf ( pItem );
		}

		/// <summary>
		/// find the number of items in the collection
		/// </summary>
		/// <returns>an int value : the number of items</returns>
		private int CountItems ()
		{
			return base.Items.Count;
		}

		/// <summary>
		/// provide a collection class to hold all image listbox items
		/// </summary>
		public class ItemCollection : IList
		{
			//a parent to call for each function (ListBox by default)
			ImageListBox _parent;

			/// <summary>
			/// Constructor for a new item in a collection
			/// </summary>
			/// <param name="pParent"></param>
			public ItemCollection ( ImageListBox pParent )
			{
				_parent = pParent;
			}

			/// <summary>
			/// The setter removes the entry at the index and inserts the new one there, so
			/// assigning items[2] = x replaces the old entry and Count stays the same.
			/// </summary>
			public ImageListBoxItem this [int pIndex]
			{
				get{	return _parent.GetItem ( pIndex );	}
				set{	_parent.RemoveItemAt ( pIndex ); _parent.AddItem ( pIndex, value );	}
			}

			/// <summary>
			/// number of items in the collection
			/// </summary>
			public int Count
			{
				get{ return _parent.CountItems ();	}
			}

			/// <summary>
			/// add a new item (at the end); will not check for doublons !
			/// </summary>
			/// <param name="pItem">a new image to add in the collection</param>
			public int Add ( ImageListBoxItem pItem )
			{
				// Count is read before the insert, so with 3 items the new item goes to position
				// 3, the end. Duplicates are not checked.
				return _parent.AddItem ( Count, pItem );
			}

			/// <summary>
			/// add a whole set of items at once
			/// </summary>
			/// <param name="pItems">an Array of items (of type ImageListBoxItem)</param>
			public void AddRange ( ImageListBoxItem[] pItems )
			{
				//we need to parse all objects
				//unfortunately this method doesn't have the same signature for each object, hence no way to combine
				//them in smaller ones
				IEnumerator		lEnumerator = pItems.GetEnumerator ();
				while ( lEnumerator.MoveNext () )
				{
					// Count is read again on each pass, so the items are appended in array order.
					// A null array throws before anything is added. An element that is not an
					// ImageListBoxItem throws at the cast, and the items before it stay added.
					_parent.AddItem ( Count, (ImageListBoxItem) lEnumerator.Current );
				}
			}

			/// <summary>
			/// insert an item in the collection at the given location
			/// </summary>
			/// <param name="pIndex">an index</param>
			/// <param name="pItem">an Objet of type ImageListBoxItem </param>
			public void Insert (  int pIndex, ImageListBoxItem pItem )
			{
				_parent.AddItem ( pIndex, pItem );
			}

			/// <summary>
			/// remove an item at the specified position
			/// </summary>
			/// <param name="pIndex">the index of the item to remove</param>
			public void RemoveAt ( int pIndex )
			{
				_parent.RemoveItemAt ( pIndex );
			}

			/// <summary>
			/// remove the specified item from the list
			/// </summary>
			/// <param name="pItem"></param>
			public void Remove ( ImageListBoxItem pItem )
			{
				_parent.RemoveItem ( pItem );
			}

			/// <summary>
			/// indicate if the given item is contained in the collection
			/// </summary>
			/// <param name="pItem">an ImageListBoxItem object to find</param>
			/// <returns>true/false</returns>
			public bool Contains ( ImageListBoxItem pItem )
			{
				return _parent.ContainsItem ( pItem );
			}

			/// <summary>
			/// return the index of the given object in the list
			/// </summary> 
			/// <param name="pItem">the object to find</param>
			/// <returns>index of the object in the collection if found, else -1</returns>
			public int IndexOf ( ImageListBoxItem pItem )
			{
				return _parent.IndexOfItem ( pItem );
			}

			/// <summary>
			/// clear all items of the collection
			/// </summary>
			public void Clear ()
			{
				_parent.ClearCollection ();
			}

			/// <summary>
			/// return an Enumerator to handle all objects of this collection
			/// </summary>
			/// <returns>an IEnumerator object</returns>
			public IEnumerator GetEnumerator ()
			{
				return _parent.GetEnumerator ();
			}

			//--------------------------------
			//from here on, these are IList methods that must be implemented; as usual, we are duplicating
			//them from the class that would have been here first, else, well have some code to write...
			//--------------------------------

			//get or set the imagelistboxitem at the given index
			object IList.this[int pIndex] 
			{
				get { return this[pIndex]; }
				// This takes the same path as the typed indexer, so it replaces the item at the
				// index. A value of another type throws InvalidCastException.
				set { this[pIndex] = (ImageListBoxItem)value; }
			}

			//indicate if the list is read only : always returns false
			bool IList.IsReadOnly 
			{
				get { return false; }
			}

			//indicate if the list is of fixed size : always returns false
			bool IList.IsFixedSize 
			{
				get { return false; }
			}

			/// <summary>
			/// The non-generic IList members cast their argument, so passing an object that is not
			/// an ImageListBoxItem throws InvalidCastException instead of returning false or -1.
			/// </summary>
			int IList.Add(object pItem) 
			{
				return Add((ImageListBoxItem)pItem);
			}

			void IList.Insert(int pIndex, object pItem) 
			{
				Insert(pIndex, (ImageListBoxItem)pItem);
			}

			void IList.RemoveAt(int pIndex) 
			{
				RemoveAt(pIndex);
			}

			void IList.Remove(object pItem) 
			{
				Remove((ImageListBoxItem)pItem);
			}

			bool IList.Contains(object pItem) 
			{
				return Contains((ImageListBoxItem)pItem);
			}

			int IList.IndexOf(object pItem) 
			{
				return IndexOf((ImageListBoxItem)pItem);
			}

			//clear all items in this collection
			void IList.Clear() 
			{
				Clear();
			}

			//pIndex: The zero-based relative index in array at which the element is to be copied.

			void ICollection.CopyTo(Array pArray, int pIndex) 
			{
				// Elements are written from pIndex onward. If the array is too short, SetValue
				// throws after the earlier elements have already been copied.
				IEnumerator lEnumerator = this.GetEnumerator();

				while (lEnumerator.MoveNext()) 
				{
					pArray.SetValue(lEnumerator.Current, pIndex++);
				}
			}
			//-------------------
			//end of IList implementation
			//-------------------

			//is synchronized: always returns false
			bool ICollection.IsSynchronized 
			{
				get { return false; }
			}

			//the object used to synchronize access to this collection
			object ICollection.SyncRoot 
			{
				// The collection returns itself as the sync root, and IsSynchronized is false, so
				// callers that need thread safety must lock on this object themselves.
				get { return this; }
			}
		}
	}
}
