/*
 * Holds one serializable movement or rate row as settable properties, plus a placeholder flag, a
 * hashtable of extra values and a key built from the row's class and id. Beyond the constructor's
 * item class, nothing is checked or computed.
 */
using System;
namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Oggetto usato nel ritorno delle query su MovementExcludeQry di tipo PlaceHolder.
	/// </summary>
	[Serializable]
	public class MovementExclude:MovementExcludeFieldsComplete, IStatus, IExtendedProps
	{
		/// <summary>
		/// Tipo del movimento oggetto di questa classe
		/// </summary>
		public enum ItemClassEnum {	movement=0,rate};
		
		#region Parameters
		protected ItemClassEnum _itemClass;
		protected int _id;
		private string _itemType;
		private string _itemTypeDetail;
		private string _description;
		private decimal _total;
		private DateTime _date;
		private StatusEnum _status=StatusEnum.undefined;
		private string _customerSubjectTypeAndCode;
		private string _customerDescription;
		//if the row is a place holder
		private bool _placeHolder=false;
		//properties
		private System.Collections.Hashtable _extprops=new System.Collections.Hashtable();
		/// <summary>
		/// Key name for use with the ExtendedProperties table.
		/// </summary>
		public const string EXTPROP_MOVEMENTDETAIL="movementDetail";
		#endregion

		/// <summary>
		/// Only the item class is set here. The other fields keep their defaults until assigned: id
		/// 0, null strings, total 0, DateTime.MinValue, status undefined, placeholder false.
		/// </summary>
		public MovementExclude(ItemClassEnum itemType)
		{
			_itemClass=itemType;
		}
		public ItemClassEnum ItemClass
		{
			set{_itemClass=value;}
			get{return _itemClass;}
		}
		public int Id
		{
			set{_id=value;}
			get{return _id;}
		}
		public string ItemType
		{
			set{_itemType=value;}
			get{return _itemType;}
		}
		public string ItemTypeDetail
		{
			set{_itemTypeDetail=value;}
			get{return _itemTypeDetail;}
		}
		public string Description
		{
			set{_description=value;}
			get{return _description;}
		}
		public decimal Total
		{
			set{_total=value;}
			get{return _total;}
		}
		public DateTime ItemDate
		{
			set{_date=value;}
			get{return _date;}
		}
		public StatusEnum Status
		{
			set{_status=value;}
			get{return _status;}
		}
		public string CustomerSubjectTypeAndCode
		{
			set{_customerSubjectTypeAndCode=value;}
			get{return _customerSubjectTypeAndCode;}
		}
		public string CustomerDescription
		{
			set{_customerDescription=value;}
			get{return _customerDescription;}
		}
		public bool PlaceHolder
		{
			set{_placeHolder=value;}
			get{return _placeHolder;}
		}
		/// <summary>
		/// A new key is built on every read from the current class and id. It is not cached, so
		/// changing ItemClass or Id changes every key read afterwards.
		/// </summary>
		public MovementExcludeKey PlaceholderKey
		{
			get{return new MovementExcludeKey(_itemClass,_id);}
		}
		/// <summary>
		/// There is no setter. Callers add and remove entries on the single table created with the
		/// instance.
		/// </summary>
		public System.Collections.Hashtable ExtendedProperties
		{
			get{return _extprops;}
		}
	}

}
