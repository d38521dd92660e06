using System;


namespace VALLAREX.SIO.Client.Input
{
	/// <summary>
	/// Descriptor for a function key: whether it is enabled, its key string and an optional key
	/// descriptor.
	/// </summary>
	public class Function
	{
		private Boolean _enabled = true;
		private String _key = "";
		private SIOKeyDescriptor _SIOKey;


		/// <summary>
		/// Constructor for Function structure. (Used by standard Keys)
		/// </summary>
		public Function()
		{
			// Standard keys start disabled, while the field initializer's default is enabled.
			_enabled = false;
			_key = "";
			_SIOKey = null;
		}


		/// <summary>
		/// Constructor for Function structure. (Used by user defined (extended) Keys)
		/// </summary>
		public Function(string pKey, Boolean pEnabled)
		{
			// Extended keys carry their own key string and enabled state; the descriptor starts
			// null and is set through SIOKey.
			_enabled = pEnabled;
			_key = pKey;
			_SIOKey = null;
		}


		/// <summary>
		/// Read write property for enabled field
		/// </summary>
		public Boolean Enabled
		{
			get{return _enabled;}
			set{_enabled = value;}
		}


		/// <summary>
		/// Read write property for Key field
		/// </summary>
		public String Key
		{
			get{return _key;}
			set{_key = value;}
		}


		/// <summary>
		/// Read write property for SIOKey field
		/// </summary>
		public SIOKeyDescriptor SIOKey
		{
			get{return _SIOKey;}
			set{_SIOKey = value;}
		}


	}
}
