/*
 * Lets the user pick a signing certificate from the CurrentUser personal store, inspects its
 * private key, and checks signer and timestamp certificates against a fixed profile of subject
 * attributes and extensions, throwing CryptographicException with an Italian message on the first
 * rule broken. VerifyCertificate builds and checks the certificate chain through crypt32 P/Invoke.
 * The trust anchors come from a CMS-signed zip list that loadCNIPACertificates unpacks after
 * pinning its signer to an embedded resource certificate. On Windows 6.1 or later the anchors live
 * only in an in-memory store used as the engine's exclusive root. Earlier systems also copy them
 * into the CurrentUser Root store and use them as a restricted root. UpdateCNIPAFile downloads a
 * newer list file when the linked file name changes, loads it, and returns the path to use next
 * time.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml.XPath;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.ComponentModel;
using Ionic.Zip;
using System.IO;
using System.Security.Cryptography.Pkcs;
using System.Xml.Schema;
using System.Resources;
using System.Security.Permissions;
using System.Xml.Serialization;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace VelvoBex
{
  /// <summary>
  /// All members are static and hold no state besides the two read-only flags. The native handle
  /// wrappers, structs and crypt32 imports are private and are used only by VerifyCertificate.
  /// </summary>
  public static class CertHelper
  {

    /// <summary>
    /// Owns one reference to a native certificate context. With base(true) the wrapper owns the
    /// handle, so disposal or finalization calls CertFreeCertificateContext once. Zero and -1 count
    /// as invalid and are never freed.
    /// </summary>
    private class SafeCertContextHandle : Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid
    {
      [System.Runtime.InteropServices.DllImport("crypt32.dll", SetLastError = true)]
      [System.Security.SuppressUnmanagedCodeSecurity]
      [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
      private static extern bool CertFreeCertificateContext(IntPtr pCertContext);

      /// <summary>
      /// The interop marshaller needs a parameterless constructor to build the wrapper when a
      /// native call returns this type, as CertDuplicateCertificateContext does; a private one is
      /// enough.
      /// </summary>
      private SafeCertContextHandle() : base(true) { }

      public SafeCertContextHandle(IntPtr handle) : base(true) { this.SetHandle(handle); }

      /// <summary>
      /// Each read makes a new wrapper around zero, so IsInvalid is true and ReleaseHandle never
      /// runs; it stands in for a null pointer argument.
      /// </summary>
      public static SafeCertContextHandle InvalidHandle { get { return new SafeCertContextHandle(IntPtr.Zero); } }

      protected override bool ReleaseHandle()
      {
        return CertFreeCertificateContext(handle);
      }
    }

    /// <summary>
    /// Adds a reference to the context behind X509Certificate2.Handle, so the returned wrapper can
    /// free its own reference without affecting the managed certificate object.
    /// </summary>
    [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    private static extern SafeCertContextHandle CertDuplicateCertificateContext([In] IntPtr pCertContext);

    /// <summary>
    /// Owns a chain engine created by CertCreateCertificateChainEngine and frees it with
    /// CertFreeCertificateChainEngine when released.
    /// </summary>
    private class SafeCertChainEngineHandle : Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid
    {
      [System.Runtime.InteropServices.DllImport("crypt32.dll", SetLastError = true)]
      [System.Security.SuppressUnmanagedCodeSecurity]
      [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
      private static extern bool CertFreeCertificateChainEngine(IntPtr hChainEngine);

      private SafeCertChainEngineHandle() : base(true) { }

      public SafeCertChainEngineHandle(IntPtr handle) : base(true) { this.SetHandle(handle); }

      public static SafeCertChainEngineHandle InvalidHandle { get { return new SafeCertChainEngineHandle(IntPtr.Zero); } }

      protected override bool ReleaseHandle()
      {
        return CertFreeCertificateChainEngine(handle);
      }
    }

    /// <summary>
    /// Builds a chain for pCertContext using the engine's stores plus hAdditionalStore. On success
    /// ppChainContext is replaced by a new owned chain handle that frees the chain when it is
    /// released.
    /// </summary>
    [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    private static extern bool CertGetCertificateChain([In] SafeCertChainEngineHandle hChainEngine, [In] SafeCertContextHandle pCertContext, [In] ref System.Runtime.InteropServices.ComTypes.FILETIME pTime, [In] SafeCertStoreHandle hAdditionalStore, [In] ref CERT_CHAIN_PARA pChainPara, [In] uint dwFlags, [In] IntPtr pvReserved, [In, Out] ref SafeCertChainHandle ppChainContext);

    private class SafeCertChainHandle : Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid
    {
      [System.Runtime.InteropServices.DllImport("crypt32.dll", SetLastError = true)]
      [System.Security.SuppressUnmanagedCodeSecurity]
      [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
      private static extern void CertFreeCertificateChain(IntPtr handle);

      private SafeCertChainHandle() : base(true) { }

      public SafeCertChainHandle(IntPtr handle) : base(true) { this.SetHandle(handle); }

      public static SafeCertChainHandle InvalidHandle { get { return new SafeCertChainHandle(IntPtr.Zero); } }

      protected override bool ReleaseHandle()
      {
        // CertFreeCertificateChain returns nothing, so the release always reports success.
        CertFreeCertificateChain(handle);
        return true;
      }
    }

    /// <summary>
    /// The policy argument is an IntPtr because the predefined policies are small integer
    /// identifiers passed in place of a string pointer; CERT_CHAIN_POLICY_BASE is one.
    /// </summary>
    [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    private static extern bool CertVerifyCertificateChainPolicy([In] IntPtr pszPolicyOID, [In] SafeCertChainHandle pChainContext, [In] ref CERT_CHAIN_POLICY_PARA pPolicyPara, [In, Out] ref CERT_CHAIN_POLICY_STATUS pPolicyStatus);

    /// <summary>
    /// Sequential layout that mirrors the native engine configuration without the later root
    /// fields. cbSize, set to this struct's size, tells crypt32 which layout it received.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct CERT_CHAIN_ENGINE_CONFIG_WINXP
    {
      public uint cbSize;
      public SafeCertStoreHandle hRestrictedRoot;
      public SafeCertStoreHandle hRestrictedTrust;
      public SafeCertStoreHandle hRestrictedOther;
      public uint cAdditionalStore;
      public IntPtr rghAdditionalStore;
      public uint dwFlags;
      public uint dwUrlRetrievalTimeout;
      public uint MaximumCachedCertificates;
      public uint CycleDetectionModulus;
    }

    [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool CertCreateCertificateChainEngine([In] ref CERT_CHAIN_ENGINE_CONFIG_WINXP pConfig, [In, Out] ref SafeCertChainEngineHandle hCryptProvphChainEngine);

    /// <summary>
    /// Same as the XP layout plus hExclusiveRoot and hExclusiveTrustedPeople, which are only used
    /// when IsMoreThanVista is true.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct CERT_CHAIN_ENGINE_CONFIG_WIN7
    {
      public uint cbSize;
      public SafeCertStoreHandle hRestrictedRoot;
      public SafeCertStoreHandle hRestrictedTrust;
      public SafeCertStoreHandle hRestrictedOther;
      public uint cAdditionalStore;
      public IntPtr rghAdditionalStore;
      public uint dwFlags;
      public uint dwUrlRetrievalTimeout;
      public uint MaximumCachedCertificates;
      public uint CycleDetectionModulus;
      public SafeCertStoreHandle hExclusiveRoot;
      public SafeCertStoreHandle hExclusiveTrustedPeople;
    }

    [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool CertCreateCertificateChainEngine([In] ref CERT_CHAIN_ENGINE_CONFIG_WIN7 pConfig, [In, Out] ref SafeCertChainEngineHandle hCryptProvphChainEngine);

    /// <summary>
    /// Only cbSize and the URL timeout are set by the caller. Zeroed usage fields mean no usage or
    /// issuance policy is requested for the chain.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct CERT_CHAIN_PARA
    {
      public uint cbSize;
      public CERT_USAGE_MATCH RequestedUsage;
      public CERT_USAGE_MATCH RequestedIssuancePolicy;
      public uint dwUrlRetrievalTimeout;
      /// <summary>
      /// A bool field marshals as a 4-byte Win32 BOOL by default, which keeps the native layout.
      /// </summary>
      public bool fCheckRevocationFreshnessTime;
      public uint dwRevocationFreshnessTime;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct CERT_USAGE_MATCH
    {
      public uint dwType;
      public CERT_ENHKEY_USAGE Usage;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct CERT_ENHKEY_USAGE
    {
      public uint cUsageIdentifier;
      public IntPtr rgpszUsageIdentifier;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct CERT_CHAIN_POLICY_PARA
    {
      public uint cbSize;
      public uint dwFlags;
      public IntPtr pvExtraPolicyPara;
    }

    /// <summary>
    /// When CertVerifyCertificateChainPolicy returns true, dwError holds the policy result; zero
    /// means the chain met the policy.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct CERT_CHAIN_POLICY_STATUS
    {
      public uint cbSize;
      public uint dwError;
      public IntPtr lChainIndex;
      public IntPtr lElementIndex;
      public IntPtr pvExtraPolicyStatus;
    }

    /// <summary>
    /// Closes the native store with flags 0 on release, so certificate contexts taken from the
    /// store stay usable after the store handle is closed.
    /// </summary>
    private class SafeCertStoreHandle : Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid
    {
      [System.Runtime.InteropServices.DllImport("crypt32.dll", SetLastError = true)]
      [System.Security.SuppressUnmanagedCodeSecurity]
      [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
      private static extern bool CertCloseStore(IntPtr hCertStore, uint dwFlags);

      private SafeCertStoreHandle() : base(true) { }

      public SafeCertStoreHandle(IntPtr handle) : base(true) { this.SetHandle(handle); }

      public static SafeCertStoreHandle InvalidHandle { get { return new SafeCertStoreHandle(IntPtr.Zero); } }

      protected override bool ReleaseHandle()
      {
        return CertCloseStore(handle, 0);
      }
    }

    /// <summary>
    /// Store provider identifiers are small integers such as CERT_STORE_PROV_MEMORY, hence IntPtr.
    /// pvPara is null for an in-memory store.
    /// </summary>
    [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern SafeCertStoreHandle CertOpenStore([In] IntPtr lpszStoreProvider, [In] uint dwMsgAndCertEncodingType, [In] IntPtr hCryptProv, [In] uint dwFlags, [In] string pvPara);

    /// <summary>
    /// Adds a link to the existing context instead of a copy, so the linked certificates must stay
    /// alive while the store is used. Passing InvalidHandle for ppStoreContext asks for no returned
    /// context.
    /// </summary>
    [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    private static extern bool CertAddCertificateLinkToStore([In] SafeCertStoreHandle hCertStore, [In] SafeCertContextHandle pCertContext, [In] uint dwAddDisposition, [In, Out] SafeCertContextHandle ppStoreContext);

    /// <summary>
    /// Logging is enabled only when the environment variable VelvoBexLog is exactly "1". Lines are
    /// appended to VelvoBex.log in the current directory.
    /// </summary>
    internal static readonly bool LogEnabled = (Environment.GetEnvironmentVariable("VelvoBexLog") ?? "") == "1";

    /// <summary>
    /// True on NT with version 6.1 or later. For example 6.0 gives false, while 6.1 and 10.0 give
    /// true. It chooses between the exclusive-root engine configuration and the restricted-root one
    /// that needs certificates in the Root store.
    /// </summary>
    private static readonly bool IsMoreThanVista = Environment.OSVersion.Platform == PlatformID.Win32NT && ((Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor >= 1) || Environment.OSVersion.Version.Major > 6);

    /// <summary>
    /// Shows only certificates that pass the signing filter. It returns the chosen one, or null
    /// when the user cancels or nothing was listed. noValidCertificateFound tells the caller
    /// whether the list was empty.
    /// </summary>
    internal static X509Certificate2 ChooseCertificate(out bool noValidCertificateFound, IntPtr hWndParent)
    {
      // Defaults to a no-op so logging calls are harmless when VelvoBexLog is not "1". The format
      // arguments are still evaluated.
      Action<string> Logger = s => { };
      
      if (LogEnabled)
      {
        Logger = s =>
        {
          // The log path is relative, so it lands in whatever the current directory is at call
          // time; timestamps use local time.
          System.IO.File.AppendAllText(".\\VelvoBex.log", System.DateTime.Now.ToString() + " " + s + "\r\n");
        };
      }

      var certificates = new X509Certificate2Collection();

      var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);

      try
      {
        store.Open(OpenFlags.ReadOnly);

        Logger("All certificates in (CurrentUser) " + System.Security.Principal.WindowsIdentity.GetCurrent().Name + " /My: ");

        foreach (var certificate in store.Certificates)
        {
          if (certificate != null)
          {
            Logger(string.Format("  {0} thumbprint: {1}", certificate.SubjectName.Name, certificate.Thumbprint));

            foreach (var extension in certificate.Extensions)
            {
              Logger(string.Format("    Oid : {0}", extension.Oid.Value));

              // Only the key usage extension decides the outcome. A certificate without it is
              // logged but never added.
              if (extension.Oid.Value == SecurityIDs.OID_KEY_USAGE)
              {
                // Key Usage 
                // NonRepudiation  40    0100 0000
                X509KeyUsageExtension x509KeyUsageExtension = (X509KeyUsageExtension)extension;
                // This is an equality test, not a flag test. A certificate with NonRepudiation
                // alone passes, but NonRepudiation plus DigitalSignature is skipped.
                var keyUsageOk = x509KeyUsageExtension.KeyUsages == X509KeyUsageFlags.NonRepudiation;
                Logger(string.Format("    Usage:    {0} - {1}", keyUsageOk ? "OK" : "KO", x509KeyUsageExtension.KeyUsages));

                // Only expiry is compared with local now; NotBefore is not checked here.
                var notAfterOk = certificate.NotAfter > DateTime.Now;
                Logger(string.Format("    NotAfter: {0} - {1}", notAfterOk ? "OK" : "KO", certificate.NotAfter));

                var hasPrivateKeyOk = certificate.HasPrivateKey;
                Logger(string.Format("    HasPK:    {0} - {1}", hasPrivateKeyOk ? "OK" : "KO", certificate.HasPrivateKey));

                // This checks the algorithm the issuer used to sign this certificate, matched
                // against the SecurityIDs SHA-256 with RSA identifier, not the subject key type.
                var sigAlgOk = certificate.SignatureAlgorithm.Value == SecurityIDs.OID_HASHALG_SHA256RSA;
                Logger(string.Format("    SigAlg:   {0} - {1}", sigAlgOk ? "OK" : "KO", certificate.SignatureAlgorithm.Value));

                var validCert = keyUsageOk && notAfterOk && hasPrivateKeyOk && sigAlgOk;

                if (validCert)
                {
                  certificates.Add(certificate);
                }

                Logger(string.Format("    {0} Issuer: {1}", validCert ? "Added!" : "Skipped!", certificate.IssuerName.Name));
                
                // Stops scanning extensions once key usage has been judged, so each certificate is
                // added at most once.
                break;
              }
            }

          }
        }
      }
      finally
      {
        // The store is closed even if reading a certificate throws. The collected X509Certificate2
        // objects remain usable after Close.
        store.Close();
      }

      // This is computed before the dialog, so the caller can tell an empty list from a user
      // cancel; both make the method return null.
      noValidCertificateFound = certificates.Count == 0;
      // The modal picker is still shown when the collection is empty. With SingleSelection it
      // returns at most one certificate, and an empty collection on cancel.
      X509Certificate2Collection certificatesToSelect = X509Certificate2UI.SelectFromCollection(certificates, "Certificati", "Scegliere con cosa firmare", X509SelectionFlag.SingleSelection, hWndParent);

      if (certificatesToSelect.Count == 0)
      {
        Logger("Selected NO cert");
        return null;
      }

      var cert = certificatesToSelect[0];
      Logger(string.Format("Selected cert {0} thumbprint: {1} issuer: {2}", cert.SubjectName.Name, cert.Thumbprint, cert.IssuerName.Name));

      return cert;
    }

    /// <summary>
    /// Decides whether the private key lives on a hardware device, judged from the CryptoAPI key
    /// container information. It expects a certificate whose private key is an
    /// RSACryptoServiceProvider; another key type makes the cast throw.
    /// </summary>
    internal static bool IsHardwareCertificate(X509Certificate2 cert)
    {
      Action<string> Logger = s => { };
     
      if (LogEnabled)
      {
        Logger = s =>
        {
          System.IO.File.AppendAllText(".\\VelvoBex.log", System.DateTime.Now.ToString() + " " + s + "\r\n");
        };
      }

      // PrivateKey opens the key container, which may prompt for a PIN on device-backed keys.
      // Every property read below runs whether or not logging is on.
      RSACryptoServiceProvider certCSP = (RSACryptoServiceProvider)cert.PrivateKey;

      Logger(string.Format("***** certCSP.CspKeyContainerInfo.HardwareDevice --> {0}", certCSP.CspKeyContainerInfo.HardwareDevice));
      Logger(string.Format("***** certCSP.CspKeyContainerInfo.Accessible --> {0}", certCSP.CspKeyContainerInfo.Accessible));
      Logger(string.Format("***** certCSP.CspKeyContainerInfo.Exportable --> {0}", certCSP.CspKeyContainerInfo.Exportable));
      Logger(string.Format("***** certCSP.CspKeyContainerInfo.KeyContainerName --> {0}", certCSP.CspKeyContainerInfo.KeyContainerName));
      Logger(string.Format("***** certCSP.CspKeyContainerInfo.KeyNumber --> {0}", certCSP.CspKeyContainerInfo.KeyNumber));
      Logger(string.Format("***** certCSP.CspKeyContainerInfo.MachineKeyStore --> {0}", certCSP.CspKeyContainerInfo.MachineKeyStore));
      Logger(string.Format("***** certCSP.CspKeyContainerInfo.Protected --> {0}", certCSP.CspKeyContainerInfo.Protected));
      Logger(string.Format("***** certCSP.CspKeyContainerInfo.ProviderName --> {0}", certCSP.CspKeyContainerInfo.ProviderName));
      Logger(string.Format("***** certCSP.CspKeyContainerInfo.ProviderType --> {0}", certCSP.CspKeyContainerInfo.ProviderType));
      Logger(string.Format("***** certCSP.CspKeyContainerInfo.RandomlyGenerated --> {0}", certCSP.CspKeyContainerInfo.RandomlyGenerated));
      Logger(string.Format("***** certCSP.CspKeyContainerInfo.Removable --> {0}", certCSP.CspKeyContainerInfo.Removable));
      Logger(string.Format("***** certCSP.CspKeyContainerInfo.UniqueKeyContainerName --> {0}", certCSP.CspKeyContainerInfo.UniqueKeyContainerName));

      // A key counts as hardware if the CSP reports a hardware device, or if the provider name
      // contains both "Bit4id" and "UKC" (Mono leaves the name null for a software key).
      return certCSP.CspKeyContainerInfo.HardwareDevice || ((certCSP.CspKeyContainerInfo.ProviderName ?? "").Contains("Bit4id") && (certCSP.CspKeyContainerInfo.ProviderName ?? "").Contains("UKC"));
    }

    /// <summary>
    /// Shows the certificate with no owner window.
    /// </summary>
    public static void ShowCertificate(byte[] certificate)
    {
      ShowCertificate(certificate, IntPtr.Zero);
    }

    /// <summary>
    /// Import accepts the byte encodings X509Certificate2 understands, such as DER. An unreadable
    /// array throws CryptographicException before any dialog appears.
    /// </summary>
    public static void ShowCertificate(byte[] certificate, IntPtr hWndParent)
    {
      X509Certificate2 x509Cert = new X509Certificate2();
      x509Cert.Import(certificate);
      X509Certificate2UI.DisplayCertificate(x509Cert);
    }

    /// <summary>
    /// Returns normally only if the chain of certificate, built at verificationTime against the
    /// list loaded from cnipaFilePath, passes the base chain policy. Otherwise it throws
    /// CryptographicException, or ArgumentException for an unusable certificate handle.
    /// </summary>
    internal static void VerifyCertificate(X509Certificate2 certificate, X509RevocationMode revocationMode, DateTime verificationTime, string cnipaFilePath)
    {
      // Takes a separate reference so the native chain call does not depend on the lifetime of the
      // managed certificate's own context.
      var certificateHandle = CertDuplicateCertificateContext(certificate.Handle);
      if (certificateHandle == null || certificateHandle.IsInvalid)
      {
        throw new ArgumentException("certificate");
      }

      // Asserts store permission for the rest of this method's frame, so the store operations
      // below are not blocked by code access security checks from callers.
      new System.Security.Permissions.StorePermission(System.Security.Permissions.StorePermissionFlags.AllFlags).Assert();
      // On 6.1 or later the list is only loaded into memory. Earlier systems also install it in
      // the CurrentUser Root store, which the restricted-root setup below relies on.
      var certificatesCNIPA = IsMoreThanVista ? loadCNIPACertificates(cnipaFilePath) : updateCNIPACertificateStore(cnipaFilePath);

      // Creates an empty in-memory store that will hold only the listed certificates. It becomes
      // the trust anchor set for the engine.
      CertHelper.SafeCertStoreHandle storeCNIPA = CertOpenStore(new IntPtr(CERT_STORE_PROV_MEMORY), X509_ASN_ENCODING | PKCS_7_ASN_ENCODING, IntPtr.Zero, CERT_STORE_ENUM_ARCHIVED_FLAG | CERT_STORE_CREATE_NEW_FLAG, null);

      if (storeCNIPA == null || storeCNIPA.IsInvalid)
      {
        throw new CryptographicException(Marshal.GetLastWin32Error());
      }

      // Each listed certificate is linked into the memory store; the first native failure aborts
      // verification with the Win32 error.
      foreach (X509Certificate2 certCNIPA in certificatesCNIPA)
      {
        CertHelper.SafeCertContextHandle certCNIPAHandle = CertDuplicateCertificateContext(certCNIPA.Handle);
        if (certCNIPAHandle == null || certCNIPAHandle.IsInvalid)
        {
          throw new CryptographicException(Marshal.GetLastWin32Error());
        }

        // CERT_STORE_ADD_USE_EXISTING keeps an already present matching certificate, so a
        // duplicate entry in the list is not an error.
        if (!CertAddCertificateLinkToStore(storeCNIPA, certCNIPAHandle, CERT_STORE_ADD_USE_EXISTING, CertHelper.SafeCertContextHandle.InvalidHandle))
        {
          throw new CryptographicException(Marshal.GetLastWin32Error());
        }
      }

      // Starts as an invalid placeholder because the create call writes the new handle through the
      // ref parameter.
      SafeCertChainEngineHandle chainEngine = SafeCertChainEngineHandle.InvalidHandle;

      bool configOk;
      // With hExclusiveRoot set, only certificates in storeCNIPA are treated as trusted roots.
      // Roots in the system stores do not make the chain trusted.
      if (IsMoreThanVista)
      {
        CERT_CHAIN_ENGINE_CONFIG_WIN7 config = new CERT_CHAIN_ENGINE_CONFIG_WIN7();
        config.cbSize = (uint)Marshal.SizeOf(typeof(CERT_CHAIN_ENGINE_CONFIG_WIN7));
        config.hRestrictedRoot = SafeCertStoreHandle.InvalidHandle;
        config.hRestrictedTrust = SafeCertStoreHandle.InvalidHandle;
        config.hRestrictedOther = SafeCertStoreHandle.InvalidHandle;
        config.cAdditionalStore = (uint)0;
        config.rghAdditionalStore = IntPtr.Zero;
        // Enables end-certificate caching and automatic cache updates in the engine.
        config.dwFlags = CERT_CHAIN_CACHE_END_CERT | CERT_CHAIN_ENABLE_CACHE_AUTO_UPDATE;
        // Zero values for timeout, cache size and cycle modulus leave crypt32 defaults in place.
        config.dwUrlRetrievalTimeout = (uint)0;
        config.MaximumCachedCertificates = (uint)0;
        config.CycleDetectionModulus = (uint)0;
        config.hExclusiveRoot = storeCNIPA;
        config.hExclusiveTrustedPeople = SafeCertStoreHandle.InvalidHandle;

        configOk = CertCreateCertificateChainEngine(ref config, ref chainEngine);
      }
      else
      {
        // Before 6.1 the engine can only restrict roots. Empty stores for restricted trust and
        // other leave those sets empty. The restricted root set only takes effect for roots that
        // are also in the system Root store, which updateCNIPACertificateStore supplies.
        CertHelper.SafeCertStoreHandle storeDummy = CertOpenStore(new IntPtr(CERT_STORE_PROV_MEMORY), 0, IntPtr.Zero, 0, null);

        if (storeDummy == null || storeDummy.IsInvalid)
        {
          throw new CryptographicException(Marshal.GetLastWin32Error());
        }

        CERT_CHAIN_ENGINE_CONFIG_WINXP config = new CERT_CHAIN_ENGINE_CONFIG_WINXP();
        config.cbSize = (uint)Marshal.SizeOf(typeof(CERT_CHAIN_ENGINE_CONFIG_WINXP));
        config.hRestrictedRoot = storeCNIPA;
        config.hRestrictedTrust = storeDummy;
        config.hRestrictedOther = storeDummy;
        config.cAdditionalStore = (uint)0;
        config.rghAdditionalStore = IntPtr.Zero;
        config.dwFlags = CERT_CHAIN_CACHE_END_CERT | CERT_CHAIN_ENABLE_CACHE_AUTO_UPDATE;
        config.dwUrlRetrievalTimeout = (uint)0;
        config.MaximumCachedCertificates = (uint)0;
        config.CycleDetectionModulus = (uint)0;

        configOk = CertCreateCertificateChainEngine(ref config, ref chainEngine);
      }

      // A false return, a null handle or an invalid handle all count as failure, and the last
      // Win32 error is reported.
      if (!configOk || chainEngine == null || chainEngine.IsInvalid)
      {
        throw new CryptographicException(Marshal.GetLastWin32Error());
      }

      CERT_CHAIN_PARA chainPara = new CERT_CHAIN_PARA();
      chainPara.cbSize = (uint)Marshal.SizeOf(chainPara);
      // 30 * 1000 gives 30 000 ms as the limit for fetching revocation and issuer data over the
      // network.
      chainPara.dwUrlRetrievalTimeout = (uint)30 * 1000; // 30 sec in milliseconds

      // ToFileTime returns a 64-bit count of 100 ns ticks in UTC. The mask keeps the low 32 bits
      // and the shift keeps the high 32 bits, and each is reinterpreted as int. For example
      // 0x01D0000080000000 splits into low 0x80000000 (negative as int) and high 0x01D00000.
      System.Runtime.InteropServices.ComTypes.FILETIME certificationTime = new System.Runtime.InteropServices.ComTypes.FILETIME { dwLowDateTime = (int)(verificationTime.ToFileTime() & 0x00000000ffffffff), dwHighDateTime = (int)(verificationTime.ToFileTime() >> 32) };
      uint flags = 0;
      // With NoCheck, flags stay 0, so no revocation check is made. Any other mode checks
      // revocation along the whole chain under one shared timeout and sets the timestamp-time
      // flag.
      if (revocationMode != X509RevocationMode.NoCheck)
      {
        flags = CERT_CHAIN_REVOCATION_CHECK_CHAIN | CERT_CHAIN_REVOCATION_ACCUMULATIVE_TIMEOUT | CERT_CHAIN_TIMESTAMP_TIME;

        if (revocationMode == X509RevocationMode.Offline)
        {
          // Offline mode limits revocation checking to cached data, so no network fetch is made.
          flags |= CERT_CHAIN_REVOCATION_CHECK_CACHE_ONLY;
        }
      }

      SafeCertChainHandle chainContext = SafeCertChainHandle.InvalidHandle;

      // No additional store is passed, so the chain can only use certificates the engine finds.
      // The failure code here is an HRESULT built from the last Win32 error.
      if (!CertGetCertificateChain(chainEngine, certificateHandle, ref certificationTime, SafeCertStoreHandle.InvalidHandle, ref chainPara, flags, IntPtr.Zero, ref chainContext))
      {
        throw new CryptographicException(Marshal.GetHRForLastWin32Error());
      }

      CERT_CHAIN_POLICY_PARA policyPara = new CERT_CHAIN_POLICY_PARA();
      policyPara.cbSize = (uint)Marshal.SizeOf(typeof(CERT_CHAIN_POLICY_PARA));
      policyPara.dwFlags = 0;
      policyPara.pvExtraPolicyPara = IntPtr.Zero;

      CERT_CHAIN_POLICY_STATUS policyStatus = new CERT_CHAIN_POLICY_STATUS();
      policyStatus.cbSize = (uint)Marshal.SizeOf(typeof(CERT_CHAIN_POLICY_STATUS));

      // A true return only means the policy could be evaluated; the real verdict is dwError. A
      // nonzero value is raised as a CryptographicException with that code.
      if (CertVerifyCertificateChainPolicy(new IntPtr(CERT_CHAIN_POLICY_BASE), chainContext, ref policyPara, ref policyStatus))
      {
        if (policyStatus.dwError != 0)
        {
          throw new CryptographicException((int)policyStatus.dwError);
        }
      }
      else
      {
        throw new CryptographicException(Marshal.GetHRForLastWin32Error());
      }
    }

    /// <summary>
    /// Checks the signer certificate against a fixed profile: Issuer and Subject attributes, the
    /// presence and criticality of each required extension, and basic fields. It throws
    /// CryptographicException with an Italian message at the first rule broken, and returns
    /// normally if all pass.
    /// </summary>
    internal static void IsSignerCertificate(X509Certificate2 certificate)
    {
      #region Certificate data

      // The attribute tests below search the distinguished name text unanchored. Each requires a
      // word character right after "=", so a quoted value such as O="Acme, Srl" does not match.
      if (certificate.Issuer == null)
        throw new CryptographicException("Il certificato manca del campo \"Issuer\".");

      // Issuer
      if (!Regex.IsMatch(certificate.Issuer, "C=\\w+", RegexOptions.IgnoreCase))
        throw new CryptographicException("Il certificato manca dell'attributo \"countryName\" nel campo \"Issuer\".");

      // Like every check here, this one throws at once, so the message names only the first
      // missing attribute.
      if (!Regex.IsMatch(certificate.Issuer, "O=\\w+", RegexOptions.IgnoreCase))
        throw new CryptographicException("Il certificato manca dell'attributo \"organizationName\" nel campo \"Issuer\".");

      // Subject
      if (certificate.Subject == null)
        throw new CryptographicException("Il certificato manca del campo \"Subject\".");

      // A pseudonym replaces the name pair. Without one, both givenName and surname are required:
      // the first test fires when both are missing, and the next two when only one is.
      if (!Regex.IsMatch(certificate.Subject, "pseudonym=\\w+", RegexOptions.IgnoreCase))
      {
        if (!Regex.IsMatch(certificate.Subject, "G=\\w+", RegexOptions.IgnoreCase) && !Regex.IsMatch(certificate.Subject, "SN=\\w+", RegexOptions.IgnoreCase))
          throw new CryptographicException("Il certificato manca dell'attributo \"pseudonym\", o in alternativa, degli attributi \"givenName\" e \"surname\" nel campo \"Subject\".");

        if (!Regex.IsMatch(certificate.Subject, "G=\\w+", RegexOptions.IgnoreCase))
          throw new CryptographicException("Il certificato manca dell'attributo \"givenName\" nel campo \"Subject\".");

        if (!Regex.IsMatch(certificate.Subject, "SN=\\w+", RegexOptions.IgnoreCase))
          throw new CryptographicException("Il certificato manca dell'attributo \"surname\" nel campo \"Subject\".");
      }

      if (!Regex.IsMatch(certificate.Subject, "C=\\w+", RegexOptions.IgnoreCase))
        throw new CryptographicException("Il certificato manca dell'attributo \"countryName\" nel campo \"Subject\".");

      if (!Regex.IsMatch(certificate.Subject, "O=\\w+", RegexOptions.IgnoreCase))
        throw new CryptographicException("Il certificato manca dell'attributo \"organizationName\" nel campo \"Subject\".");

      if (!Regex.IsMatch(certificate.Subject, "serialNumber=\\w+", RegexOptions.IgnoreCase))
        throw new CryptographicException("Il certificato manca dell'attributo \"serialNumber\" nel campo \"Subject\".");

      if (!Regex.IsMatch(certificate.Subject, "dnQualifier=\\w+", RegexOptions.IgnoreCase))
        throw new CryptographicException("Il certificato manca dell'attributo \"dnQualifier\" nel campo \"Subject\".");

      // Up to five OU matches are accepted and none is also fine; a sixth OU throws.
      if (Regex.Matches(certificate.Subject, "OU=\\w+", RegexOptions.IgnoreCase).Count > 5)
        throw new CryptographicException("Il certificato contiene l'attributo \"organizationalUnitName\" più di 5 volte nel campo \"Subject\".");

      // These flags record which required extensions were seen. Their absence is reported only
      // after all extensions have been checked for criticality and content.
      bool foundKeyUsageExtension = false;
      bool foundCertPolicyExtension = false;
      bool foundCrlDistPointExtension = false;
      bool foundAuthKeyIdCertPolicyExtension = false;
      bool foundSubjKeyIdCertPolicyExtension = false;
      bool foundQCStatementsCertPolicyExtension = false;
      foreach (X509Extension extension in certificate.Extensions)
      {
        // Dispatches on the dotted OID string. Any extension not listed falls to the default case,
        // which only forbids criticality.
        switch (extension.Oid.Value)
        {
          // Key Usage
          case SecurityIDs.OID_KEY_USAGE:
            foundKeyUsageExtension = true;
            // CopyFrom decodes the generic extension into key usage flags. The equality below
            // demands exactly NonRepudiation and nothing else.
            X509KeyUsageExtension x509KeyUsageExtension = new X509KeyUsageExtension();
            x509KeyUsageExtension.CopyFrom(extension);
            if (!x509KeyUsageExtension.KeyUsages.Equals(X509KeyUsageFlags.NonRepudiation))
              throw new CryptographicException("Il certificato non ha l'estensione \"KeyUsage\" contenente \"NonRepudiation\".");

            if (!x509KeyUsageExtension.Critical)
              throw new CryptographicException("Il certificato non ha l'estensione \"KeyUsage\" marcata critica.");

            break;

          // Certificate Policies
          case "2.5.29.32":
            // The rule runs on the single-line text from Format(false). It needs an "=" followed
            // by a dotted number, then "=CPS", then an http, https, ftp or ftps URL.
            foundCertPolicyExtension = true;

            // must contain the URL that points to the Certificate Practice Statement (CPS) and the OID of the relevant Certificate Policy
            if (!Regex.IsMatch(extension.Format(false), "=([0-9]+\\.?)+.+=CPS.+(http|ftp)s?://", RegexOptions.IgnoreCase))
              throw new CryptographicException("Il certificato non ha l'estensione \"certificatePolicies\" correttamente valorizzata; deve contenere l'OID della Certificate Policy e l'URL che punta al Certificate Practice Statement (CPS).");

            if (extension.Critical)
              throw new CryptographicException("Il certificato ha erroneamente l'estensione \"certificatePolicies\" marcata critica.");
            
            break;

          // CRL Distribution Points
          case "2.5.29.31":
            
            // must contain the entry (HTTP or LDAP) for downloading anonymously the CRL
            if (Regex.IsMatch(extension.Format(false), "CRL.+=(http|ldap)://", RegexOptions.IgnoreCase))
              foundCrlDistPointExtension = true;

            // foundCrlDistPointExtension is set only when an HTTP or LDAP URL appears. A present
            // extension without one is therefore reported at the end as missing or not correctly
            // valued.
            if (extension.Critical)
              throw new CryptographicException("Il certificato ha erroneamente l'estensione \"crlDistributionPoints\" marcata critica.");

            break;
          
          // Authority Key Identifier
          case "2.5.29.35":
            foundAuthKeyIdCertPolicyExtension = true;
            // must contain at least the authority certificate keyIdentifier [0]
            try
            {
              // Finds the first element inside the outer SEQUENCE. Byte 0x80 is the context tag
              // [0] of a primitive value, and it must also have a nonzero length. An identifier
              // holding only the issuer and serial fields fails, and any parsing exception is
              // reported the same way.
              int sequencePos = ASN1DERHelper.SequenceFirstTagPosition(extension.RawData, 0);
              if (extension.RawData[sequencePos] != 0x80)
                throw new Exception();

              if (ASN1DERHelper.TagValueLenght(extension.RawData, sequencePos) == 0)
                throw new Exception();
            }
            catch
            {
              throw new CryptographicException("Il certificato non ha l'estensione \"authorityKeyIdentifier\" correttamente valorizzata; deve contenere almeno il campo keyIdentifier.");
            }

            if (extension.Critical)
              throw new CryptographicException("Il certificato ha erroneamente l'estensione \"authorityKeyIdentifier\" marcata critica.");

            break;

          // Subject Key Identifier
          case "2.5.29.14":
            // Only the formatted text is checked for emptiness; the key identifier bytes are not
            // examined.
            foundSubjKeyIdCertPolicyExtension = true;
            // must contain the keyidentifier
            if (string.IsNullOrEmpty(extension.Format(false)))
              throw new CryptographicException("Il certificato non ha l'estensione \"subjectKeyIdentifier\" correttamente valorizzata; deve contenere il keyIdentifier.");

            if (extension.Critical)
              throw new CryptographicException("Il certificato ha erroneamente l'estensione \"subjectKeyIdentifier\" marcata critica.");

            break;

          // QCStatements
          case "1.3.6.1.5.5.7.1.3":

            // The three statement flags start false for this extension and are set while walking
            // its statements.
            foundQCStatementsCertPolicyExtension = true;
            // QC statements must contain the id-etsi-qcs-QcCompliance, id-etsi-qcs-QcRetentionPeriod, id-etsi-qcs-QcSSCD

            bool qcStatementsCertPolicyExtensionQC_Compliance = false;
            bool qcStatementsCertPolicyExtensionQcRetentionPeriod = false;
            bool qcStatementsCertPolicyExtensionQcSSCD = false;

            try
            {
              // Each statement is itself a SEQUENCE whose first element is the statement OID. The
              // walk starts at the first statement inside the outer SEQUENCE.
              int currSequencePos = ASN1DERHelper.SequenceFirstTagPosition(extension.RawData, 0);
              while (currSequencePos != -1)
              {
                // Points at the statement's OID, which is compared with the three recognised
                // identifiers.
                int currStatementPos = ASN1DERHelper.SequenceFirstTagPosition(extension.RawData, currSequencePos);

                if (ASN1DERHelper.IsOID("0.4.0.1862.1.1", extension.RawData, currStatementPos))
                  qcStatementsCertPolicyExtensionQC_Compliance = true;
                else if (ASN1DERHelper.IsOID("0.4.0.1862.1.3", extension.RawData, currStatementPos))
                {
                  // The element after the retention OID is taken as its INTEGER, and TagValue
                  // yields its content bytes in big-endian order.
                  byte[] tagValue = ASN1DERHelper.TagValue(extension.RawData, ASN1DERHelper.NextTagPosition(extension.RawData, currStatementPos));
                  // A first content byte below 0x80 means a non-negative INTEGER. Negative values
                  // never set the retention flag.
                  if (tagValue[0] < 0x80)
                  {
                    // This is an unsigned integer
                    if (tagValue[0] == 0x00)
                    {
                      // We remove the forced 0x00, 0x00, 0x00 to avoid invalid overflow at next step
                      Array.Reverse(tagValue, 1, tagValue.Length - 1);
                    }
                    else
                    {
                      // After reversal, index i carries weight 256 to the power i. For content
                      // bytes 0x01 0x00, the reversed array is 0x00 0x01, so value = 0*1 + 1*256 =
                      // 256.
                      Array.Reverse(tagValue, 0, tagValue.Length);
                    }
                    // For a one-byte content 0x14 the loop gives 20, which passes; 0x13 gives 19,
                    // which leaves the retention flag false.
                    int value = 0;
                    for (int i = 0; i < tagValue.Length; i++)
                    {
                      int exp = 1;
                      for (int j = 1; j <= i; j++)
                        exp *= 256;
                      value += tagValue[i] * exp;
                    }
                    // The retention period must be at least 20 to count.
                    if (value >= 20)
                      qcStatementsCertPolicyExtensionQcRetentionPeriod = true;
                  }
                }
                else if (ASN1DERHelper.IsOID("0.4.0.1862.1.4", extension.RawData, currStatementPos))
                  qcStatementsCertPolicyExtensionQcSSCD = true;

                // Moves to the next statement in the outer SEQUENCE. The walk ends when
                // NextTagPosition returns -1.
                currSequencePos = ASN1DERHelper.NextTagPosition(extension.RawData, currSequencePos);
              }
            }
            catch
            {
              // Any exception while walking the encoding, including reading past the end of
              // RawData, becomes this single message.
              throw new CryptographicException("Il certificato non ha l'estensione \"qcStatements\" correttamente valorizzata.");
            }

            // All three statements are required, and the first missing one is reported in the
            // order Compliance, RetentionPeriod, SSCD.
            if (!qcStatementsCertPolicyExtensionQC_Compliance)
              throw new CryptographicException("Il certificato non ha l'estensione \"qcStatements\" correttamente valorizzata, id-etsi-qcs-QcCompliance assente o errato.");

            if (!qcStatementsCertPolicyExtensionQcRetentionPeriod)
              throw new CryptographicException("Il certificato non ha l'estensione \"qcStatements\" correttamente valorizzata, id-etsi-qcs-QcRetentionPeriod assente o errato.");

            if (!qcStatementsCertPolicyExtensionQcSSCD)
              throw new CryptographicException("Il certificato non ha l'estensione \"qcStatements\" correttamente valorizzata, id-etsi-qcs-QcSSCD assente o errato.");

            if (extension.Critical)
              throw new CryptographicException("Il certificato ha erroneamente l'estensione \"qcStatements\" marcata critica.");

            break;

          // Unknown extensions are accepted when non-critical. A critical one is named by friendly
          // name and OID, and a null friendly name simply concatenates as empty.
          default:
            if (extension.Critical)
              throw new CryptographicException("Il certificato ha erroneamente l'estensione \"" + extension.Oid.FriendlyName + "\" (" + extension.Oid.Value + ") marcata critica.");
            break;
        }
      }

      // Check if needed Extensions are present
      if (!foundKeyUsageExtension)
        throw new CryptographicException("Il certificato non ha l'estensione \"KeyUsage\".");

      if (!foundCertPolicyExtension)
        throw new CryptographicException("Il certificato non ha l'estensione \"certificatePolicies\".");

      if (!foundCrlDistPointExtension)
        throw new CryptographicException("Il certificato non ha l'estensione \"crlDistributionPoints\",  oppure non è correttamente valorizzata; deve essere presente l'URL HTTP oppure LDAP per consentire lo scaricamento anonimo della CRL.");

      if (!foundAuthKeyIdCertPolicyExtension)
        throw new CryptographicException("Il certificato non ha l'estensione \"authorityKeyIdentifier\".");

      if (!foundSubjKeyIdCertPolicyExtension)
        throw new CryptographicException("Il certificato non ha l'estensione \"subjectKeyIdentifier\".");

      if (!foundQCStatementsCertPolicyExtension)
        throw new CryptographicException("Il certificato non ha l'estensione \"qcStatements\".");

      // These checks run after every extension has passed.
      if (certificate.PublicKey == null)
        throw new CryptographicException("Il certificato non ha la chiave pubblica.");

      if (certificate.NotBefore == null)
        throw new CryptographicException("Il certificato non ha la data di inizio di validità.");

      if (certificate.NotAfter == null)
        throw new CryptographicException("Il certificato non ha la data di fine di validità.");

      // A null or empty serial number string is rejected.
      if (string.IsNullOrEmpty(certificate.SerialNumber))
        throw new CryptographicException("Il certificato manca del numero seriale.");

      #endregion
    }

    /// <summary>
    /// Same structure as IsSignerCertificate, with a different profile. Key usage must be exactly
    /// DigitalSignature, the extended key usage must hold only timeStamping and be critical, and
    /// there are no Subject, CRL or qcStatements requirements.
    /// </summary>
    internal static void IsTimestampCertificate(X509Certificate2 certificate)
    {
      #region Certificate data

      // Certificate Data
      bool foundKeyUsageExtension = false;
      bool foundExtKeyUsageExtension = false;
      bool foundCertPolicyExtension = false;
      bool foundAuthKeyIdCertPolicyExtension = false;
      bool foundSubjKeyIdCertPolicyExtension = false;
      foreach (X509Extension extension in certificate.Extensions)
      {
        switch (extension.Oid.Value)
        {
          // Key Usage
          case SecurityIDs.OID_KEY_USAGE:
            foundKeyUsageExtension = true;
            X509KeyUsageExtension x509KeyUsageExtension = new X509KeyUsageExtension();
            x509KeyUsageExtension.CopyFrom(extension);
            if (!x509KeyUsageExtension.KeyUsages.Equals(X509KeyUsageFlags.DigitalSignature))
              throw new CryptographicException("Il certificato della marca temporale non ha l'estensione \"KeyUsage\" contenente \"DigitalSignature\".");

            if (!x509KeyUsageExtension.Critical)
              throw new CryptographicException("Il certificato della marca temporale non ha l'estensione \"KeyUsage\" marcata critica.");

            break;

          // Extended Key Usage
          case "2.5.29.37":
            foundExtKeyUsageExtension = true;
            try
            {
              // The first element of the usage SEQUENCE must be the timeStamping OID.
              int sequencePos = ASN1DERHelper.SequenceFirstTagPosition(extension.RawData, 0);

              if (!ASN1DERHelper.IsOID("1.3.6.1.5.5.7.3.8", extension.RawData, sequencePos)) // OID of TSA
                throw new Exception();

              // A second purpose is rejected, so timeStamping together with any other purpose
              // fails.
              if (ASN1DERHelper.NextTagPosition(extension.RawData, sequencePos) != -1)
                throw new Exception();
            }
            catch
            {
              throw new CryptographicException("Il certificato della marca temporale non ha l'estensione \"extendedKeyUsage\" correttamente valorizzata; deve contenere esclusivamente il campo keyPurposeId=timeStamping.");
            }

            // Unlike the other extensions here, extended key usage must be critical.
            if (!extension.Critical)
              throw new CryptographicException("Il certificato della marca temporale non ha l'estensione \"extendedKeyUsage\" marcata critica.");

            break;

          // Certificate Policies
          case "2.5.29.32":
            foundCertPolicyExtension = true;
            // must contain the URL that points to the Certificate Practice Statement (CPS) and the OID of the relevant Certificate Policy
            if (!Regex.IsMatch(extension.Format(false), "=([0-9]+\\.?)+.+=CPS.+(http|ftp)s?://", RegexOptions.IgnoreCase))
              throw new CryptographicException("Il certificato della marca temporale non ha l'estensione \"certificatePolicies\" correttamente valorizzata; deve contenere l'OID della Certificate Policy e l'URL che punta al Certificate Practice Statement (CPS).");

            if (extension.Critical)
              throw new CryptographicException("Il certificato della marca temporale ha erroneamente l'estensione \"certificatePolicies\" marcata critica.");

            break;

          // Authority Key Identifier
          case "2.5.29.35":
            foundAuthKeyIdCertPolicyExtension = true;
            // must contain at least the authority certificate keyIdentifier [0]
            try
            {
              int sequencePos = ASN1DERHelper.SequenceFirstTagPosition(extension.RawData, 0);
              if (extension.RawData[sequencePos] != 0x80)
                throw new Exception();

              if (ASN1DERHelper.TagValueLenght(extension.RawData, sequencePos) == 0)
                throw new Exception();
            }
            catch
            {
              throw new CryptographicException("Il certificato della marca temporale non ha l'estensione \"authorityKeyIdentifier\" correttamente valorizzata; deve contenere almeno il campo keyIdentifier.");
            }

            if (extension.Critical)
              throw new CryptographicException("Il certificato della marca temporale ha erroneamente l'estensione \"authorityKeyIdentifier\" marcata critica.");

            break;

          // Subject Key Identifier
          case "2.5.29.14":
            foundSubjKeyIdCertPolicyExtension = true;
            // must contain the keyid
            if (string.IsNullOrEmpty(extension.Format(false)))
              throw new CryptographicException("Il certificato della marca temporale non ha l'estensione \"subjectKeyIdentifier\" correttamente valorizzata; deve contenere il keyIdentifier.");

            if (extension.Critical)
              throw new CryptographicException("Il certificato della marca temporale ha erroneamente l'estensione \"subjectKeyIdentifier\" marcata critica.");

            break;

          default:
            if (extension.Critical)
              throw new CryptographicException("Il certificato della marca temporale ha erroneamente l'estensione \"" + extension.Oid.FriendlyName + "\" (" + extension.Oid.Value + ") marcata critica.");
            break;
        }
      }

      // Check if needed Extensions are present
      if (!foundKeyUsageExtension)
        throw new CryptographicException("Il certificato della marca temporale non ha l'estensione \"KeyUsage\".");

      if (!foundCertPolicyExtension)
        throw new CryptographicException("Il certificato della marca temporale non ha l'estensione \"certificatePolicies\".");

      if (!foundExtKeyUsageExtension)
        throw new CryptographicException("Il certificato della marca temporale non ha l'estensione \"crlDistributionPoints\".");

      if (!foundAuthKeyIdCertPolicyExtension)
        throw new CryptographicException("Il certificato della marca temporale non ha l'estensione \"authorityKeyIdentifier\".");

      if (!foundSubjKeyIdCertPolicyExtension)
        throw new CryptographicException("Il certificato della marca temporale non ha l'estensione \"subjectKeyIdentifier\".");

      #endregion
    }

    /// <summary>
    /// Loads the signed list and adds every certificate to the CurrentUser Root store, then returns
    /// them. The store is opened before the try, so a failed Open throws with nothing to close. A
    /// failed load adds nothing, but the store is still closed.
    /// </summary>
    private static X509Certificate2Collection updateCNIPACertificateStore(string cnipaFilePath)
    {
      X509Certificate2Collection certificates = new X509Certificate2Collection();
      X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
      store.Open(OpenFlags.ReadWrite);

      try
      {
        certificates = loadCNIPACertificates(cnipaFilePath);
        store.AddRange(certificates);
      }
      finally
      {
        store.Close();
      }

      return certificates;
    }

    /// <summary>
    /// Reads the file as CMS SignedData, verifies the signature, pins the first signer to an
    /// embedded resource certificate, and imports certificates from the zip carried as content.
    /// Every failure is wrapped in one generic Exception, with the cause kept as the inner
    /// exception.
    /// </summary>
    private static X509Certificate2Collection loadCNIPACertificates(string cnipaFilePath)
    {
      X509Certificate2Collection certificates = new X509Certificate2Collection();

      try
      {
        SignedCms cms = new SignedCms();
        cms.Decode(File.ReadAllBytes(cnipaFilePath));
        // With true, only the signature is checked, not the signer's chain. Trust in the signer
        // comes from the thumbprint comparison that follows.
        cms.CheckSignature(true);

        X509Certificate2 ufficioSicurezzaDigitPACert = new X509Certificate2(Properties.Resources.UfficioSicurezzaDigitPA);
        // Only the first SignerInfo is compared. A file whose first signer has another certificate
        // is rejected even if it carries other signers.
        if (!cms.SignerInfos[0].Certificate.Thumbprint.Equals(ufficioSicurezzaDigitPACert.Thumbprint))
          throw new Exception("Firma effettuata con un certificato non previsto.");

        // Only entries whose names end in .cer, .crt, .der or .b64 are read. Other entries are
        // ignored, and an archive with none yields an empty collection.
        foreach (ZipEntry entry in ZipFile.Read(new MemoryStream(cms.ContentInfo.Content)).SelectEntries("name = *.cer OR name = *.crt OR name = *.der OR name = *.b64"))
        {
          MemoryStream tempStream = new MemoryStream();
          entry.Extract(tempStream);
          certificates.Import(tempStream.ToArray());
        }
      }
      catch (Exception e)
      {
        throw new Exception("File di lista dei certifica del CNIPA non valido.", e);
      }

      return certificates;
    }

    /// <summary>
    /// Installs the list into the CurrentUser Root store whatever the Windows version, and discards
    /// the returned collection.
    /// </summary>
    public static void UpdateCNIPACertificates(string cnipaFilePath)
    {
      updateCNIPACertificateStore(cnipaFilePath);
    }

    // Update the CNIPA certificate list on local filesystem, then load it (on older systems also into the Windows Certificate Store)
    public static string UpdateCNIPAFile(string cnipaDownloadPage, string cnipaFilePath)
    {
      // Detect which CNIPA link is now valid
      // Gets the page
      Uri cnipaLink = new Uri(cnipaDownloadPage);
      // Default credentials serve both the proxy and the target server.
      WebClient webClient = new WebClient();
      webClient.Proxy = WebRequest.DefaultWebProxy;
      webClient.Proxy.Credentials = CredentialCache.DefaultCredentials;
      webClient.Credentials = CredentialCache.DefaultCredentials;
      // Downloads the page as a string. Network or HTTP errors propagate as WebException.
      string content = webClient.DownloadString(cnipaLink);
      // Detects the valid entry
      Match match = Regex.Match(content, "href=\"(.+)\"", RegexOptions.IgnoreCase);
      // Only the first href match in the page is used, so the list link must be the first one
      // matched.
      if (!match.Success)
        throw new Exception("Non è presente il link al file della lista dei certificati nella pagina del CNIPA all'url specificato.");
      // A relative href is resolved against the page address; an absolute one is used as is.
      Uri cnipaRealLink = new Uri(match.Groups[1].ToString(), UriKind.RelativeOrAbsolute);
      if (!cnipaRealLink.IsAbsoluteUri)
        cnipaRealLink = new Uri(cnipaLink, cnipaRealLink);
      // Takes the last path segment as the file name. For a path /a/b/list.zip.p7m this gives
      // list.zip.p7m.
      string newCnipaFilename = cnipaRealLink.AbsolutePath.Substring(cnipaRealLink.AbsolutePath.LastIndexOf("/") + 1);

      // Check if a new valid file is present at the new link, update it
      if (!File.Exists(cnipaFilePath) || !newCnipaFilename.Equals(Path.GetFileName(cnipaFilePath)))
      {
        // A download happens only when the local file is missing or its name differs from the
        // linked one, so a same-named file is kept without comparing contents. The new file goes
        // in the same directory, or "." when cnipaFilePath has none: lists\old.p7m with new.p7m
        // gives lists\new.p7m.
        string cnipaNewFilePath = (Path.GetDirectoryName(cnipaFilePath) != "" ? Path.GetDirectoryName(cnipaFilePath) : ".") + "\\" + newCnipaFilename;
        // The file is written before it is validated. If loading throws, the new file remains and
        // the old one is not deleted.
        webClient.DownloadFile(cnipaRealLink, cnipaNewFilePath);

        // Replace inside Windows Certificate Store
        if (!IsMoreThanVista)
          updateCNIPACertificateStore(cnipaNewFilePath);
        else
          loadCNIPACertificates(cnipaNewFilePath);

        // The old file is removed only after the new one loaded without error, and never when the
        // names match.
        if (File.Exists(cnipaFilePath) && !newCnipaFilename.Equals(Path.GetFileName(cnipaFilePath)))
          File.Delete(cnipaFilePath);

        // Callers should use the returned path from now on, since the previous file may have been
        // deleted.
        return cnipaNewFilePath;
      }

      // Nothing changed, so the existing path is returned.
      return cnipaFilePath;
    }

    #region Constants

    /// <summary>
    /// Base chain policy identifier passed to CertVerifyCertificateChainPolicy as a pointer-sized
    /// integer.
    /// </summary>
    private const int CERT_CHAIN_POLICY_BASE = 1;
    public enum CLRVerification { OnLine, OffLine }
    /// <summary>
    /// These flags are combined into the dwFlags argument of CertGetCertificateChain, and only when
    /// revocation is checked.
    /// </summary>
    private const uint CERT_CHAIN_REVOCATION_ACCUMULATIVE_TIMEOUT = 0x08000000;
    private const uint CERT_CHAIN_REVOCATION_CHECK_CHAIN = 0x20000000;
    private const uint CERT_CHAIN_REVOCATION_CHECK_CACHE_ONLY = 0x80000000;
    private const uint CERT_CHAIN_TIMESTAMP_TIME = 0x00000200;
    /// <summary>
    /// Memory store provider identifier, passed to CertOpenStore through an IntPtr.
    /// </summary>
    private const int CERT_STORE_PROV_MEMORY = 2;
    private const uint CERT_STORE_ENUM_ARCHIVED_FLAG = 0x00000200;
    private const uint CERT_STORE_CREATE_NEW_FLAG = 0x00002000;
    private const uint CERT_CHAIN_CACHE_END_CERT = 0x00000001;
    private const uint CERT_CHAIN_ENABLE_CACHE_AUTO_UPDATE = 0x00000010;
    /// <summary>
    /// Add disposition that keeps an existing matching certificate instead of failing on
    /// duplicates.
    /// </summary>
    private const uint CERT_STORE_ADD_USE_EXISTING = 0x2;
    /// <summary>
    /// Encoding types OR-ed together when opening the store that holds the listed certificates.
    /// </summary>
    private const uint X509_ASN_ENCODING = 0x00000001;
    private const uint PKCS_7_ASN_ENCODING = 0x00010000;

    #endregion
  }
}
