/*
 * End-to-end tests that drive MainForm through Gui.Run on its own thread. Most of them create a
 * fresh temporary site folder, then open, click, key and select as a user would, and assert on
 * tree rows, list items, node fields and menu states. Helpers read the tree's static row layout,
 * format list items with their check state, and inject raw key-down messages through the tree's
 * message filter or through ProcessCmdKey by reflection. Gui's timer answers modal boxes, and
 * several tests check the texts it records and the answer it gives.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MultiColumnTree;
using Xunit;

namespace SitemapGen.Tests
{
	/// <summary>
	/// One test for each thing a user does with SitemapGen, through MainForm as a user drives it.
	/// </summary>
	public class JobTests
	{
		/// <summary>
		/// Windows virtual-key codes for the arrow and space keys, sent as the wParam of a key-down
		/// message.
		/// </summary>
		private const int VK_RIGHT = 0x27;
		private const int VK_DOWN = 0x28;
		private const int VK_SPACE = 0x20;

		/// <summary>
		/// Reads the first-column text of each row in display order from the shared static row
		/// list, so it reflects the tree built last; the header row comes first.
		/// </summary>
		private static string[] FirstColumns()
		{
			ArrayList names = new ArrayList();
			foreach (TreeRowLayout row in TreeRowLayout.Rows) names.Add(row.FirstColumn.Text);
			return (string[])names.ToArray(typeof(string));
		}

		private static string Cell(string name, int column)
		{
			return ((Control)Gui.Row(name).Columns[column]).Text;
		}

		/// <summary>
		/// Row 0 of the layout is the header, so this returns a column caption, such as the map
		/// count.
		/// </summary>
		private static string Header(int column)
		{
			return ((Control)((TreeRowLayout)TreeRowLayout.Rows[0]).Columns[column]).Text;
		}

		/// <summary>
		/// The items of a list, each with "+" and its state when it is not unchecked.
		/// </summary>
		private static string[] Items(CheckedListBox list)
		{
			string[] items = new string[list.Items.Count];
			for (int i = 0; i < items.Length; i++)
			{
				CheckState state = list.GetItemCheckState(i);
				// A checked pdf gives pdf+Checked, while an unchecked txt stays txt.
				items[i] = list.Items[i] + (state == CheckState.Unchecked ? "" : "+" + state);
			}
			return items;
		}

		internal static void Key(MainForm form, int key)
		{
			Tree tree = Gui.Get<Tree>(form, "treeView");
			// 0x0100 is WM_KEYDOWN, addressed to the handle of the tree's private button; the
			// filter must report it as handled.
			Message m = Message.Create(Gui.Get<Button>(tree, "button").Handle, 0x0100, (IntPtr)key, IntPtr.Zero);
			Assert.True(tree.PreFilterMessage(ref m));
			Application.DoEvents();
		}

		/// <summary>
		/// A key pressed in this control, as the message loop hands it to ProcessCmdKey.
		/// </summary>
		private static bool CmdKey(Control control, Keys keys)
		{
			// Masking with KeyCode drops the Control modifier from wParam, while ProcessCmdKey
			// still gets the full key set with modifiers.
			Message m = Message.Create(control.Handle, 0x0100, (IntPtr)(keys & Keys.KeyCode), IntPtr.Zero);
			return (bool)typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { m, keys });
		}

		private static object Selected(MainForm form)
		{
			return Gui.Get<Tree>(form, "treeView").SelectedObject;
		}

		/// <summary>
		/// Before any folder is opened, the form already shows its five menus, nine toolbar
		/// buttons, the FTP fields and the lists, with Save disabled.
		/// </summary>
		[Fact]
		public void StartShowsMenusToolbarFieldsTabsAndLists()
		{
			Gui.Run(delegate(MainForm form)
			{
				ArrayList menus = new ArrayList();
				foreach (MenuItem item in form.Menu.MenuItems) menus.Add(item.Text);
				Assert.Equal(new object[] { "File", "View", "Extras", "Options", "Help" }, menus.ToArray());
				Assert.Equal(9, Gui.Get<ToolBar>(form, "toolBar").Buttons.Count);
				Assert.Equal("FTP Upload Log", Gui.Get<TabPage>(form, "tpFTPLog").Text);
				Assert.True(Gui.Get<TextBox>(form, "tbxServer").Visible);
				Assert.True(Gui.Get<CheckedListBoxEx>(form, "lbxInclude").Visible);
				Assert.False(Gui.Get<MenuItem>(form, "mniSave").Enabled);
			});
		}

		[Fact]
		public void OpenShowsTheFolderAsTreeAndItsExtensionsInTheHideList()
		{
			string site = Gui.NewSite();
			Gui.Run(delegate(MainForm form)
			{
				Gui.Open(form, site);
				Assert.Equal(site, Gui.Get<TextBox>(form, "tbxLocalDir").Text);
				Assert.Equal(new string[] { "All folders and files", Path.GetFileName(site) }, FirstColumns());
				Assert.Equal("Change Freq.", Header(2));
				// The expected order follows the scan: old's txt comes before docs' html and pdf,
				// then the root's htm and png; index.html adds no second html.
				Assert.Equal(new string[] { "txt", "html", "pdf", "htm", "png" }, Items(Gui.Get<CheckedListBoxEx>(form, "lbxHide")));
				Assert.True(Gui.Get<MenuItem>(form, "mniDate").Enabled);
			});
		}

		[Fact]
		public void TreeSymbolExpandsAndCollapsesAndKeysMoveAndCheck()
		{
			string site = Gui.NewSite();
			string root = Path.GetFileName(site);
			Gui.Run(delegate(MainForm form)
			{
				Gui.Open(form, site);
				Gui.ClickControl(Gui.Row(root).TreePicture);
				// Expanding the root lists subfolders before files, each group in case-insensitive
				// order.
				Assert.Equal(new string[] { "All folders and files", root, "docs", "about.htm", "index.html", "logo.png" }, FirstColumns());
				Gui.Select(root, 0);
				// From the root row, two downs pass docs and land on about.htm.
				Key(form, VK_DOWN);
				Key(form, VK_DOWN);
				Assert.Equal("about.htm", ((GenNode)Selected(form)).Name);
				Key(form, VK_SPACE);
				Assert.True(Gui.Node("about.htm").Checked);
				Assert.True(Gui.Node(root).Checked);
				Key(form, VK_RIGHT);
				// Right keeps the row and moves the selection to the next column, the priority
				// cell.
				Assert.Same(Gui.Row("about.htm").Columns[1], Gui.Get<Control>(Gui.Get<Tree>(form, "treeView"), "selectedNodeControl"));
				Gui.ClickControl(Gui.Row(root).TreePicture);
				Assert.Equal(new string[] { "All folders and files", root }, FirstColumns());
			});
		}

		[Fact]
		public void CheckBoxSelectsAFileAndAFolderAsksThenSetsItsSubtree()
		{
			string site = Gui.NewSite();
			string root = Path.GetFileName(site);
			Gui.Run(delegate(MainForm form)
			{
				Gui.OpenExpanded(form, site);
				Gui.ClickControl(Gui.Row("guide.html").CheckPicture);
				Assert.True(Gui.Node("guide.html").Checked);
				// Checking guide.html turns on the check picture of its folder but leaves the
				// subfolder old unchecked.
				Assert.True(Gui.Row("docs").CheckPicture.Checked);
				Assert.False(Gui.Node("old").Checked);

				Gui.Select(root, 0);
				// With Cancel as the answer, the folder's subtree is left alone: guide.html keeps
				// its check and neither other file gains one.
				Gui.Answer = DialogResult.Cancel;
				Gui.ClickControl(Gui.Row("docs").CheckPicture);
				Assert.False(Gui.Node("index.html").Checked);
				Assert.False(Gui.Node("notes.txt").Checked);
				Assert.True(Gui.Node("guide.html").Checked);

				Gui.Answer = DialogResult.OK;
				Gui.ClickControl(Gui.Row(root).CheckPicture);
				// Boxes holds every box answered since Run began, so the docs question answered
				// with Cancel is the second entry and this root question the third.
				Assert.Equal(3, Gui.Boxes.Count);	// the first says that the site has no SitemapGen.xml yet
				Assert.Equal("Do or not do.: Do you want to mark all files in the subdirectory?", Gui.Boxes[2]);
				Assert.False(Gui.Node("guide.html").Checked);
				Assert.False(Gui.Row("docs").CheckPicture.Checked);
			});
		}

		[Fact]
		public void IncludeListChecksAnExtensionInTheSubtreeAndOrdersByState()
		{
			string site = Gui.NewSite();
			string root = Path.GetFileName(site);
			Gui.Run(delegate(MainForm form)
			{
				CheckedListBoxEx include = Gui.Get<CheckedListBoxEx>(form, "lbxInclude");
				Gui.OpenExpanded(form, site);
				Gui.Select("docs", 0);
				// Selecting docs limits the include list to the extensions found in that subtree,
				// in scan order.
				Assert.Equal(new string[] { "txt", "html", "pdf" }, Items(include));
				include.SetItemChecked(2, true);
				Application.DoEvents();
				Assert.True(Gui.Node("manual.pdf").Checked);
				Assert.False(Gui.Node("guide.html").Checked);
				Assert.True(Gui.Node(root).Checked);
				// The deferred sort ran inside DoEvents and moved the checked item to the top; the
				// unchecked items kept their order.
				Assert.Equal(new string[] { "pdf+Checked", "txt", "html" }, Items(include));

				Gui.ClickControl(Gui.Row("index.html").CheckPicture);
				Gui.Select(root, 0);
				// Only one of the two html files is checked, so html shows Indeterminate, and the
				// form ranks it ahead of Checked.
				Assert.Equal(new string[] { "html+Indeterminate", "pdf+Checked", "txt", "htm", "png" }, Items(include));
			});
		}

		[Fact]
		public void HideListTakesFilesOfAnExtensionOutOfTheTree()
		{
			string site = Gui.NewSite();
			string root = Path.GetFileName(site);
			Gui.Run(delegate(MainForm form)
			{
				CheckedListBoxEx hide = Gui.Get<CheckedListBoxEx>(form, "lbxHide");
				CheckBox hideExtensions = Gui.Get<CheckBox>(form, "cbxHideExtension");
				hideExtensions.Checked = true;	// before Open, no row is selected
				hideExtensions.Checked = false;
				Gui.OpenExpanded(form, site);
				Gui.ClickControl(Gui.Row("index.html").CheckPicture);
				Gui.Select(root, 0);
				hideExtensions.Checked = true;
				Assert.True(Gui.Node("index.html").Checked);
				// Subscribed only now, so only the checks made from here on are counted.
				int itemChecks = 0;
				hide.ItemCheck += delegate { itemChecks++; };
				hide.SetItemChecked(2, true);
				Application.DoEvents();
				Assert.Equal(1, itemChecks);	// the reordering raises none
				// Checking pdf while hiding is on removes manual.pdf from the tree but leaves the
				// other files of docs.
				Assert.Null(Gui.Row("manual.pdf"));
				Assert.NotNull(Gui.Row("guide.html"));
				Assert.Equal(new string[] { "pdf+Checked", "txt", "html", "htm", "png" }, Items(hide));

				// After the sort, index 1 is txt, so this hides old's only file, and old's row
				// goes with it until txt is unchecked again.
				hide.SetItemChecked(1, true);
				Assert.Null(Gui.Row("old"));
				hide.SetItemChecked(1, false);
				Assert.NotNull(Gui.Row("old"));
				hide.SetItemChecked(1, true);

				// Turning hiding off brings every row back, while the checks made earlier stay as
				// they were.
				hideExtensions.Checked = false;
				Assert.NotNull(Gui.Row("old"));
				Assert.NotNull(Gui.Row("manual.pdf"));
				Assert.True(Gui.Node("index.html").Checked);
				Assert.False(Gui.Node("guide.html").Checked);
			});
		}

		[Fact]
		public void TreeMenuHideTakesAFileOrAFoldersSubtreeOutOfTheTree()
		{
			string site = Gui.NewSite();
			Gui.Run(delegate(MainForm form)
			{
				Gui.OpenExpanded(form, site);
				Gui.Select("logo.png", 0);
				Gui.Click(form, "mniHide");
				Assert.Null(Gui.Row("logo.png"));
				Gui.Select("docs", 0);
				Gui.Click(form, "mniHide");
				// Hiding docs removes its whole subtree, leaving the root with its two remaining
				// files.
				Assert.Equal(new string[] { "All folders and files", Path.GetFileName(site), "about.htm", "index.html" }, FirstColumns());
			});
		}

		[Fact]
		public void PriorityMenuSetsAFileOrAsksThenSetsAFoldersSubtree()
		{
			string site = Gui.NewSite();
			Gui.Run(delegate(MainForm form)
			{
				Gui.OpenExpanded(form, site);
				Gui.Select("index.html", 1);
				// menuItem12 sets priority 0.8 on the single selected file and asks nothing.
				Gui.Click(form, "menuItem12");
				Assert.Equal("0.8", Cell("index.html", 1));
				Gui.Select("docs", 1);
				// On a folder, the default priority reaches the files below once the question is
				// answered OK, while the folder's own cell stays empty.
				Gui.Click(form, "mniPriorityDefault");
				Assert.Equal("0.5", Gui.Node("notes.txt").Priority);
				Assert.Equal("0.5", Cell("guide.html", 1));
				Assert.Equal("", Cell("docs", 1));
				Gui.Select("index.html", 1);
				Gui.Click(form, "mniPriorityNothing");
				Assert.Equal("", Gui.Node("index.html").Priority);
				Gui.Get<ComboBox>(form, "cbxPriority").Text = "0.45";	// typed, not in the list
				// The default item takes whatever text the priority combo box holds, even a value
				// outside its list.
				Gui.Click(form, "mniPriorityDefault");
				Assert.Equal("0.45", Gui.Node("index.html").Priority);
				Assert.Single(Gui.Boxes, "Do or not do.: Do you want to set 'priority' for all files in the subdirectory?");
			});
		}

		[Fact]
		public void ChangeFrequencyMenuSetsAFileOrAsksThenSetsAFoldersSubtree()
		{
			string site = Gui.NewSite();
			Gui.Run(delegate(MainForm form)
			{
				Gui.OpenExpanded(form, site);
				Gui.Select("docs", 2);
				// menuItem19 sets weekly, and on docs it also reaches files in nested folders,
				// such as notes.txt under old.
				Gui.Click(form, "menuItem19");
				Assert.Equal("weekly", Cell("manual.pdf", 2));
				Assert.Equal("weekly", Gui.Node("notes.txt").ChangeFrequenz);
				Gui.Select("manual.pdf", 2);
				Gui.Click(form, "menuItem15");
				Assert.Equal("", Gui.Node("manual.pdf").ChangeFrequenz);
				Gui.Click(form, "mniChangeFrequencyDefault");
				// The default change frequency is the word nothing, while the cleared value shows
				// as empty.
				Assert.Equal("nothing", Cell("manual.pdf", 2));
			});
		}

		[Fact]
		public void LastModifyMenuSetsDefaultNowOrNothingAndTheMapfileDate()
		{
			string site = Gui.NewSite();
			string root = Path.GetFileName(site);
			Gui.Run(delegate(MainForm form)
			{
				ContextMenu menu = Gui.Get<ContextMenu>(form, "cmuLastModify");
				Gui.OpenExpanded(form, site);
				// A fixed picker value makes the default date predictable; in Date format only the
				// day is shown.
				Gui.Get<DateTimePicker>(form, "dtpLastModify").Value = new DateTime(2005, 11, 25, 13, 45, 0);
				Gui.Select("index.html", 3);
				Gui.Click(form, "mniLastModifyDefault");
				Assert.Equal("2005-11-25", Cell("index.html", 3));
				Gui.Click(form, "mniLastModifyNow");
				Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), Gui.Node("index.html").LastModifyStr);
				Gui.Click(form, "mniLastModifyNothing");
				Assert.Equal("", Cell("index.html", 3));

				// After Delete All the root still carries the default map name. The popup shows
				// the map-file items for the root but hides them for docs.
				Gui.Click(form, "mniDeleteAll");
				Gui.Select(root, 3);
				Gui.Popup(menu);
				Assert.True(Gui.Get<MenuItem>(form, "mniLastModifyNowMapfile").Visible);
				// The map-file item dates the root folder itself and leaves the files below it
				// empty.
				Gui.Click(form, "mniLastModifyNowMapfile");
				Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), Cell(root, 3));
				Assert.Equal("", Gui.Node("index.html").LastModifyStr);
				Gui.Click(form, "mniLastModifyNothingMapfile");
				Assert.Equal("", Cell(root, 3));
				Gui.Select("docs", 3);
				Gui.Popup(menu);
				Assert.False(Gui.Get<MenuItem>(form, "mniLastModifyNowMapfile").Visible);
			});
		}

		[Fact]
		public void MapsMenuSetsDeletesAndCountsSitemapNames()
		{
			string site = Gui.NewSite();
			string root = Path.GetFileName(site);
			Gui.Run(delegate(MainForm form)
			{
				Gui.OpenExpanded(form, site);
				// Enter commits the typed name, and the map-count header rises to 1.
				Gui.SetMapName(form, "docs", "docsmap", '\r');
				Assert.Equal("docsmap", ((DirNode)Gui.Node("docs")).XmlFile);
				Assert.Equal("1 Maps", Header(4));
				Assert.True(Gui.Get<MenuItem>(form, "mniSave").Enabled);
				// Escape, character 27, discards the typed name and leaves the root cell empty.
				Gui.SetMapName(form, root, "dropped", (char)27);
				Assert.Equal("", Cell(root, 4));
				Gui.Select("docs", 4);
				Gui.Click(form, "mniDelete");
				Assert.Equal("0 Maps", Header(4));
				Assert.Equal("", ((DirNode)Gui.Node("docs")).XmlFile);
				Gui.SetMapName(form, "old", "oldmap", '\r');
				// Delete All clears every name, old's included, and gives the root the default
				// name sitemap, so the count is back to one.
				Gui.Click(form, "mniDeleteAll");
				Assert.Equal("sitemap", Cell(root, 4));
				Assert.Equal("", Cell("old", 4));
				Assert.Equal("1 Maps", Header(4));
			});
		}

		[Fact]
		public void ViewShowsAllSelectedOrUnselectedFoldersAndFiles()
		{
			string site = Gui.NewSite();
			string root = Path.GetFileName(site);
			Gui.Run(delegate(MainForm form)
			{
				Gui.Click(form, "mniShowSeleced");	// before any Open: nothing to show
				Gui.OpenExpanded(form, site);
				Gui.ClickControl(Gui.Row("index.html").CheckPicture);
				Gui.ClickControl(Gui.Row("notes.txt").CheckPicture);
				Gui.Click(form, "mniShowSeleced");
				// The selected view keeps the folders leading to checked files and lists them
				// depth first, so notes.txt deep under docs comes before the root's index.html.
				Assert.Equal(new string[] { "Selected folders and files", root, "docs", "old", "notes.txt", "index.html" }, FirstColumns());
				// The unselected view drops index.html, keeps the unchecked guide.html, and leaves
				// its toolbar button pushed.
				Gui.ToolBarClick(form, "btnUnselectedDirsFiles");
				Assert.Null(Gui.Row("index.html"));
				Assert.NotNull(Gui.Row("guide.html"));
				Assert.True(Gui.Get<ToolBarButton>(form, "btnUnselectedDirsFiles").Pushed);
				Gui.Click(form, "mniShowAll");
				// Showing all again gives the header, root, docs, old and six files: ten rows.
				Assert.Equal(10, FirstColumns().Length);
			});
		}

		[Fact]
		public void OptionsSetTheLastModifyFormat()
		{
			string site = Gui.NewSite();
			Gui.Run(delegate(MainForm form)
			{
				Gui.OpenExpanded(form, site);
				Gui.Get<DateTimePicker>(form, "dtpLastModify").Value = new DateTime(2005, 11, 25, 13, 45, 0);
				Gui.Click(form, "mniDateTimeZone");
				Gui.Select("index.html", 3);
				Gui.Click(form, "mniLastModifyDefault");
				Gui.Click(form, "mniDateTime");
				// The DateTime option shows hours and minutes plus the zone offset that zzz gives
				// for that day. The zone option adds seconds.
				Assert.Equal("2005-11-25T13:45" + new DateTime(2005, 11, 25).ToString("zzz"), Cell("index.html", 3));
				Gui.Click(form, "mniDateTimeZone");
				Assert.StartsWith("2005-11-25T13:45:00", Cell("index.html", 3));
				// The format items act as a radio group, so only the chosen one is checked.
				Assert.True(Gui.Get<MenuItem>(form, "mniDateTimeZone").Checked);
				Assert.False(Gui.Get<MenuItem>(form, "mniDateTime").Checked);
				Gui.Click(form, "mniDate");
				Assert.Equal("2005-11-25", Cell("index.html", 3));
			});
		}

		[Fact]
		public void EditingAFieldKeepsItInTheSiteAndEnablesSave()
		{
			string site = Gui.NewSite();
			Gui.Run(delegate(MainForm form)
			{
				Gui.Open(form, site);
				SiteInfo siteInfo = Gui.Get<SiteInfo>(form, "siteInfo");
				string[] fields = { "tbxUrl", "tbxRemoteDir", "tbxServer", "tbxUser", "tbxPassword" };
				string[] values = { "www.example.com", "maps", "ftp.example.com", "joe", "secret" };
				for (int i = 0; i < fields.Length; i++)
				{
					// BtnSave is invoked with false before each edit, so that Save being enabled
					// afterwards is tied to that single field.
					typeof(MainForm).GetMethod("BtnSave", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { false });
					Gui.Get<TextBox>(form, fields[i]).Text = values[i];
					Assert.True(Gui.Get<MenuItem>(form, "mniSave").Enabled, fields[i]);
				}
				// Each field's text lands in the matching SiteInfo property.
				Assert.Equal(values, new string[] { siteInfo.Url, siteInfo.RemotePath, siteInfo.Server, siteInfo.Username, siteInfo.Password });
			});
		}

		[Fact]
		public void HelpFileStandsBesideTheProgramAsCompiledHelp()
		{
			string chm = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "SitemapGen.chm");
			byte[] head = new byte[4];
			using (FileStream stream = File.OpenRead(chm)) stream.Read(head, 0, 4);
			// ITSF is the four-byte signature that starts a compiled HTML help file.
			Assert.Equal("ITSF", System.Text.Encoding.ASCII.GetString(head));
			Gui.Run(delegate(MainForm form)
			{
				// Help is clicked only to show that opening it raises no error on the UI thread.
				Gui.Click(form, "mnuHelp");
			});
		}

		[Fact]
		public void AboutShowsNameAndVersionAndCloses()
		{
			Gui.Run(delegate(MainForm form)
			{
				Gui.Click(form, "mnuAbout");
				// The newest open form is taken as the About box the click just opened.
				Form about = Application.OpenForms[Application.OpenForms.Count - 1];
				Assert.IsType<About>(about);
				// The label must show the same text as the main window's title.
				Assert.Equal(form.Text, Gui.Get<Label>(about, "lblName").Text);
				Gui.Get<Button>(about, "btnOk").PerformClick();
				Assert.True(about.IsDisposed);
			});
		}

		[Fact]
		public void ExitClosesTheProgram()
		{
			Gui.Run(delegate(MainForm form)
			{
				Assert.False(CmdKey(Gui.Get<TextBox>(form, "tbxServer"), Keys.Control | Keys.X));	// cuts
				Assert.False(form.IsDisposed);
				// In the tree, Ctrl+X is handled and closes the program, which disposes the form.
				Assert.True(CmdKey(Gui.Get<Tree>(form, "treeView"), Keys.Control | Keys.X));
				Assert.True(form.IsDisposed);
			});
		}
	}
}
