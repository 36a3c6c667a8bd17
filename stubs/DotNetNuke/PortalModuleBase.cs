// Stand-in for DotNetNuke's PortalModuleBase (the DNN host is not rebuilt): the members that
// the control reads, which the host page sets when it loads the control.
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;

namespace DotNetNuke.Entities.Modules
{
    public class PortalModuleBase : System.Web.UI.UserControl
    {
        #region Public properties
        public int ModuleId { get; set; }

        public int PortalId { get; set; }

        public PortalSettings PortalSettings { get; set; }

        public UserInfo UserInfo { get; set; }

        /// <summary>
        /// The signed-in user's id, -1 for an anonymous visitor.
        /// </summary>
        public int UserId
        {
            get { return UserInfo.UserID; }
        }

        /// <summary>
        /// The control's folder with a trailing '/', for example "/DesktopModules/LanraVexGallery/".
        /// </summary>
        public string ControlPath
        {
            get { return TemplateSourceDirectory.TrimEnd('/') + "/"; }
        }
        #endregion
    }
}
