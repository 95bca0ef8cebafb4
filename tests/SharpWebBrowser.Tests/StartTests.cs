/*
 * Checks first-run and restart behaviour. A first Browser writes the default settings and window
 * geometry to SWBCore2.config on Exit, and a second Browser built with a start URL restores that
 * geometry and navigates to the URL. The constructor runs Browser.Clean so that the first Browser
 * really is a first start.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RenviRia.SharpWebBrowser;
using Xunit;

namespace SharpWebBrowser.Tests
{
    public class StartTests
    {
        public StartTests()
        {
            Browser.Clean();
        }

        [Fact]
        public void FirstStartWritesTheDefaultsAndTheNextRestoresTheWindow()
        {
            using (var b = new Browser())
            {
                Assert.Equal(1, b.Tabs.TabCount);
                Assert.Equal("ファイル(&F)", b.Item<ToolStripMenuItem>("menuBrowserToolStripMenuItem").Text);
                // On the first start only the default home page is navigated.
                Assert.Equal(new[] { "Go http://www.google.com" }, Engine.Calls);
                b.Form.Location = new Point(40, 30);
                b.Form.Size = new Size(700, 500);
                b.Exit();
            }
            string saved = File.ReadAllText(Path.Combine(Browser.Dir, "SWBCore2.config"));
            // The saved XML escapes the & in the search template as &amp;.
            foreach (string part in new[] { "<IsFirstRun>False<", "<Language>Japanese<", "<HomePage>http://www.google.com<",
                                            "<EnableSearchProvider>http://www.google.com/search?hl=ja&amp;q={0}<",
                                            "<WindowWidth>700<", "<WindowHeight>500<", "<LocationX>40<", "<LocationY>30<" })
                Assert.Contains(part, saved);

            using (var b = new Browser("http://example.org/"))
            {
                Assert.Equal(new Size(700, 500), b.Form.Size);
                Assert.Equal(new Point(40, 30), b.Form.Location);
                Assert.Equal(1, b.Tabs.TabCount);
                // Calls accumulate across both instances: the home page is navigated first and
                // then the start URL, still within a single tab.
                Assert.Equal(new[] { "Go http://www.google.com", "Go http://example.org/" }, Engine.Calls);
            }
        }
    }
}
