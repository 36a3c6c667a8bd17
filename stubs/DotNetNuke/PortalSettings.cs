// Stand-in for DotNetNuke's PortalSettings (the DNN host is not rebuilt): the portal's home
// folder and default language, set by the host page.
namespace DotNetNuke.Entities.Portals
{
    public class PortalSettings
    {
        public string HomeDirectory { get; set; }

        public string DefaultLanguage { get; set; }
    }
}
