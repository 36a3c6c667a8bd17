<%-- Stands in for the DotNetNuke portal page (the host): loads the module control and hands it its
     module id (query "mid", default 1), portal 0, the portal settings and the user. The user is a
     stand-in sign-in: query "userid" and "roles" (semicolon-separated); without them the visitor
     is anonymous. --%>
<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" %>
<%@ Import Namespace="DotNetNuke.Entities.Modules" %>
<%@ Import Namespace="DotNetNuke.Entities.Portals" %>
<%@ Import Namespace="DotNetNuke.Entities.Users" %>
<script runat="server">
    protected void Page_Init(object sender, EventArgs e)
    {
        PortalModuleBase module = (PortalModuleBase)LoadControl("~/DesktopModules/LanraVexGallery/imagecarousel.ascx");
        module.ModuleId = Convert.ToInt32(Request.QueryString["mid"] ?? "1");
        module.PortalId = 0;
        module.PortalSettings = new PortalSettings { HomeDirectory = "/Portals/0", DefaultLanguage = "en-US" };
        module.UserInfo = new UserInfo
        {
            UserID = Convert.ToInt32(Request.QueryString["userid"] ?? "-1"),
            Roles = (Request.QueryString["roles"] ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
        };
        phModule.Controls.Add(module);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>LanraVex Gallery</title>
    <script type="text/javascript" src="/js/jquery.min.js"></script>
</head>
<body>
    <form runat="server">
        <asp:PlaceHolder ID="phModule" runat="server" />
    </form>
</body>
</html>
