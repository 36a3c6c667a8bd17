/*
 * Adds stylesheet links and script tags to the page header, skipping any URL already added during
 * the same request. The set of added URLs is kept in page.Items, so every ResourceManager made for
 * one page shares it, and a URL goes in once, at the point where it was first registered.
 */
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace LanraVex.Modules.LanraVexGallery
{
    /// <summary>
    /// Puts each stylesheet and script into the page's head once, in the order registered.
    /// </summary>
    public class ResourceManager
    {
        private readonly Page page;

        /// <summary>
        /// Stylesheets and scripts share this set, so one URL registered as both is added only the
        /// first time.
        /// </summary>
        private readonly HashSet<string> registered;

        public ResourceManager(Page page)
        {
            this.page = page;
            registered = page.Items["LanraVexGallery.Resources"] as HashSet<string>;
            if (registered == null)
            {
                registered = new HashSet<string>();
                page.Items["LanraVexGallery.Resources"] = registered;
            }
        }

        public void RegisterStyleSheet(string url)
        {
            // HashSet.Add returns false for a URL already in the set, so a repeated call adds
            // nothing to the header.
            if (registered.Add(url))
            {
                HtmlLink link = new HtmlLink();
                link.Href = url;
                link.Attributes["rel"] = "stylesheet";
                link.Attributes["type"] = "text/css";
                page.Header.Controls.Add(link);
            }
        }

        public void RegisterScript(string url)
        {
            if (registered.Add(url))
            {
                HtmlGenericControl script = new HtmlGenericControl("script");
                script.Attributes["src"] = url;
                script.Attributes["type"] = "text/javascript";
                page.Header.Controls.Add(script);
            }
        }
    }
}
