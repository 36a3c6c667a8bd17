/*
 * Tests the control end to end by requesting the running site's Default.aspx and matching the HTML
 * it returns. In the query, mid picks the module and its GallerySettings file, language sets the
 * page locale, userid and roles set the visitor, and open names an item. Module 1 uses the example
 * settings, and Settings writes other module ids from that file, several of them with GalleryID
 * 900, the seeded gallery. The expected strings are exact markup, so changing spacing or attribute
 * order in the control breaks them.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace LanraVexGallery.Tests
{
    /// <summary>
    /// What the control does, through the example page of the running site.
    /// </summary>
    [Collection("site")]
    public class SiteTests
    {
        private readonly SiteFixture site;

        public SiteTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string[] Pids(string html)
        {
            // The data-pid of each slide, in page order, which is the media order the control
            // used.
            return Regex.Matches(html, "data-pid=\"(\\d+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        private static string Slide(string html, string pid)
        {
            // Matches lazily from the slide's data-pid to the first following </li>, with
            // Singleline so that . crosses line breaks; the result is empty when no slide has that
            // pid.
            return Regex.Match(html, "data-pid=\"" + pid + "\".*?</li>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Slider_OneSlidePerItem_WithCachedImageAltThemeWidthArrowsAndPager()
        {
            string html = site.Get("mid=1");
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Pids(html));
            Assert.Contains("src=\"/Portals/0/lanravexgallery/1/cache/slider/lake.webp\" alt=\"Lake at dawn\"", html);
            Assert.Contains("class=\"lvg-carousel LanraVexSlider\" style=\"width:980px\"", html);
            Assert.Contains("spriteUrl: '/js/imagecarouselicons/ImageCarousel2Icons.png'", html);
            Assert.Contains("middle: 200,", html);
            Assert.Contains("id=\"ModuleImageCarouselPager1\"", html);
        }

        [Fact]
        public void Slider_Webp_OnlyWhenEnabledAndAccepted()
        {
            // Without image/webp in Accept, the cached slider image is a jpg even though module 1
            // has WebP on.
            Assert.Contains("cache/slider/lake.jpg\"", site.Get("mid=1", accept: "text/html,*/*"));
            // With WebP off, module 11 gets a jpg even with the default Accept, which does list
            // image/webp.
            site.Settings(11, "EnableWebpImages", "0");
            Assert.Contains("/lanravexgallery/11/cache/slider/lake.jpg\"", site.Get("mid=11"));
        }

        [Fact]
        public void Slider_Settings_SortResponsiveSmallArrowsNoPager()
        {
            site.Settings(12, "GalleryID", "900", "MediaSorting", "Title", "MediaSortingAscType", "Descending",
                "FixedResponsiveLayoutTypeSelect", "Responsive", "ImageCarouselArrows", "small.png", "PagingVisible", "0");
            string html = site.Get("mid=12");
            // Title descending reverses the ascending order 903, 902, 901, 904 that DataAcessTests
            // checks.
            Assert.Equal(new[] { "904", "901", "902", "903" }, Pids(html));
            Assert.Contains("style=\"width:100%\"", html);
            Assert.Contains("spriteUrl: '/js/imagecarouselicons/small.png'", html);
            Assert.Contains("middle: 192,", html);
            Assert.Contains("pager: 'empty'", html);
        }

        [Fact]
        public void Header_GalleryTitleAndDescription_InThePageLanguage()
        {
            string html = site.Get("mid=1");
            Assert.Contains(">Alpine Journey</span>", html);
            Assert.Contains(">Lakes and peaks of a summer in the Alps.</span>", html);
            // The language parameter becomes the page locale, which picks the localized gallery
            // and media texts.
            string german = site.Get("mid=1&language=de-DE");
            Assert.Contains(">Alpenreise</span>", german);
            Assert.Contains(">See im Morgengrauen</h3>", german);
            // fr-FR has no localized text, so the gallery's own title is shown.
            Assert.Contains(">Alpine Journey</span>", site.Get("mid=1&language=fr-FR"));
        }

        [Fact]
        public void MediaTexts_FollowTheirSettings()
        {
            string slide = Slide(site.Get("mid=1"), "2");
            Assert.Contains("<h3 class=\"lvg-title\">Mountain pass</h3>", slide);
            // The slide description keeps the <br> as markup, while the info title and the
            // lightbox data-title carry it encoded as &lt;br&gt;.
            Assert.Contains("<div class=\"lvg-description\">The road over the pass.<br>Taken in July.</div>", slide);
            Assert.Contains("<span class=\"lvg-info\" title=\"The road over the pass.&lt;br&gt;Taken in July.\">", slide);
            Assert.Contains("data-title=\"The road over the pass.&lt;br&gt;Taken in July.\"", slide);

            // Each flag turns off one text: ShowTitle the gallery title, ShowMediaTitle the slide
            // title, ShowMediaDescription the description (the text block gets img-text-hide),
            // InfoButton the info icon and LightboxDescription the data-title, which is then
            // empty.
            site.Settings(13, "ShowTitle", "0", "ShowMediaTitle", "0", "ShowMediaDescription", "0", "InfoButton", "0", "LightboxDescription", "0");
            string html = site.Get("mid=13");
            slide = Slide(html, "2");
            Assert.DoesNotContain("Alpine Journey", html);
            Assert.Contains("lvg-text img-text-hide", slide);
            Assert.DoesNotContain("lvg-title", slide);
            Assert.DoesNotContain("lvg-info", slide);
            Assert.Contains("data-title=\"\"", slide);
        }

        [Fact]
        public void Links_LightboxGroup_OrMediaUrlInTheSameWindow()
        {
            Assert.Contains("href=\"/Portals/0/lanravexgallery/1/lake.jpg\" rel=\"lightbox[1]\" target=\"_blank\"", site.Get("mid=1"));
            site.Settings(14, "GalleryID", "900", "OpenMediaUrl", "1", "NewWindow", "1");
            string html = site.Get("mid=14");
            // Item 901 has a MediaUrl and links to it, and item 902 links to its image; the folder
            // under lanravexgallery is 14, the module id, not the gallery id 900.
            Assert.Contains("href=\"https://example.org/cedar\"  target=\"_self\"", Slide(html, "901"));
            Assert.Contains("href=\"/Portals/0/lanravexgallery/14/birch.jpg\"  target=\"_self\"", Slide(html, "902"));
        }

        [Fact]
        public void Videos_DesktopPlayers_PlayerPagesAndSizes()
        {
            string html = site.Get("mid=1");
            // The YouTube embed URL and its settings are URL-encoded into the one first-url value
            // of the player page.
            string youtube = Regex.Match(Slide(html, "4"), "src=\"(/DesktopModules/LanraVexGallery/slimbox/player.aspx\\?first-url=[^\"]*)\"").Groups[1].Value;
            Assert.StartsWith("/DesktopModules/LanraVexGallery/slimbox/player.aspx?first-url=https%3a%2f%2fwww.youtube-nocookie.com%2fembed%2faqz-KE-bpKQ%3fautoplay%3dfalse%26showinfo%3dtrue%26fs%3dtrue", youtube);
            Assert.Contains("data-lbox=\"dat_lbox_size={{width:560,height:315}}\"", Slide(html, "4"));
            // The href is HTML-decoded before the request; the player page then writes the decoded
            // embed URL into its iframe.
            Assert.Matches("<iframe [^>]*src=\"https://www.youtube-nocookie.com/embed/aqz-KE-bpKQ\\?autoplay=false&amp;showinfo=true&amp;fs=true\"",
                site.Client.GetStringAsync(WebUtility.HtmlDecode(youtube)).Result);
            // On desktop the Vimeo item gets the player page with its thumbnail as image, at 655
            // by 410.
            Assert.Contains("src=\"/DesktopModules/LanraVexGallery/slimbox/player.aspx?image=https://i.vimeocdn.com/video/76979871\" width=\"655\" height=\"410\"", Slide(html, "5"));
            Assert.Contains("src=\"https://i.vimeocdn.com/video/76979871\"", site.Client.GetStringAsync("/DesktopModules/LanraVexGallery/slimbox/player.aspx?image=https://i.vimeocdn.com/video/76979871").Result);

            site.Settings(15, "UseFlowPlayer", "1");
            Assert.Contains("<div class = \"flowplayer\" style= \"width:645px; height:365px;\"><iframe src=\"https://player.vimeo.com/video/76979871?title=0&byline=0&portrait=0\"", Slide(site.Get("mid=15"), "5"));
            // Rewriting module 14 from the example file drops the OpenMediaUrl and NewWindow that
            // another test set, so this result does not depend on test order.
            site.Settings(14, "GalleryID", "900");
            Assert.Contains("<div class=\"flowplayer\"><video src=\"/Portals/0/clip.mp4\"", Slide(site.Get("mid=14"), "904"));
        }

        [Fact]
        public void Videos_MobileAgents_GetHtml5Players()
        {
            // A mobile agent keeps the player page for YouTube, gets a direct Vimeo iframe instead
            // of the thumbnail page, and gets a plain video element for the mp4 clip.
            string html = site.Get("mid=1", SiteFixture.Mobile);
            Assert.Contains("slimbox/player.aspx?first-url=", Slide(html, "4"));
            Assert.Contains("<iframe src=\"https://player.vimeo.com/video/76979871?portrait=1&title=0\"", Slide(html, "5"));
            Assert.DoesNotContain("player.aspx?image=", html);
            site.Settings(14, "GalleryID", "900");
            string clip = Slide(site.Get("mid=14", SiteFixture.Mobile), "904");
            Assert.Contains("<video class=\"lvg-video\" src=\"/Portals/0/clip.mp4\"", clip);
            Assert.DoesNotContain("flowplayer", clip);
        }

        [Fact]
        public void Download_ForDownloadRoles_ServesTheHiresFile_AndAChangedValueIs404()
        {
            // userid and roles make the visitor a signed-in member of Downloaders; HtmlDecode
            // undoes the encoding of the href attribute.
            string url = WebUtility.HtmlDecode(Regex.Match(site.Get("mid=1&userid=2&roles=Downloaders"), "class=\"lvg-download\" href=\"([^\"]*)\"").Groups[1].Value);
            Assert.StartsWith("/DesktopModules/LanraVexGallery/download.aspx?file=", url);
            // The served bytes are those of the hires file, not those of the slider image.
            Assert.Equal(File.ReadAllBytes(site.Site("Portals/0/lanravexgallery/1/hires/lake-hires.jpg")), site.Client.GetByteArrayAsync(url).Result);

            // Changes the eighth-to-last character to "A", or to "B" when it already is "A", so
            // the value always differs; whether Base64, decryption or the file lookup then fails,
            // download.aspx answers 404.
            string changed = url.Substring(0, url.Length - 8) + (url.Substring(url.Length - 8, 1) == "A" ? "B" : "A") + url.Substring(url.Length - 7);
            Assert.Equal(HttpStatusCode.NotFound, site.Client.GetAsync(changed).Result.StatusCode);
        }

        [Fact]
        public void Download_AnonymousVisitors_OnlyWithAllUsers()
        {
            // With the example roles, neither an anonymous visitor nor a member of Subscribers
            // gets a download link.
            Assert.DoesNotContain("lvg-download", site.Get("mid=1"));
            Assert.DoesNotContain("lvg-download", site.Get("mid=1&userid=3&roles=Subscribers"));
            // AllUsers in DownloadRoles gives the link to anonymous visitors as well; Registered
            // Users gives it to a signed-in visitor (userid=2, no roles) but not to an anonymous
            // one.
            site.Settings(16, "DownloadRoles", "Downloaders;AllUsers");
            Assert.Contains("class=\"lvg-download\" href=\"/DesktopModules/LanraVexGallery/download.aspx?file=", site.Get("mid=16"));
            site.Settings(16, "DownloadRoles", "Registered Users");
            Assert.DoesNotContain("lvg-download", site.Get("mid=16"));
            Assert.Contains("lvg-download", site.Get("mid=16&userid=2"));
        }

        [Fact]
        public void Blog_EntryPicksTheGallery_WithoutItTheCarouselIsHidden()
        {
            // With IntegrateBlog the gallery comes from the blog entry named by the "entry"
            // parameter: e42 links gallery 900, shown here in its sort order.
            site.Settings(17, "IntegrateBlog", "True", "QueryString", "entry");
            Assert.Equal(new[] { "902", "903", "901", "904" }, Pids(site.Get("mid=17&entry=e42")));
            // Without the parameter the slides are left out, and an entry with no gallery link
            // hides the whole module.
            Assert.DoesNotContain("lvg-slides", site.Get("mid=17"));
            Assert.DoesNotContain("lvg-module", site.Get("mid=17&entry=e43"));
        }

        [Fact]
        public void OpenImage_ScriptTurnsTheCarouselToTheItem()
        {
            string html = site.Get("mid=1&open=3");
            // The ready script written for open=3 holds the module id and the item id.
            Assert.Contains("<script language=\"javascript\" type=\"text/javascript\">jQuery(document).ready(function () { var myurl='1/3'", html);
            // turn_page gets the module id and the item's zero-based position: 2 for item 3, the
            // third slide.
            Assert.Contains("turn_page(1,2);", html);
            site.Settings(21, "RandomizeMedia", "0");
            Assert.Contains("turn_page(21,2);", site.Get("mid=21&open=3"));
        }

        [Fact]
        public void DisableSlider_ShowsTheMessage_OtherDisplayTypesHide()
        {
            // A disabled slider shows the message in place of the slides; any DisplayType other
            // than the slider's hides the module.
            site.Settings(18, "DisableSlider", "true");
            string html = site.Get("mid=18");
            Assert.Contains("The slider is disabled.", html);
            Assert.DoesNotContain("lvg-slides", html);
            site.Settings(19, "DisplayType", "gallery");
            Assert.DoesNotContain("lvg-module", site.Get("mid=19"));
        }

        [Fact]
        public void PageResources_RegisteredInTheHeadAndServed()
        {
            string html = site.Get("mid=1");
            // Only URLs before </head> count, that is the ones registered in the head, in
            // registration order; the control folder's prefix is removed before comparing.
            string head = html.Substring(0, html.IndexOf("</head>"));
            string[] urls = Regex.Matches(head, "(?:href|src)=\"(/[^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "/js/jquery.min.js", "csspractice/LanraVexSlider.css", "csspractice/ABlack.css", "js/Gallery.js", "js/flowplayer-3.2.6.min.js",
                "css/tooltipx/jquery.qtip.min.css", "js/tooltipx/jquery.qtip.min.js", "js/lanravexgallery_widgets.js", "js/jquery.touchSwipe.min.js",
                "js/lanravexgallery_addition.js", "js/lightbox/jquery.lightbox.js" }, urls.Select(u => u.Replace("/DesktopModules/LanraVexGallery/", "")));
            // Each registered URL, and the files named after them, must be served with a success
            // status.
            foreach (string url in urls.Concat(new[] { "/DesktopModules/LanraVexGallery/css/PFolioDDM.css", "/DesktopModules/LanraVexGallery/css/NoMenuLine.png", "/js/imagecarouselicons/ImageCarousel2Icons.png" }))
            {
                Assert.True(site.Client.GetAsync(url).Result.IsSuccessStatusCode, url);
            }
            Assert.Contains("show: function () { $(this).fadeIn({ queue: false, duration: 200 }); },", html);
            Assert.Contains("hide: function () { $(this).fadeOut({ queue: false, length: 200 }); }", html);
            Assert.Contains("Show fullscreen", html);

            // With tooltips off the qtip files are not registered, and with LightboxShowFullscreen
            // 0 neither the lightbox script nor its "Show fullscreen" text appears.
            site.Settings(20, "ShowToolTips", "0", "LightboxShowFullscreen", "0");
            html = site.Get("mid=20");
            Assert.DoesNotContain("jquery.qtip", html);
            Assert.DoesNotContain("jquery.lightbox.js", html);
            Assert.DoesNotContain("Show fullscreen", html);
        }
    }
}
