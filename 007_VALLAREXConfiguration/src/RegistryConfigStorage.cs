/*
 * Implements IConfigStorage on the Windows registry. A key opened for writing at construction acts
 * as the root, sections are its subkeys, and keys are named values inside them. A null or empty
 * section name means the root key itself. The constructor, the section methods and the two- and
 * three-argument key methods wrap failures in ConfigurationException with the original as inner
 * exception. The defaulted GetKey turns those into the default value, and SetKey with
 * pCreateSection retries once after creating the section.
 */
using System;
using Microsoft.Win32;

namespace VALLAREX.Configuration
{
	/// <summary>
	/// Questa classe gestisce i dati di configurazione nelle chiavi di registro.
	/// </summary>
    public class RegistryConfigStorage:IConfigStorage
	{

		#region vars and enums

		/// <summary>
		/// Mapped one-to-one onto the static Registry hive fields in the constructor.
		/// </summary>
		public enum RegistryBaseKey
		{
			ClassesRoot,
			CurrentConfig,
			CurrentUser,
			DynData,
			LocalMachine,
			PerformanceData,
			Users
		};

		#endregion

		#region private vars

		private RegistryKey _currentBaseKey;
		private RegistryKey _currentKey;
		
		#endregion

		#region dispose
		public void Dispose() 
		{
			GC.SuppressFinalize(this);
		}
		#endregion

		#region constructor
		public RegistryConfigStorage(RegistryBaseKey pBaseKey, string pKeyPathName)
		{
			try
			{
				switch (pBaseKey)
				{
					case RegistryConfigStorage.RegistryBaseKey.ClassesRoot:
						this._currentBaseKey = Registry.ClassesRoot;
						break;
					case RegistryConfigStorage.RegistryBaseKey.CurrentConfig:
						this._currentBaseKey = Registry.CurrentConfig;
						break;
					case RegistryConfigStorage.RegistryBaseKey.CurrentUser:
						this._currentBaseKey = Registry.CurrentUser;
						break;
					case RegistryConfigStorage.RegistryBaseKey.DynData:
						this._currentBaseKey = Registry.DynData;
						break;
					case RegistryConfigStorage.RegistryBaseKey.LocalMachine:
						this._currentBaseKey = Registry.LocalMachine;
						break;
					case RegistryConfigStorage.RegistryBaseKey.PerformanceData:
						this._currentBaseKey = Registry.PerformanceData;
						break;
					case RegistryConfigStorage.RegistryBaseKey.Users:
						this._currentBaseKey = Registry.Users;
						break;
				}
				// OpenSubKey returns null instead of throwing when the path does not exist, so
				// construction can succeed with no key. Every later call then fails with a wrapped
				// NullReferenceException.
				this._currentKey = this._currentBaseKey.OpenSubKey(pKeyPathName, true);
			}
			catch (Exception ex)
			{
				throw new ConfigurationException("Inner error", ex);
			}
		}
		#endregion

		#region BL

		public void CreateSection(string pSectionName, string pRootSectionName)
		{
			try
			{
				RegistryKey currentRootSection;
				// The root section is opened relative to the current key; if it is missing the
				// result is null and the failure is wrapped. CreateSubKey simply opens a section
				// that already exists.
				if ((pRootSectionName != null) && (pRootSectionName != string.Empty))
				{
					currentRootSection = this._currentKey.OpenSubKey(pRootSectionName, true);
				}
				else
				{
					currentRootSection = this._currentKey;
				}
				currentRootSection.CreateSubKey(pSectionName);
			}
			catch (Exception ex)
			{
				throw new ConfigurationException("Inner error", ex);
			}
		}

		public void DeleteSection(string pSectionName)
		{
			try
			{
				// DeleteSubKey fails when the section still has subkeys; DeleteSectionTree removes
				// those as well.
				this._currentKey.DeleteSubKey(pSectionName);
			}
			catch (Exception ex)
			{
				throw new ConfigurationException("Inner error", ex);
			}
		}

		public void DeleteSectionTree(string pSectionName)
		{
			try
			{
				this._currentKey.DeleteSubKeyTree(pSectionName);
			}
			catch (Exception ex)
			{
				throw new ConfigurationException("Inner error", ex);
			}
		}

		/// <summary>
		/// Returns the default when a ConfigurationException is thrown or when the value is
		/// missing (null from GetValue).
		/// </summary>
		public object GetKey(string pSectionName, string pKeyName, object pDefaultValue)
		{
			try
			{
				return this.GetKey(pSectionName, pKeyName) ?? pDefaultValue;
			}
			catch(ConfigurationException)
			{
				return pDefaultValue;
			}
		}

		public object GetKey(string pSectionName, string pKeyName)
		{
			try
			{
				RegistryKey currentSection;
				if ((pSectionName != null) && (pSectionName != string.Empty))
				{
					currentSection = this._currentKey.OpenSubKey(pSectionName, true);
				}
				else
				{
					currentSection = this._currentKey;
				}
				// A missing section makes OpenSubKey return null, which surfaces as a wrapped
				// exception rather than a null result.
				return currentSection.GetValue(pKeyName);
			}
			catch (Exception ex)
			{
				throw new ConfigurationException("Inner error", ex);
			}
		}

		public void SetKey(string pSectionName, string pKeyName, object pValue, bool pCreateSection)
		{
			if (pCreateSection)
			{
				try
				{
					this.SetKey(pSectionName, pKeyName, pValue);
				}
				catch(ConfigurationException)
				{
					// The first attempt fails when the section is missing. The section is then
					// created directly under the root key and the write is retried once; a second
					// failure propagates.
					this.CreateSection(pSectionName, "");
					this.SetKey(pSectionName, pKeyName, pValue);
				}
			}
			else
			{
				this.SetKey(pSectionName, pKeyName, pValue);
			}
		}

		public void SetKey(string pSectionName, string pKeyName, object pValue)
		{
			try
			{
				RegistryKey currentSection;
				if ((pSectionName != null) && (pSectionName != string.Empty))
				{
					currentSection = this._currentKey.OpenSubKey(pSectionName, true);
				}
				else
				{
					currentSection = this._currentKey;
				}
				// SetValue picks the registry value kind from the runtime type of pValue.
				currentSection.SetValue(pKeyName, pValue);
			}
			catch (Exception ex)
			{
				throw new ConfigurationException("Inner error", ex);
			}
		}

		public void DeleteKey(string pSectionName, string pKeyName)
		{
			RegistryKey currentSection;
			if ((pSectionName != null) && (pSectionName != string.Empty))
			{
				currentSection = this._currentKey.OpenSubKey(pSectionName, true);
			}
			else
			{
				currentSection = this._currentKey;
			}
			// Exceptions here are not wrapped: a missing section gives a NullReferenceException,
			// and a missing value gives the ArgumentException thrown by DeleteValue.
			currentSection.DeleteValue(pKeyName);
		}
		#endregion

		public override string ToString()
		{
			string s = this.GetType().ToString();
			// check for internal conditions
			if (this._currentKey != null)
			{
				s = s + " on RegistryKey " + this._currentKey.Name;
			}
			else
			{
				// internal error condition
				s = s + " on no RegistryKey";
			}
			// return the string to the caller
			return s;
		}
	}
}
