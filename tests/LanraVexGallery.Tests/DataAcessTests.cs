/*
 * Calls DataAcess directly against the site database and checks the order of the rows and their
 * localized texts. SiteFixture seeds gallery 900 before any test of the "site" collection runs,
 * and the expected ids and texts come from that seed.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LanraVex.Modules.LanraVexGallery;
using Xunit;

namespace LanraVexGallery.Tests
{
    [Collection("site")]
    public class DataAcessTests
    {
        /// <summary>
        /// The fixture is taken only so that xUnit builds it, and with it seeds gallery 900, before
        /// these queries run.
        /// </summary>
        public DataAcessTests(SiteFixture site)
        {
        }

        private static int[] Ids(DataSet ds)
        {
            // The PictureID of each row, in the order the query returned the rows.
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => (int)r["PictureID"]).ToArray();
        }

        [Fact]
        public void Sorting_ByOrderOrMediaColumn_AscendingOrDescending()
        {
            // "Order" is not a column of Media, so OrderBy sorts by SortOrder, and "Descending"
            // gives this list reversed.
            Assert.Equal(new[] { 902, 903, 901, 904 }, Ids(DataAcess.GetRandomImagesFromGallerySorting(900, false, "Order", "Ascending")));
            Assert.Equal(new[] { 904, 901, 903, 902 }, Ids(DataAcess.GetRandomImagesFromGallerySorting(900, false, "Order", "Descending")));
            Assert.Equal(new[] { 903, 902, 901, 904 }, Ids(DataAcess.GetRandomImagesFromGallerySorting(900, false, "Title", "Ascending")));
            // A value that is no column of the media table sorts by the sort order.
            Assert.Equal(new[] { 902, 903, 901, 904 }, Ids(DataAcess.GetRandomImagesFromGallerySorting(900, false, "Title; DROP TABLE Media", "Ascending")));
        }

        [Fact]
        public void Sorting_Randomized_KeepsTheRowsInChangingOrder()
        {
            HashSet<string> orders = new HashSet<string>();
            for (int i = 0; i < 20; i++)
            {
                int[] ids = Ids(DataAcess.GetRandomImagesFromGallerySorting(900, true, "Order", "Ascending"));
                // Sorted, the ids are always the same four, so randomizing changes only the order
                // and never the rows.
                Assert.Equal(new[] { 901, 902, 903, 904 }, ids.OrderBy(id => id));
                orders.Add(string.Join(",", ids));
            }
            // Four rows have 24 orders, so twenty calls that all returned one order would be very
            // unlikely with RAND(); more than one distinct order shows the random sort was used.
            Assert.True(orders.Count > 1);
        }

        [Fact]
        public void SliderMedia_HasTheSameOrderAsTheOpenImageLookup()
        {
            // Both methods build their ORDER BY through OrderBy, so the slider gets the plain
            // lookup's order; with portal 1 the inner join on Galleries keeps no row of gallery
            // 900.
            Assert.Equal(Ids(DataAcess.GetRandomImagesFromGallerySorting(900, false, "Title", "Descending")),
                Ids(DataAcess.GetLocalizedImagesFromGallerySorting(0, 900, false, "Title", "Descending", "de-DE")));
            Assert.Empty(Ids(DataAcess.GetLocalizedImagesFromGallerySorting(1, 900, false, "Order", "Ascending", "en-US")));
        }

        [Fact]
        public void Locale_GivesLocalizedTextsElseTheOwn()
        {
            DataRow gallery = DataAcess.SelectLocalizedGalleryTitleDescription(0, 900, "de-DE").Tables[0].Rows[0];
            // ItemArray 1 and 2 are Title and Description in the SELECT's column order; fr-FR has
            // no localized row, so COALESCE falls back to the gallery's own title.
            Assert.Equal("Testgalerie", gallery.ItemArray[1]);
            Assert.Equal("Baeume", gallery.ItemArray[2]);
            Assert.Equal("Test gallery", DataAcess.SelectLocalizedGalleryTitleDescription(0, 900, "fr-FR").Tables[0].Rows[0].ItemArray[1]);

            DataTable media = DataAcess.GetLocalizedImagesFromGallerySorting(0, 900, false, "Order", "Ascending", "de-DE").Tables[0];
            // COALESCE works row by row: a media item with a de-DE text gets it, and the others
            // keep their own title.
            Assert.Equal(new[] { "Birch", "Espe", "Cedar", "Clip" }, media.Rows.Cast<DataRow>().Select(r => (string)r["Title"]));
            Assert.Equal("Eine Espe", media.Rows[1]["Description"]);
        }

        [Fact]
        public void BlogEntry_GivesTheGalleryInTheFifthColumn()
        {
            DataTable links = DataAcess.GetBlogEntryGalleries(0, 17, "e42").Tables[0];
            // ItemArray[4] is GalleryID, the fifth column of the SELECT; entry e43 has no link
            // rows, so its table is empty.
            Assert.Equal(900, links.Rows[0].ItemArray[4]);
            Assert.Empty(DataAcess.GetBlogEntryGalleries(0, 17, "e43").Tables[0].Rows);
        }
    }
}
