/*
 * Serializable bag of global preferences and capabilities: protection mode, favourite web pages,
 * home page section flags, bar item settings, per-field DataItemAttributes constraints,
 * synchronization options and a language for unlogged contexts. The companion classes hold the
 * nested pieces: four web page strings with a Clone, a Hashtable of bar items, and a
 * visible/enabled pair for one bar item that is fixed once built. The web page list, bar manager,
 * synchronization settings and the three data item attribute objects are created with the
 * instance, so a new object never has them null.
 */
using System;
using System.Collections;
using System.Security;

namespace VALLAREX.Cosmo.Interop.Plugins.DataManager
{
	/// <summary>
	/// Summary description for WKStudioPreferencesAncCapabilitiesSettings.
	/// </summary>
	[System.Serializable]
	public class WKGlobalPreferencesAndCapabilitiesSettings
	{
		#region ========= Public and internal members =========
		#region ========= Data items members =========
		/// <summary>
		/// Constraints for one field: a maximum length plus Visible and Updatable flags, both true
		/// by default.
		/// </summary>
		[System.Serializable]
		public class DataItemAttributes
		{
			#region ========= Public properties and members =========
			/// <summary>
			/// If minus one no MaxLength constraint, 0 could be used for behing able to set an empty NULL value within the database ?????
			/// </summary>
			public int? MaxLength
			{
				// A stored -1 or 0 both read back as null, so only a positive length is reported.
				// For example, setting 0 stores 0, but MaxLength then returns null.
				get { return GetValue(_maxLength); }
				// Null and negative inputs are stored as -1, while 0 and positive values are kept.
				// For example, -5 stores -1 and 20 stores 20.
				set { _maxLength = SetValue(value); }

			}
			#endregion ========= Public members =========
			
			#region ========= Private members =========
			// Remarks:
			//	Minus one no MaxLength constraint,
			//	0 could be used for behing able to set an empty NULL value within the database ?????
			private int _maxLength = -1;
			#endregion

			#region ========= Constructors =========

			public DataItemAttributes()
			{
				this.MaxLength = null;
				this.Visible = true;
				this.Updatable = true;
			}
			/// <summary>
			/// Field initializers run first, then Initialize overwrites all three values from the
			/// source, which must not be null.
			/// </summary>
			public DataItemAttributes(DataItemAttributes pFieldAttribute)
			{
				Initialize(pFieldAttribute);
			}

			#endregion
			
			public void Initialize(DataItemAttributes pFieldAttribute)
			{
				// Copying through the properties normalises the length. A source holding 0 reads
				// as null, so the copy stores -1.
				this.MaxLength = pFieldAttribute.MaxLength;
				this.Visible = pFieldAttribute.Visible;
				this.Updatable = pFieldAttribute.Updatable;
			}

			private int? GetValue(int pValue)
			{
				return (pValue > 0) ? (int?)pValue : null;
			}

			private int SetValue(int? pValue)
			{
				return (pValue.HasValue && pValue.Value >= 0) ? pValue.Value : -1;
			}
			
			

			public bool Visible = true;
			public bool Updatable = true;
		}
		#endregion ========= Data items members =========

		public WKProtectionMode ProtectionMode
		{
			get { return m_ProtectionMode; }
			set { m_ProtectionMode = value; }
		}

		public WKFavouriteWebPageList FavouriteWebPages
		{
			get{ return favouriteWebPages; }
			set{ favouriteWebPages = value; }
		}

		#region Nuovo Pannello Home Page
		public bool ShowHomePageSectionATabProcess
		{
			get{ return showHomePageSectionATabProcess; }
			set{ showHomePageSectionATabProcess = value; }
		}

		public bool ShowHomePageSectionBTabWeb
		{
			get{ return showHomePageSectionBTabWeb; }
			set{ showHomePageSectionBTabWeb = value; }
		}

		public bool ShowHomePageSectionDTabGallevex
		{
			get{ return showHomePageSectionDTabGallevex; }
			set{ showHomePageSectionDTabGallevex = value; }
		}

		public WKHomePageSections ShowHomePageSections
		{
			get{ return showHomePageSections; }
			set{ showHomePageSections = value; }
		}
		#endregion

