/*
 * Checks and grants rights for the account behind the well-known World SID, and tests whether the
 * current user is in the built-in Administrators role. The SID is translated once into an account
 * name that all methods share. Every access list is read with its rules translated to NTAccount,
 * so both sides of each comparison are account names. Each ACL method runs inside a TraceContext
 * and logs caught exceptions through it, turning failures into false or, for the setter, into no
 * change.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace VALLAREX.Utils.Win32 {
    /// <summary>
    /// Classe contenente funzionalità relative alla sicurezza
    /// </summary>
    public static class SecurityUtils {
        /// <summary>
        /// Both fields are set when the class is first used; if translating the SID fails, that
        /// first use raises a TypeInitializationException, outside any method's own error handling.
        /// </summary>
        static private SecurityIdentifier ms_everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
		static private NTAccount ms_account = (NTAccount) ms_everyone.Translate(typeof(NTAccount));
		
		
		static public bool IsInWindowsAdministratorsGroup() {
			AppDomain lDomain = System.Threading.Thread.GetDomain();
			// Setting the policy to WindowsPrincipal makes Thread.CurrentPrincipal resolve to the
			// process's Windows identity for this AppDomain, which the cast on the next line
			// relies on.
			lDomain.SetPrincipalPolicy(System.Security.Principal.PrincipalPolicy.WindowsPrincipal);
			WindowsPrincipal lWP = (WindowsPrincipal) System.Threading.Thread.CurrentPrincipal;
			return lWP.IsInRole(WindowsBuiltInRole.Administrator);			
		}
		
		/// <summary>
		/// Verifica se la cartella pDir concede il controllo completo a ms_account (Everyone).
		/// </summary>
		static public bool DirectoryAsFullControl(String pDir) {
			using(Trace.TraceContext lTC = new Trace.TraceContext()) {
				// This check sits outside the try, so a missing directory throws to the caller
				// instead of returning false.
				if (!System.IO.Directory.Exists(pDir))
					throw new System.Exception("Directory " + pDir + " does not exists");
				try {
					DirectorySecurity lDSec = System.IO.Directory.GetAccessControl(pDir);
					// Passing true twice includes both explicit and inherited entries, so a grant
					// made on a parent folder also counts.
					AuthorizationRuleCollection lAcl = lDSec.GetAccessRules(true, true, typeof(NTAccount));
					// A rule matches only if it is Allow, names the same account and carries every
					// bit of FullControl; a partial grant such as Modify does not match.
					foreach (System.Security.AccessControl.FileSystemAccessRule fsRule in lAcl)
						if (((int)fsRule.AccessControlType == (int)AccessControlType.Allow)
						 && (fsRule.IdentityReference == (IdentityReference)ms_account)
						 && ((fsRule.FileSystemRights & System.Security.AccessControl.FileSystemRights.FullControl)
						  == System.Security.AccessControl.FileSystemRights.FullControl))
							return true;
				} catch (System.Exception lException) {
					lTC.TraceError(lException, System.Diagnostics.TraceEventType.Error);
					return false;
				}
			}
			return false;
		}
		/// <summary>
		/// Funzione che verifica se pSubKey sotto pRootKey concede il controllo completo a ms_account (Everyone).
		/// </summary>
		static public bool RegistryKeyAsFullControl(RegistryKey pRootKey, String pSubKey) {
			using(Trace.TraceContext lTC = new Trace.TraceContext()) {
    			try {
				    // OpenSubKey opens the key read-only; a missing subkey gives null and falls
				    // through to return false.
				    using (RegistryKey lRKey = pRootKey.OpenSubKey(pSubKey)) {
					    if (lRKey != null) {
						    RegistrySecurity lRSec = lRKey.GetAccessControl();
						    AuthorizationRuleCollection lAcl = lRSec.GetAccessRules(true, true, typeof(NTAccount));
						    // Here a rule matches on identity and on carrying all FullControl
						    // bits; its access type is not tested.
						    foreach (System.Security.AccessControl.RegistryAccessRule lRule in lAcl)
							    if ((lRule.IdentityReference == (IdentityReference)ms_account)
							      && ((lRule.RegistryRights & System.Security.AccessControl.RegistryRights.FullControl)
							       == System.Security.AccessControl.RegistryRights.FullControl))
								    return true;
					    }
					    return false;
				    }
				} catch (System.Exception lException) {
					lTC.TraceError(lException, System.Diagnostics.TraceEventType.Error);
					return false;
				}
			}
		}

		static public void SetFullControlToRegistryKey(RegistryKey pRootKey, String pSubKey) {
			using(Trace.TraceContext lTC = new Trace.TraceContext()) {
				try {
    				// The key is opened with write access for SetAccessControl; a missing subkey
    				// makes the method do nothing.
    				using (RegistryKey lRKey = pRootKey.OpenSubKey(pSubKey, true)) {
	    				if (lRKey != null) {
							// The security object starts empty, so the access list written holds
							// this one rule rather than one merged with the key's current entries.
							RegistrySecurity lRSec = new RegistrySecurity();
							// ContainerInherit and ObjectInherit with PropagationFlags.None let
							// subkeys below this key inherit the grant.
							RegistryAccessRule lRule = new RegistryAccessRule(ms_account,
                                                                              RegistryRights.FullControl,
                                                                              InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                                              PropagationFlags.None,
                                                                              AccessControlType.Allow);
							lRSec.AddAccessRule(lRule);
							lRKey.SetAccessControl(lRSec);
						}
					}
				} catch (System.Exception lException) {
					// Errors are only traced, so a caller cannot tell a failed grant from a
					// successful one except by calling RegistryKeyAsFullControl afterwards.
					lTC.TraceError(lException, System.Diagnostics.TraceEventType.Error);
				}
			}
		}
    }
}
