using System.Configuration;
using System.Data;
using MySqlConnector;

namespace LanraVex.Modules.LanraVexGallery
{
    /// <summary>
    /// Reads the galleries from the database named by web.config's SiteSqlServer connection string.
    /// </summary>
    public class DataAcess
    {
        #region Helpers

        private const string MediaColumns = "m.PictureID, m.GalleryID, m.Title, m.Description, m.FileName, m.FileExtension, m.MediaType, m.EmbedCode, m.MediaUrl, m.HiresImage, m.SortOrder";

        private static DataSet Fill(string sql, params MySqlParameter[] parameters)
        {
            using (MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["SiteSqlServer"].ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, con))
            {
                cmd.Parameters.AddRange(parameters);
                DataSet ds = new DataSet();
                new MySqlDataAdapter(cmd).Fill(ds);
                return ds;
            }
        }

        /// <summary>
        /// Random order, or the MediaSorting column ascending or "Descending". A value that is no
        /// column of the media table, such as "Order", sorts by the media's sort order. PictureID
        /// breaks ties, so that every caller gets the same order.
        /// </summary>
        private static string OrderBy(bool randomize, string sorting, string ascType)
        {
            if (randomize)
            {
                return " ORDER BY RAND()";
            }
            DataTable found = Fill("SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'Media' AND COLUMN_NAME = @sorting",
                new MySqlParameter("@sorting", sorting ?? "")).Tables[0];
            string column = found.Rows.Count > 0 ? found.Rows[0][0].ToString() : "SortOrder";
            return " ORDER BY m.`" + column + "`" + (ascType == "Descending" ? " DESC" : "") + ", m.PictureID";
        }

        #endregion

        #region Methods

        /// <summary>
        /// One row: the gallery id, then its title and description in the locale, else its own.
        /// </summary>
        public static DataSet SelectLocalizedGalleryTitleDescription(int portalId, int galleryId, string locale)
        {
            return Fill("SELECT g.GalleryID, COALESCE(gl.Title, g.Title) AS Title, COALESCE(gl.Description, g.Description) AS Description FROM Galleries g LEFT JOIN GalleryLocalization gl ON gl.GalleryID = g.GalleryID AND gl.Locale = @locale WHERE g.PortalID = @portalId AND g.GalleryID = @galleryId",
                new MySqlParameter("@locale", locale), new MySqlParameter("@portalId", portalId), new MySqlParameter("@galleryId", galleryId));
        }

        public static DataSet GetRandomImagesFromGallerySorting(int galleryId, bool randomize, string sorting, string ascType)
        {
            return Fill("SELECT " + MediaColumns + " FROM Media m WHERE m.GalleryID = @galleryId" + OrderBy(randomize, sorting, ascType),
                new MySqlParameter("@galleryId", galleryId));
        }

        /// <summary>
        /// The slider's media, in the same order as GetRandomImagesFromGallerySorting, with the
        /// titles and descriptions in the locale, else the media's own.
        /// </summary>
        public static DataSet GetLocalizedImagesFromGallerySorting(int portalId, int galleryId, bool randomize, string sorting, string ascType, string locale)
        {
            string columns = MediaColumns.Replace("m.Title, m.Description", "COALESCE(ml.Title, m.Title) AS Title, COALESCE(ml.Description, m.Description) AS Description");
            return Fill("SELECT " + columns + " FROM Media m INNER JOIN Galleries g ON g.GalleryID = m.GalleryID LEFT JOIN MediaLocalization ml ON ml.PictureID = m.PictureID AND ml.Locale = @locale WHERE g.PortalID = @portalId AND m.GalleryID = @galleryId" + OrderBy(randomize, sorting, ascType),
                new MySqlParameter("@locale", locale), new MySqlParameter("@portalId", portalId), new MySqlParameter("@galleryId", galleryId));
        }

        /// <summary>
        /// The links of the module's blog entry to its galleries; the gallery id is the fifth column.
        /// </summary>
        public static DataSet GetBlogEntryGalleries(int portalId, int moduleId, string entryId)
        {
            return Fill("SELECT LinkID, PortalID, ModuleID, EntryID, GalleryID FROM BlogEntryGalleries WHERE PortalID = @portalId AND ModuleID = @moduleId AND EntryID = @entryId",
                new MySqlParameter("@portalId", portalId), new MySqlParameter("@moduleId", moduleId), new MySqlParameter("@entryId", entryId));
        }

        #endregion
    }
}
