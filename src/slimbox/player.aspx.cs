using System;
using System.Web.UI.HtmlControls;

namespace LanraVex.Modules.LanraVexGallery
{
    public class DesktopModules_LanraVexGallery_Player : System.Web.UI.Page
    {
        #region Protected Properties
        protected HtmlControl ifrVideo;

        protected HtmlControl imgPoster;
        #endregion

        #region Methods

        /// <summary>
        /// "first-url" is the YouTube URL with the player settings, which FixVimeo encoded as one
        /// parameter: it is shown in the iframe. "image" is the Vimeo thumbnail URL: it is shown
        /// as the image.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["first-url"] != null)
            {
                ifrVideo.Visible = true;
                ifrVideo.Attributes["src"] = Request.QueryString["first-url"];
            }
            else if (Request.QueryString["image"] != null)
            {
                imgPoster.Visible = true;
                imgPoster.Attributes["src"] = Request.QueryString["image"];
            }
        }

        #endregion
    }
}
