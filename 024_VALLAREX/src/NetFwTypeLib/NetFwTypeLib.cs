/*
 * COM interop declarations for the Windows Firewall policy object: INetFwPolicy2 reads the active
 * profile types and, through an indexer, gets or sets whether the firewall is enabled for a given
 * profile.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace NetFwTypeLib
{
    [TypeIdentifier, Guid("98325047-C671-4174-8D81-DEFCD3F03186"), ComImport]
    public interface INetFwPolicy2
    {
        [DispId(1)]
        int CurrentProfileTypes { get; }

        [IndexerName("FirewallEnabled")]
        bool this[[In] NET_FW_PROFILE_TYPE2_ profileType] { [DispId(2)] get; [param: In] [DispId(2)] set; }
    }

    [TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_PROFILE_TYPE2_")]
    public enum NET_FW_PROFILE_TYPE2_
    {
        /// <summary>
        /// Each profile is one bit; ALL is Int32.MaxValue, which sets every bit except the sign
        /// bit.
        /// </summary>
        NET_FW_PROFILE2_ALL = 2147483647,
        NET_FW_PROFILE2_DOMAIN = 1,
        NET_FW_PROFILE2_PRIVATE = 2,
        NET_FW_PROFILE2_PUBLIC = 4
    }
}
