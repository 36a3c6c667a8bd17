/*
 * Holds what the tests of the "site" collection share. xUnit builds one SiteFixture for the
 * collection: it finds the repository root, points an HttpClient at the running site and runs the
 * gallery 900 seed script once. Tests then write per-module settings files with Settings and fetch
 * the example page with Get.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net.Http;
using System.Xml;
using MySqlConnector;
using Xunit;

namespace LanraVexGallery.Tests
{
    /// <summary>
    /// The site that start.sh assembled and started, and test gallery 900 in its database.
    /// </summary>
    public class SiteFixture
    {
        /// <summary>
        /// User-Agent values for a desktop browser and a mobile one, so tests can compare the
        /// players the page gives each.
        /// </summary>
        public const string Desktop = "Mozilla/5.0 (X11; Linux x86_64) Chrome/120.0 Safari/537.36";

        public const string Mobile = "Mozilla/5.0 (iPhone; CPU iPhone OS 17_0 like Mac OS X) Mobile/15E148";

        public readonly string Root;

        public readonly HttpClient Client = new HttpClient();

        public SiteFixture()
        {
            Root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder until a folder holding start.sh is found;
            // TrimEnd drops the trailing '/' so GetDirectoryName returns the parent and not the
            // same folder.
            while (!File.Exists(Path.Combine(Root, "start.sh")))
            {
                Root = Path.GetDirectoryName(Root.TrimEnd('/'));
            }
            // LVG_PORT, when set, replaces the default port 8080.
            Client.BaseAddress = new Uri("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("LVG_PORT") ?? "8080"));
            using (MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["SiteSqlServer"].ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(File.ReadAllText(Path.Combine(Root, "tests/LanraVexGallery.Tests/gallery900.sql")), con))
            {
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public string Site(string path)
        {
            return Path.Combine(Root, "site", path);
        }

        /// <summary>
        /// Writes GallerySettings{moduleId}.xml: the example module's settings with the given
        /// nodes set, as pairs of node name and value.
        /// </summary>
        public void Settings(int moduleId, params string[] nodes)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(Root, "example/GallerySettings1.xml"));
            // nodes holds name, value pairs: nodes[i] is a node name and nodes[i + 1] its value,
            // so an odd count throws on the last name.
            for (int i = 0; i < nodes.Length; i += 2)
            {
                // A name that the example file lacks is appended as a new child of the root, so
                // any setting can be written.
                XmlNode node = doc.DocumentElement.SelectSingleNode(nodes[i]) ?? doc.DocumentElement.AppendChild(doc.CreateElement(nodes[i]));
                node.InnerText = nodes[i + 1];
            }
            // Every call starts again from the example file, so settings from an earlier call for
            // the same module id are dropped, not merged.
            doc.Save(Site("DesktopModules/LanraVexGallery/GallerySettings" + moduleId + ".xml"));
        }

        public string Get(string query, string agent = Desktop, string accept = "text/html,image/webp,*/*")
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, "/Default.aspx?" + query);
            request.Headers.TryAddWithoutValidation("User-Agent", agent);
            request.Headers.TryAddWithoutValidation("Accept", accept);
            HttpResponseMessage response = Client.SendAsync(request).Result;
            // Any status other than 200 fails the calling test here, before the body is read.
            Assert.Equal(200, (int)response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }
}
