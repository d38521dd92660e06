/*
 * Migration contract that reads user and group information for a request, then applies lists of id
 * updates for users and for groups.
 */
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXUsers
{
    public interface IWKBMigration
    {
        IList<TELVORIXUserMigration> ReadUsersInfo(ReadUsersInfoRequest readUsersInfoRequest);
        IList<TELVORIXGroupMigration> ReadGroupsInfo(ReadGroupsInfoRequest readGroupsInfoRequest);
        void UpdateVALLAREXUsersId(IList<UpdateVALLAREXUsersIdrequest> listOfUpdateVALLAREXUsersIdrequest);
        void UpdateWKIgroupsId(IList<UpdateVALLAREXGroupsIdrequest> listOfUpdateVALLAREXGroupsIdrequest);
    }
}
