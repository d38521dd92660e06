using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.Win32.SafeHandles;
using System.Runtime.ConstrainedExecution;

namespace VALLAREX.Utils.Windows.Win32
{
    /// <summary>
    /// Wraps one predefined registry hive for simple reads, and adds static helpers that open
    /// subkeys with an explicit 32/64-bit view. The helpers call RegOpenKeyEx and wrap the native
    /// handle in a managed RegistryKey through reflection. Dispose does no work, because the hive
    /// keys come from the shared static Registry fields.
    /// </summary>
    public class WinRegistry : IDisposable
    {
        #region Enums

        /// <summary>
        /// Enumeration for specifying WOW64 Options
        /// </summary>
        public enum RegWow64Options
        {
            /// <summary>
            /// None
            /// </summary>
            None = 0,
            /// <summary>
            /// KEY_WOW64_64KEY
            /// </summary>
            KEY_WOW64_64KEY = 0x0100,
            /// <summary>
            /// KEY_WOW64_32KEY
            /// </summary>
            KEY_WOW64_32KEY = 0x0200
        }

        /// <summary>
        /// http://msdn2.microsoft.com/en-us/library/microsoft.win32.registryrights.aspx
        /// </summary>
        enum RegistryRights
        {
            /// <summary>
            /// ReadKey
            /// </summary>
            ReadKey = 131097,
            /// <summary>
            /// WriteKey
            /// </summary>
            WriteKey = 131078
        }
        #endregion

        #region Variables
        /// <summary>
        /// My regkey
        /// </summary>
        RegistryKey myregkey;

        /// <summary>
        /// RegOpenKeyEx function
        /// </summary>
        /// <param name="hKey">hkey supplied is none of the predefined keys is specified</param>
        /// <param name="subKey">subkey to be opened</param>
        /// <param name="ulOptions">option to be used when opening the key</param>
        /// <param name="samDesired">mask describing the desired access rights.</param>
        /// <param name="phkResult">result handle</param>
        /// <returns>if the function succeeds, the return value is ERROR_SUCCESS</returns>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        public static extern int RegOpenKeyEx(IntPtr hKey, string subKey,
        int ulOptions, int samDesired, out IntPtr phkResult); 
        #endregion


        #region Constructor

        /// <summary>
        /// default constructor 
        /// </summary>
        public WinRegistry()
        {
            // With no hive chosen, GetRegValue always returns false and leaves the caller's value
            // untouched.
            this.myregkey = null;
        }

