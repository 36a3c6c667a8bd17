// Stand-in for DotNetNuke's Localization service (the DNN host is not rebuilt): strings from the
// module's SharedResources.resx, the portal's languages from web.config's "PortalLanguages"
// setting, and the page's culture from the request's "language" parameter.
using System.Configuration;
using System.Globalization;
using System.Web;
using System.Xml;
using DotNetNuke.Entities.Portals;

namespace DotNetNuke.Services.Localization
{
    public class Localization
    {
        public static string GetString(string key, string resourceFileRoot)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(HttpContext.Current.Server.MapPath(resourceFileRoot + "App_LocalResources/SharedResources.resx"));
            XmlNode value = doc.SelectSingleNode("/root/data[@name='" + key + "']/value");
            return value == null ? null : value.InnerText;
        }

        public static int ActiveLanguagesByPortalID(int portalId)
        {
            string languages = ConfigurationManager.AppSettings["PortalLanguages"] ?? "";
            return languages.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries).Length;
        }

        public static CultureInfo GetPageLocale(PortalSettings portalSettings)
        {
            string language = HttpContext.Current.Request.QueryString["language"];
            return new CultureInfo(string.IsNullOrEmpty(language) ? portalSettings.DefaultLanguage : language);
        }
    }
}
