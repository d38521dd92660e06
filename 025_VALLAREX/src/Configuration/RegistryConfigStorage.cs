using System;
using Microsoft.Win32;
using System.Security.Cryptography;
using VALLAREX.Utils;

namespace VALLAREX.Configuration
{
	/// <summary>
	/// Questa classe fornisce lo storage in un registry di chiavi di configurazione.
	/// </summary>
	public class RegistryConfigStorage : IConfigStorage, IDisposable
	{
		#region Enumerations

		/// <summary>
		/// Descrive le chiavi di registro di base disponibili.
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
		}

		#endregion

		#region Instance variables

		// aperta la base ChiaveRegistry per l'istanza
		private Microsoft.Win32.RegistryKey _currentBaseKey;

		// aperta la ChiaveRegistry per l'istanza
		private Microsoft.Win32.RegistryKey _currentKey;

		#endregion

		#region IDisposable implementation

		/// <summary>
		/// Only suppresses finalization; neither _currentKey nor _currentBaseKey is closed here, so
		/// both registry handles stay open until the process releases them.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		#endregion

		#region Constructor(s)

		/// <summary>
		/// Costruttore con chiave di registro di default
		/// </summary>
		/// <param name="pBaseKey">la base di registro</param>
		/// <param name="pKeyPathName">la chiave di registro</param>
		public RegistryConfigStorage(RegistryBaseKey pBaseKey, string pKeyPathName)
		{
			// Any failure, including a missing subkey or denied write access, surfaces as a
			// ConfigurationException with the original error as its inner exception.
			try
			{
				// impola la chiave di registro di base in base alla chiave
				// passata come parametro
				switch (pBaseKey)
				{
					case RegistryBaseKey.ClassesRoot:
						// An enum value outside the listed cases leaves _currentBaseKey null, and
						// the OpenSubKey call below then throws, which is wrapped like any other
						// failure.
						_currentBaseKey = Registry.ClassesRoot;
						break;

					case RegistryBaseKey.CurrentConfig:
						_currentBaseKey = Registry.CurrentConfig;
						break;

					case RegistryBaseKey.CurrentUser:
						_currentBaseKey = Registry.CurrentUser;
						break;

					case RegistryBaseKey.DynData:
						_currentBaseKey = Registry.DynData;
						break;

					case RegistryBaseKey.LocalMachine:
						_currentBaseKey = Registry.LocalMachine;
						break;

					case RegistryBaseKey.PerformanceData:
						_currentBaseKey = Registry.PerformanceData;
						break;

					case RegistryBaseKey.Users:
						_currentBaseKey = Registry.Users;
						break;
				}

				// apri la chiave di registro
				_currentKey = _currentBaseKey.OpenSubKey(pKeyPathName, true);
				if (_currentKey == null)
					throw new ArgumentException("Registry key not found: " + pKeyPathName, "pKeyPathName");
			}
			catch (Exception e)
			{
				throw new ConfigurationException(ConfigurationException.INNER_ERROR, e);
			}
		}

		#endregion

		#region IConfigStorage Members

		#region Section methods

		public void CreateSection(string pSectionName, string pRootSectionName)
		{
			try
			{
				Microsoft.Win32.RegistryKey rootReg;

				// A null or empty root name creates the section directly under the key opened by
				// the constructor; otherwise the root must already exist as a subkey.
				if ((pRootSectionName != null) && (pRootSectionName != string.Empty))
				{
					// crea la sezione nella chiave di appartenenza
					rootReg = _currentKey.OpenSubKey(pRootSectionName, true);
				}
				else
				{
					// crea la sezione nella chiave corrente
					rootReg = _currentKey;
				}

				rootReg.CreateSubKey(pSectionName);
			}
			catch (Exception e)
			{
				throw new ConfigurationException(ConfigurationException.INNER_ERROR, e);
			}
		}