        /// <summary>
        /// parameterized constructor 
        /// Specify the main key to open
        /// </summary>
        /// <param name="hive">registry hive to open</param>
        /// <seealso cref="RegistryHive"/>
        public WinRegistry(RegistryHive hive)
        {
            // Only these five hives are mapped. Any other RegistryHive value leaves myregkey null,
            // so every later GetRegValue call reports failure.
            switch (hive)
            {
                case RegistryHive.ClassesRoot:
                    this.myregkey = Registry.ClassesRoot;
                    break;
                case RegistryHive.CurrentConfig:
                    this.myregkey = Registry.CurrentConfig;
                    break;
                case RegistryHive.CurrentUser:
                    this.myregkey = Registry.CurrentUser;
                    break;
                case RegistryHive.LocalMachine:
                    this.myregkey = Registry.LocalMachine;
                    break;
                case RegistryHive.Users:
                    this.myregkey = Registry.Users;
                    break;
                default:
                    this.myregkey = null;
                    break;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Checks if this instance is x64.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is x64; otherwise, <c>false</c>.
        /// </returns>
        public bool Isx64()
        {
            // This reflects the bitness of the running process, not of Windows. A 32-bit process
            // on 64-bit Windows returns false here and true from Isx86.
            return IntPtr.Size == 8;
        }

        /// <summary>
        /// Checks if this instance is x86.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is x86; otherwise, <c>false</c>.
        /// </returns>
        public bool Isx86()
        {
            return IntPtr.Size == 4;
        }

        /// <summary>
        /// To read a registry key.
        /// input: KeyName (string)
        /// output: value (string) 
        /// </summary>
        /// <param name="keyname">registry key</param>
        /// <param name="keyvaluename">registry key value name</param>
        /// <param name="value">output value</param> 
        public bool GetRegValue(string keyname, string keyvaluename, ref object value)
        {
            bool retval = false;
            if (myregkey != null)
            {
                try
                {
                    // A missing subkey makes OpenSubKey return null, so GetValue throws and the
                    // catch turns that into false. A missing value name is different: it returns
                    // true with value set to null.
                    value = myregkey.OpenSubKey(keyname).GetValue(keyvaluename);
                    retval = true;
                }
                catch (Exception)
                {
                    retval = false;
                }
            }
            return retval;
        }

        /// <summary>
        /// Implementing IDisposable
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing"></param>
        public virtual void Dispose(bool disposing)
        {
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Open a registry key by defining the access rights (Read, Write...)
        /// </summary>
        /// <param name="parentKey">Parent key</param>
        /// <param name="subKeyName">SubKey Name</param>
        /// <param name="writable">true if need write access</param>
        /// <param name="options">WOW64 access</param>
        /// <returns></returns>
        public static RegistryKey _openSubKey(RegistryKey parentKey, string subKeyName, bool writable, RegWow64Options options)
        {
            // A null parent, or one whose internal handle is zero, yields null without calling the
            // native function.
            if (parentKey == null || _getRegistryKeyHandle(parentKey) == IntPtr.Zero)
            {
                return null;
            }

            IntPtr result;
            // The WOW64 flag is ORed into the access mask. None opens the view matching the
            // process bitness, while KEY_WOW64_64KEY or KEY_WOW64_32KEY force that view from
            // either bitness. ulOptions must stay 0.
            int rc = RegOpenKeyEx(
                _getRegistryKeyHandle(parentKey),
                subKeyName, 0,
                (int)(writable ? RegistryRights.WriteKey : RegistryRights.ReadKey) | (int)options, out result);

            // Any nonzero Win32 result, such as a missing key or denied access, becomes null. The
            // error code itself is not passed back to the caller.
            if (rc != 0)
            {
                return null;
            }

            // get a RegistryKey instance form the pointer
            RegistryKey subKey = _pointerToRegistryKey(result, writable, false);
            // The key is wrapped with ownsHandle false, so disposing the returned RegistryKey does
            // not close the native handle obtained above.
            return subKey;
        }

        /// <summary>
        /// Get a pointer to a registry key 
        /// </summary>
        /// <param name="registryKey">Registry Key</param>
        /// <returns>Pointer to the Key</returns>
        private static IntPtr _getRegistryKeyHandle(RegistryKey registryKey)
        {
            //get a reflection type for registry key.
            Type regKeyType = typeof(RegistryKey);

            //Get the field info of hkey item in Microsoft.Win32.RegistryKey class. 
            //This is the pointer to the registrykey (internally held).
            FieldInfo fieldInfo = regKeyType.GetField("hkey", BindingFlags.NonPublic | BindingFlags.Instance);

            //get the sageHandle object of hkey (pointer)
            SafeHandle safeHandleObject = (SafeHandle)fieldInfo.GetValue(registryKey);

            //with the safehandle get the dangergerous handle pointer (IntPtr)
            IntPtr registryHandlePointer = safeHandleObject.DangerousGetHandle();

            //return the IntPtr handle
            return registryHandlePointer;
        }

        /// <summary>convert a pointer to a registy key instance</summary>
        /// <param name="hKey" >registry key pointer</param>
        /// <param name="writable">true if write access is enabled</param>
        /// <param name="ownsHandle">true if the calling instance own the handle</param>
        /// <returns>registry key</returns>
        /// <remarks>To get the pointer of a subkey use code like
        /// RegistryKey subKey = Registry.CurrentUser.Open("NewRegKey");
        /// IntPtr hh = (IntPtr)subKey.GetType().GetProperty("Handle",
        /// System.Reflection.BindingFlags.NonPublic |
        /// System.Reflection.BindingFlags.Instance).GetValue(subKey, null) ;</remarks>
        private static RegistryKey _pointerToRegistryKey(IntPtr hKey, bool writable, bool ownsHandle)
        {
            // Create a new Registry SafeHandles
            BindingFlags privateConstructors = BindingFlags.Instance | BindingFlags.NonPublic;
            // SafeRegistryHandle is found by name in the assembly that defines
            // SafeHandleZeroOrMinusOneIsInvalid, and its (IntPtr, bool) constructor is reached
            // with non-public binding flags. This depends on framework internals: if the type or
            // constructor is not found, Invoke is called on null and throws.
            Type safeRegistryHandleType = typeof(SafeHandleZeroOrMinusOneIsInvalid).Assembly.GetType("Microsoft.Win32.SafeHandles.SafeRegistryHandle");
            Type[] safeRegistryHandleConstructorTypes = new Type[] { typeof(IntPtr), typeof(bool) };
            ConstructorInfo safeRegistryHandleConstructor = safeRegistryHandleType.GetConstructor(privateConstructors, null, safeRegistryHandleConstructorTypes, null);
            Object safeHandle = safeRegistryHandleConstructor.Invoke(new Object[] { hKey, ownsHandle });

            // Create a new Registry Key using the Private Constructor using the SafeHandle Pointer
            Type registryKeyType = typeof(Microsoft.Win32.RegistryKey);
            Type[] registryKeyConstructorTypes = new Type[] { safeRegistryHandleType, typeof(bool) };
            ConstructorInfo registryKeyConstructor = registryKeyType.GetConstructor(privateConstructors, null, registryKeyConstructorTypes, null);
            // This uses the non-public RegistryKey constructor taking the handle and a writable
            // flag. The flag sets whether the new key accepts writes.
            RegistryKey result = (RegistryKey)registryKeyConstructor.Invoke(new Object[] { safeHandle, writable });

            return result;
        } 
        #endregion
    }
}
