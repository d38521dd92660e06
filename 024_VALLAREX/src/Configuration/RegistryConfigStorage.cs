using System;
using Microsoft.Win32;

namespace VALLAREX.Configuration
{
    /// <summary>
    /// An IConfigStorage used to read and write
    /// on the registry.
    /// </summary>
    public class RegistryConfigStorage : IConfigStorage, IDisposable
    {
        #region Registry Base Key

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
        private RegistryKey _currentBaseKey = null;
        private RegistryKey _currentKey = null;

        /// <summary>
        /// Build a registry storage by passing the registry base key
        /// and path.
        /// </summary>
        /// <param name="pBaseKey">RegistryBaseKey</param>
        /// <param name="pKeyPathName">example "SOFTWARE/BPOINT"</param>
        public RegistryConfigStorage(RegistryBaseKey pBaseKey, string pKeyPathName)
        {
            try
            {
                switch (pBaseKey)
                {
                    case RegistryBaseKey.ClassesRoot:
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
                // The key is opened writable; if the path does not exist, OpenSubKey returns null
                // and the constructor fails with a ConfigurationException.
                _currentKey = _currentBaseKey.OpenSubKey(pKeyPathName, true);
                if (_currentKey == null)
                    throw new ArgumentException("Registry key not found: " + pKeyPathName, "pKeyPathName");
            }
            catch (Exception exc)
            {
                throw new ConfigurationException("Inner error", exc);
            }
        }

        #region IConfigStorage Members

        public void CreateSection(string pSectionName, string pRootSectionName)
        {
            // Create new subkey
            try
            {
                RegistryKey _RKey;
                // create a subkey into the root key
                if (pRootSectionName != null && pRootSectionName != string.Empty)
                {
                    // A missing root section makes _RKey null, and the resulting error is wrapped
                    // as a ConfigurationException.
                    _RKey = _currentKey.OpenSubKey(pRootSectionName, true);
                }
                else // create the subkey into the current key
                {
                    _RKey = _currentKey;
                }

                _RKey.CreateSubKey(pSectionName);
            }
            catch (Exception exc)
            {
                throw new ConfigurationException("Inner error", exc);
            }
        }

        public void DeleteSection(string pSectionName)
        {
            try
            {
                _currentKey.DeleteSubKey(pSectionName);
            }
            catch (Exception exc)
            {
                throw new ConfigurationException("Inner error", exc);
            }
        }

        public void DeleteSectionTree(string pSectionName)
        {
            try
            {
                _currentKey.DeleteSubKeyTree(pSectionName);
            }
            catch (Exception exc)
            {
                throw new ConfigurationException("Inner error", exc);
            }
        }

        public object GetKey(string pSectionName, string pKeyName, object pDefaultValue)
        {
            try
            {
                // Any ConfigurationException or missing section from the inner call yields the
                // default; a missing value (null from GetValue) also yields the default.
                return GetKey(pSectionName, pKeyName) ?? pDefaultValue;
            }
            catch (ConfigurationException)
            {
                // return the default value
                return pDefaultValue;
            }
            catch (NullReferenceException)
            {
                // section does not exist: return the default value
                return pDefaultValue;
            }
        }

        /// <summary>
        /// This overload does not wrap errors, so a missing section raises a NullReferenceException
        /// here.
        /// </summary>
        public object GetKey(string pSectionName, string pKeyName)
        {
            RegistryKey _RKey;
            // get value from the specified subkey
            if (pSectionName != null && pSectionName != string.Empty)
            {
                _RKey = _currentKey.OpenSubKey(pSectionName, true);
            }
            else // get value from the current base key
            {
                _RKey = _currentKey;
            }

            return _RKey.GetValue(pKeyName);
        }

        public void SetKey(string pSectionName, string pKeyName, object pValue, bool pCreateSection)
        {
            // create subkey if it does not exist
            if (pCreateSection)
            {
                try
                {
                    // open specified subkey
                    SetKey(pSectionName, pKeyName, pValue);
                }
                catch (ConfigurationException)
                {
                    // The section is created only under the current key, and the write is then
                    // retried once.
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
            RegistryKey _RKey;
            try
            {
                // open specified subkey
                if (pSectionName != null && pSectionName != string.Empty)
                {
                    _RKey = _currentKey.OpenSubKey(pSectionName, true);
                }
                else // get value from the current base key
                {
                    _RKey = _currentKey;
                }

                // write the string into the registry
                _RKey.SetValue(pKeyName, pValue);
            }
            catch (Exception exc)
            {
                throw new ConfigurationException("Inner error", exc);
            }
        }

        public void DeleteKey(string pSectionName, string pKeyName)
        {
            RegistryKey _RKey;
            // get value from the current subkey or from the current base key
            if (pSectionName != null && pSectionName != string.Empty)
            {
                _RKey = _currentKey.OpenSubKey(pSectionName, true);
            }
            else // get value from the current base key
            {
                _RKey = _currentKey;
            }

            _RKey.DeleteValue(pKeyName);
        }

        #endregion
        /// <summary>
        /// Get a string representation of this object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string _tmp = GetType().ToString();
            if (_currentKey != null)
            {
                _tmp = _tmp + " on RegistryKey " + _currentKey.Name;
            }
            else
            {
                _tmp = _tmp + " on no RegistryKey";
            }

            return _tmp;
        }

        /// <summary>
        /// Dispose method for this object, only suppresses finalization
        /// </summary>
        public void Dispose()
        {
            // No registry keys are closed here.
            GC.SuppressFinalize(this);
        }
    }
}