		/// <summary>
		/// Get-only, so the same WKBarManagerSettings instance lasts for the object's lifetime, and
		/// callers change its table in place.
		/// </summary>
		public WKBarManagerSettings BarManager
		{
			get { return barManager; }
		}

		/// <summary>
		/// Each DataItem property is get-only and returns the instance created with this object, so
		/// callers edit that DataItemAttributes directly.
		/// </summary>
		public WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes DataItemAddressPlaceType
		{
			get { return _dataItemAddressPlaceType; }
		}
		private WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes _dataItemAddressPlaceType = new WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes();

		public WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes DataItemAddressDescription
		{
			get { return _dataItemAddressDescription; }
		}
		private WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes _dataItemAddressDescription = new WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes();

		public WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes DataItemCustomerCode
		{
			get { return _dataItemCustomerCode; }
		}
		private WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes _dataItemCustomerCode = new WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes();

		public WKSyncronizationSettings SyncronizationSettings = new WKSyncronizationSettings();

		public string PreferredLanguageInUnloggedContext;
		public bool CanHandleMoreThenOneStudio = false;			//	Is the client able to manage more than one studio ?
		#endregion ========= Public and internal members =========

		#region ========= Private members =========
		// ********* New for Home Page ***********
		private bool showHomePageSectionATabProcess		= false;
		private bool showHomePageSectionBTabWeb			= false;
		private bool showHomePageSectionDTabGallevex		= false;
		private WKHomePageSections showHomePageSections;

		private WKFavouriteWebPageList favouriteWebPages = new WKFavouriteWebPageList();

		private WKBarManagerSettings barManager	= new WKBarManagerSettings();

		// ***************************************************
		private WKProtectionMode m_ProtectionMode;
	  #endregion
	}

	[System.Serializable ]
	public class WKFavouriteWebPageList
	{
		public string ProductNewsPage
		{
			get { return productNewsPage; }
			set { productNewsPage = value; }
		}
		public string HomePage
		{
			get { return homePage; }
			set { homePage = value; }
		}
		public string HelpDesk
		{
			get { return helpDesk; }
			set { helpDesk = value; }
		}
		public string TeleAssistence
		{
			get { return teleAssistence; }
			set { teleAssistence = value; }
		}

		/// <summary>
		/// Field-by-field copy of the four strings. Since strings are immutable, the clone is
		/// independent of the original.
		/// </summary>
		public WKFavouriteWebPageList Clone()
		{
			WKFavouriteWebPageList clone = new WKFavouriteWebPageList();
			clone.ProductNewsPage	= this.ProductNewsPage;
			clone.HomePage			= this.HomePage;
			clone.HelpDesk			= this.HelpDesk;
			clone.TeleAssistence	= this.TeleAssistence;

			return clone;
		}
		
		#region ========= Private members =========

		/// <summary>
		/// These start empty rather than null, so a new list and its clones hold no null pages
		/// unless one is set.
		/// </summary>
		private	string productNewsPage	= string.Empty;
		private	string homePage			= string.Empty;
		private	string helpDesk			= string.Empty;
		private	string teleAssistence	= string.Empty;
		#endregion
	}

	[System.Serializable]
	public class WKBarManagerSettings
	{
		/// <summary>
		/// The Hashtable itself is exposed, so entries are added and removed on it directly. Keys
		/// and values are untyped.
		/// </summary>
		public Hashtable BarItems
		{
			get { return barItems; }
		}

		#region ========= Private members =========
		private Hashtable barItems = new Hashtable();
		#endregion ========= Private members =========
	}

	[System.Serializable]
	public class WKBarItemSettings
	{
		#region ============= Constructors =============
		/// <summary>
		/// The arguments overwrite the true initializers, and no setter exists, so both values are
		/// fixed from here on.
		/// </summary>
		public WKBarItemSettings(bool visible, bool enabled) 
		{
			this.enabled= enabled;
			this.visible = visible;
		}
		#endregion

		#region ============= Public Members =============
		public bool Enabled
		{
			get { return enabled; }
		}

		public bool Visible
		{
			get { return visible; }
		}
		#endregion

		#region ============= Private Members =============
		private bool enabled = true;
		private bool visible = true;
		#endregion
	}
}