		public void DeleteSection(string pSectionName)
		{
			try
			{
				// DeleteSubKey fails when the section still has subkeys; DeleteSectionTree removes
				// the whole tree instead.
				_currentKey.DeleteSubKey(pSectionName);
			}
			catch (Exception e)
			{
				throw new ConfigurationException(ConfigurationException.INNER_ERROR, e);
			}
		}

		public void DeleteSectionTree(string pSectionName)
		{
			try
			{
				_currentKey.DeleteSubKeyTree(pSectionName);
			}
			catch (Exception e)
			{
				throw new ConfigurationException(ConfigurationException.INNER_ERROR, e);
			}
		}

		#endregion

		#region Key methods

		/// <summary>
		/// A ConfigurationException, a missing section or a missing value falls back to the
		/// default.
		/// </summary>
		public object GetKey(string pSectionName, string pKeyName, object pDefaultValue)
		{
			try 
			{
				object value = GetKey(pSectionName, pKeyName);
				return (value != null) ? value : pDefaultValue;
			}
			catch (ConfigurationException) 
			{
				return pDefaultValue;
			}		
			catch (NullReferenceException) 
			{
				return pDefaultValue;
			}
		}

		public object GetKey(string pSectionName, string pKeyName)
		{
			// chiave in lettura
			Microsoft.Win32.RegistryKey rc;

			// A missing section makes OpenSubKey return null and the GetValue call throw a
			// NullReferenceException. A missing value returns null.
			if ((pSectionName != null) && (pSectionName != string.Empty))
			{
				// apri la section per il lock
				rc = _currentKey.OpenSubKey(pSectionName, true);
			}
			else
			{
				rc = _currentKey;
			}

			return rc.GetValue(pKeyName);
		}

		public void SetKey(string pSectionName, string pKeyName, object pValue, bool pCreateSection)
		{
			// The first attempt fails when the section subkey is missing; the section is then
			// created under the current key and the write is retried once.
			if (pCreateSection)
			{
				// se la section non esiste, crealo prima di impostarvi il parametro
				try
				{
					SetKey(pSectionName, pKeyName, pValue);
				}
				catch(ConfigurationException)
				{
					CreateSection(pSectionName, "");
					SetKey(pSectionName, pKeyName, pValue);
				}
			}
			else
			{
				SetKey(pSectionName, pKeyName, pValue);
			}
		}

		public void SetKey(string pSectionName, string pKeyName, object pValue)
		{
			// chiave in scrittura
			Microsoft.Win32.RegistryKey wc;

			try
			{
				if ((pSectionName != null) && (pSectionName != string.Empty))
				{
					// apri la section per il lock
					wc = _currentKey.OpenSubKey(pSectionName, true);
				}
				else
				{
					wc = _currentKey;
				}

				// SetValue infers the registry value kind from the runtime type of pValue.
				wc.SetValue(pKeyName, pValue);
			}
			catch(Exception e)
			{
				throw new ConfigurationException(ConfigurationException.INNER_ERROR, e);
			}
		}

		public void DeleteKey(string pSectionName, string pKeyName)
		{
			// chiave in lettura e scrittura
			Microsoft.Win32.RegistryKey wc;

			// Errors here are not wrapped, so a missing section or value reaches the caller as the
			// raw registry or null-reference exception.
			if ((pSectionName != null) && (pSectionName != string.Empty))
			{
				// apri la section per il lock
				wc = _currentKey.OpenSubKey(pSectionName, true);
			}
			else 
			{
				wc = _currentKey;
			}

			wc.DeleteValue(pKeyName);
		}

		#endregion

		#region Miscellaneous methods

		public override string ToString()
		{
			string s = this.GetType().ToString();

			if (_currentKey != null)
			{
				s += " on RegistryKey " + _currentKey.Name;
			}
			else
			{
				s += " on no RegistryKey";
			}

			return s;
		}

		#endregion

		#endregion
	}
}
