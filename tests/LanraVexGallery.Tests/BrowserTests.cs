/*
 * Loads the example page in headless Chromium and checks the DOM after the carousel's scripts ran,
 * so the tests see what the scripts changed rather than the HTML the server sent.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace LanraVexGallery.Tests
{
    /// <summary>
    /// The carousel in headless Chromium: the page's DOM after its scripts ran.
    /// </summary>
    [Collection("site")]
    public class BrowserTests
    {
        private readonly SiteFixture site;

        public BrowserTests(SiteFixture site)
        {
            this.site = site;
        }

        private string DumpDom(string query)
        {
            string profile = Path.Combine(Path.GetTempPath(), "lvg-chromium");
            // --virtual-time-budget lets the page's timers and scripts run for 2000 ms of virtual
            // time before --dump-dom prints the DOM to standard output, and every call reuses the
            // same profile folder.
            ProcessStartInfo start = new ProcessStartInfo("chromium", "--headless --no-sandbox --disable-gpu --disable-quic --no-first-run --disable-background-networking "
                + "--disable-component-update --disable-sync --user-data-dir=" + profile + " --virtual-time-budget=2000 --dump-dom \"" + site.Client.BaseAddress + "Default.aspx?" + query + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process chromium = Process.Start(start))
            {
                // Draining standard error asynchronously keeps a full error pipe from stalling
                // chromium while standard output is read to its end.
                chromium.BeginErrorReadLine();
                string dom = chromium.StandardOutput.ReadToEnd();
                chromium.WaitForExit();
                return dom;
            }
        }

        [Fact]
        public void OpenImageUrl_ShowsThatItem()
        {
            string dom = DumpDom("mid=1&open=3#1/3");
            Assert.Contains("<li class=\"lvg-slide lvg-current\" data-pid=\"3\"", dom);
            Assert.Contains("<li class=\"lvg-slide\" data-pid=\"1\"", dom);
        }
    }
}
