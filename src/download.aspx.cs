using System;
using System.Configuration;
using System.IO;

namespace LanraVex.Modules.LanraVexGallery
{
    public class DesktopModules_LanraVexGallery_Download : System.Web.UI.Page
    {
        #region Methods

        /// <summary>
        /// Reverses GetImageDownURL and GetLighboxImageDownURL: the "file" value is the Base64 of
        /// the encrypted path of the file (the query string has already undone the URL encoding).
        /// The named file goes out as an attachment; a value that does not decrypt, or names no
        /// file, answers 404.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string file = null;
            try
            {
                byte[] encbuff = Convert.FromBase64String(Request.QueryString["file"]);
                file = Server.MapPath(StringHelpers.Decryption(encbuff, ConfigurationManager.AppSettings["LanraVexGalleryDownloadKey"]));
            }
            catch (Exception)
            {
            }

            if (file == null || !File.Exists(file))
            {
                Response.StatusCode = 404;
                Response.End();
                return;
            }
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Path.GetFileName(file) + "\"");
            Response.TransmitFile(file);
            Response.End();
        }

        #endregion
    }
}
