/*
 * Fill sets one full set of user choices, which these tests and the upload tests reuse. The first
 * test saves and reads the sitemaps, the index and SitemapGen.xml from disk. The second saves in
 * one form, then reopens the site in a new form and checks that each choice comes back.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SitemapGen.Tests
{
	/// <summary>
	/// File > Save and File > Open of a site, through Xml and SiteInfo as MainForm joins them.
	/// </summary>
	public class SaveTests
	{
		/// <summary>
		/// Checks, values, fields, options, lists and two maps, as a user sets them.
		/// </summary>
		public static void Fill(MainForm form, string site)
		{
			// The root row is labelled with the folder's own name.
			string root = Path.GetFileName(site);
			// The expanded open is needed so that rows below docs, such as guide.html, exist to be
			// clicked.
			Gui.OpenExpanded(form, site);
			Gui.Get<TextBox>(form, "tbxUrl").Text = "www.example.com";
			Gui.Get<TextBox>(form, "tbxRemoteDir").Text = "maps";
			Gui.Get<TextBox>(form, "tbxServer").Text = "ftp.example.com";
			Gui.Get<TextBox>(form, "tbxUser").Text = "joe";
			Gui.Get<TextBox>(form, "tbxPassword").Text = "secret";
			// With this option on, the saved lastmod carries a zone offset, as the check in the
			// save test expects.
			Gui.Click(form, "mniDateTimeZone");
			// Only checked rows go into a map; about.htm stays unchecked and must be missing from
			// it.
			Gui.ClickControl(Gui.Row("index.html").CheckPicture);
			Gui.ClickControl(Gui.Row("guide.html").CheckPicture);
			Gui.Select("index.html", 1);
			// The later checks expect index.html to end up with priority 0.8 from this column-1
			// menu entry.
			Gui.Click(form, "menuItem12");
			Gui.Select("guide.html", 2);
			// Column 2 with menuItem18 gives guide.html the change frequency daily.
			Gui.Click(form, "menuItem18");
			Gui.Get<DateTimePicker>(form, "dtpLastModify").Value = new DateTime(2005, 11, 25, 13, 45, 0);
			Gui.Select("index.html", 3);
			// The picker value is set first because the column-3 default takes the time from it.
			Gui.Click(form, "mniLastModifyDefault");
			Gui.Select("old", 0);
			// List positions follow the Extensions order txt, html, pdf, htm, png, so item 0
			// includes txt and item 4 hides png.
			Gui.Get<CheckedListBoxEx>(form, "lbxInclude").SetItemChecked(0, true);
			Gui.Get<CheckedListBoxEx>(form, "lbxHide").SetItemChecked(4, true);
			// The carriage return ends the edit; two map names make the save also write
			// sitemapindex.xml.
			Gui.SetMapName(form, root, "sitemap", '\r');
			Gui.SetMapName(form, "docs", "docsmap", '\r');
		}

		[Fact]
		public void SaveWritesTheSitemapsTheIndexAndSitemapGenXml()
		{
			string site = Gui.NewSite();
			Gui.Run(delegate(MainForm form)
			{
				Gui.Open(form, site);
				Gui.ToolBarClick(form, "btnSave");
				// Boxes[0] is the box from Open, so the failed save gives the second box.
				Assert.Equal("Error XML: Missing sitemap name in column Maps.", Gui.Boxes[1]);

				Fill(form, site);
				Gui.Click(form, "mniSave");
				// A successful save leaves Save disabled.
				Assert.False(Gui.Get<MenuItem>(form, "mniSave").Enabled);
				string sitemap = File.ReadAllText(Path.Combine(site, "sitemap.xml"));
				Assert.Contains("<loc>http://www.example.com/index.html</loc>", sitemap);
				// The offset is formatted for that same date in the local zone, so the check holds
				// in any zone and under daylight saving.
				Assert.Contains("<lastmod>2005-11-25T13:45:00" + new DateTime(2005, 11, 25).ToString("zzz") + "</lastmod>", sitemap);
				Assert.Contains("<priority>0.8</priority>", sitemap);
				Assert.DoesNotContain("about.htm", sitemap);
				Assert.DoesNotContain("docs/", sitemap);	// docs has a map of its own
				Assert.DoesNotContain("<sitemap>", sitemap);
				string docsmap = File.ReadAllText(Path.Combine(site, "docs/docsmap.xml"));
				Assert.Contains("<loc>http://www.example.com/docs/guide.html</loc>", docsmap);
				Assert.Contains("<changefreq>daily</changefreq>", docsmap);
				Assert.DoesNotContain("index.html", docsmap);
				Assert.Contains("<loc>http://www.example.com/docs/docsmap.xml</loc>", File.ReadAllText(Path.Combine(site, "sitemapindex.xml")));
				// The typed password must not appear as plain text, although the second test finds
				// it restored on Open.
				Assert.DoesNotContain("secret", File.ReadAllText(Path.Combine(site, "SitemapGen.xml")));

				// Clearing the docs map name in column 4 leaves a single map, so the next save
				// removes the index file.
				Gui.Select("docs", 4);
				Gui.Click(form, "mniDelete");
				Gui.Click(form, "mniSave");
				Assert.False(File.Exists(Path.Combine(site, "sitemapindex.xml")));
				// The three boxes are the two Opens (one here, one inside Fill) and the failed
				// save.
				Assert.Equal(3, Gui.Boxes.Count);	// Open said twice that there is no SitemapGen.xml yet
			});
		}

		[Fact]
		public void OpenReadsBackWhatSaveWrote()
		{
			string site = Gui.NewSite();
			string root = Path.GetFileName(site);
			Gui.Run(delegate(MainForm form)
			{
				Fill(form, site);
				// An empty remote directory must survive the round trip as empty.
				Gui.Get<TextBox>(form, "tbxRemoteDir").Text = "";	// upload into the account's own folder
				Gui.Click(form, "mniSave");
			});
			Gui.Run(delegate(MainForm form)
			{
				Gui.OpenExpanded(form, site);
				// SitemapGen.xml now exists, so this Open shows no box.
				Assert.Empty(Gui.Boxes);
				Assert.Equal("www.example.com", Gui.Get<TextBox>(form, "tbxUrl").Text);
				Assert.Equal("", Gui.Get<TextBox>(form, "tbxRemoteDir").Text);
				Assert.Equal("ftp.example.com", Gui.Get<TextBox>(form, "tbxServer").Text);
				Assert.Equal("joe", Gui.Get<TextBox>(form, "tbxUser").Text);
				Assert.Equal("secret", Gui.Get<TextBox>(form, "tbxPassword").Text);
				Assert.True(Gui.Get<MenuItem>(form, "mniDateTimeZone").Checked);
				Assert.True(Gui.Node("index.html").Checked);
				Assert.True(Gui.Node("guide.html").Checked);
				// notes.txt is checked because txt was put in the include list.
				Assert.True(Gui.Node("notes.txt").Checked);
				Assert.False(Gui.Node("about.htm").Checked);
				Assert.Equal("0.8", Gui.Node("index.html").Priority);
				Assert.Equal("daily", Gui.Node("guide.html").ChangeFrequenz);
				Assert.StartsWith("2005-11-25T13:45:00", Gui.Node("index.html").LastModifyStr);
				Assert.Equal("sitemap", ((DirNode)Gui.Node(root)).XmlFile);
				Assert.Equal("docsmap", ((DirNode)Gui.Node("docs")).XmlFile);
				// Rows[0] is the root row; its column 4 counts the maps below it.
				Assert.Equal("2 Maps", ((Control)((MultiColumnTree.TreeRowLayout)MultiColumnTree.TreeRowLayout.Rows[0]).Columns[4]).Text);
				Assert.Equal(new object[] { "txt" }, Gui.Get<SiteInfo>(form, "siteInfo").IncludeSet.ToArray());
				Assert.Equal(new object[] { "png" }, new ArrayList(Gui.Get<CheckedListBoxEx>(form, "lbxHide").CheckedItems).ToArray());
			});
		}
	}
}
