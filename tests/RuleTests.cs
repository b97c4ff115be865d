/*
 * Checks three rules of the site scan and the main form: ScanDirectory lists a folder's files and
 * FindFileNode resolves paths relative to the root, a broken SitemapGen.xml gives an error box but
 * the site still opens, and the up and left keys cannot move the tree selection off the first row
 * and column. Each test starts from a fresh folder made by Gui.NewSite, and the form tests drive
 * MainForm inside Gui.Run.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MultiColumnTree;
using Xunit;

namespace SitemapGen.Tests
{
	/// <summary>
	/// The rules and error paths that the user's work rests on.
	/// </summary>
	public class RuleTests
	{
		[Fact]
		public void ScanListsNamesInOrderAndFindFileNodeGoesByPath()
		{
			string site = Gui.NewSite();
			// The upper-case name tests the sort order: the expected list places Contact.HTML
			// between about.htm and index.html, so names sort without regard to case, and
			// Extensions gets no separate upper-case entry.
			File.WriteAllText(Path.Combine(site, "Contact.HTML"), "");
			// A second index.html one folder down makes the path in FindFileNode decide which node
			// is found.
			File.WriteAllText(Path.Combine(site, "docs/index.html"), "");
			SiteInfo siteInfo = new SiteInfo();
			siteInfo.RootPath = site;
			siteInfo.ScanDirectory();
			string names = "";
			foreach (FileNode file in siteInfo.LocalRootNode.Files) names += file.Name + " ";
			Assert.Equal("about.htm Contact.HTML index.html logo.png ", names);
			Assert.Equal(new object[] { "txt", "html", "pdf", "htm", "png" }, LocalDrive.Extensions.ToArray());
			FileNode found = null;
			Assert.Equal("docs/index.html", siteInfo.FindFileNode(siteInfo.LocalRootNode, "docs/index.html", ref found).ShortName(siteInfo.RootPath));
			// found goes in by ref, so it is reset before each search to keep the previous result
			// out.
			found = null;
			// A bare name resolves to the file directly under the root, not to the one in docs.
			Assert.Same(siteInfo.LocalRootNode, siteInfo.FindFileNode(siteInfo.LocalRootNode, "index.html", ref found).Parent);
			found = null;
			Assert.Null(siteInfo.FindFileNode(siteInfo.LocalRootNode, "gone.html", ref found));
		}

		[Fact]
		public void OpenOfABrokenSitemapGenXmlSaysSoAndStillShowsTheSite()
		{
			string site = Gui.NewSite();
			// The XML breaks off inside an open url element, yet the site's URL must still reach
			// tbxUrl.
			File.WriteAllText(Path.Combine(site, "SitemapGen.xml"), "<urlset><site>www.example.com</site><url>");
			Gui.Run(delegate(MainForm form)
			{
				Gui.OpenExpanded(form, site);
				Assert.StartsWith("Error XML file: ", (string)Gui.Boxes[0]);
				Assert.Equal("www.example.com", Gui.Get<TextBox>(form, "tbxUrl").Text);
				// A row for notes.txt shows the tree was built despite the error.
				Assert.NotNull(Gui.Row("notes.txt"));
			});
		}

		[Fact]
		public void KeysStayAtTheFirstRowAndColumn()
		{
			string site = Gui.NewSite();
			string root = Path.GetFileName(site);
			Gui.Run(delegate(MainForm form)
			{
				Tree tree = Gui.Get<Tree>(form, "treeView");
				Gui.Open(form, site);
				Gui.Select(root, 0);
				foreach (int key in new int[] { 0x26, 0x25 })	// up, left
				{
					JobTests.Key(form, key);
					// After each key, the tree's selected control must still be the root row's
					// first column.
					Assert.Same(Gui.Row(root).FirstColumn, Gui.Get<Control>(tree, "selectedNodeControl"));
				}
			});
		}
	}
}
