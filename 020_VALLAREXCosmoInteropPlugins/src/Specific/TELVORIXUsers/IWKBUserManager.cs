/*
 * Reads users by numeric id and groups by string id, and inserts, updates and deletes each. It
 * also sets a user's groups from a list of group ids.
 */
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXUsers
{
    public interface IWKBUserManager
    {
        IWKBUser ReadUserInfo(int vallarexUserId);
        IWKBGroup ReadGroupInfo(string vallarexGroupId);

        void InsertUser(IWKBUser telvorixUser);
        void UpdateUser(IWKBUser telvorixUser);
        void DeleteUser(IWKBUser telvorixUser);

        void InsertGroup(IWKBGroup telvorixGroup);
        void UpdateGroup(IWKBGroup telvorixGroup);
        void DeleteGroup(IWKBGroup telvorixGroup);

        void SetUserGroups(int vallarexUserId, IList<string> vallarexGroupIds);
    }
}
