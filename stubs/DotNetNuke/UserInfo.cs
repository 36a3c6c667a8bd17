// Stand-in for DotNetNuke's UserInfo (the DNN host and its sign-in are not rebuilt): the user's
// id and role names, set by the host page.
using System;
using System.Linq;

namespace DotNetNuke.Entities.Users
{
    public class UserInfo
    {
        public int UserID { get; set; } = -1;

        public string[] Roles { get; set; } = new string[0];

        public bool IsInRole(string role)
        {
            return Roles.Contains(role, StringComparer.OrdinalIgnoreCase);
        }
    }
}
