using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SitemapGen.Tests
{
	/// <summary>
	/// Runs the program's MainForm on a UI thread of its own for one test,
	/// clicks its menu items and answers its modal boxes, so that none blocks.
	/// </summary>
	public class Gui
	{
		/// <summary>
		/// These statics are shared by every test, which is why tests in this assembly run one at a
		/// time.
		/// </summary>
		public static ArrayList Boxes = new ArrayList();	// text of each message box answered
		public static DialogResult Answer = DialogResult.OK;

		public static void Run(Action<MainForm> test)
		{
			Exception error = null;
			// Forms need an STA thread with a message loop. A fresh thread per test keeps each
			// test's forms and handlers apart.
			Thread thread = new Thread(delegate()
			{
				// Exceptions from UI handlers arrive here instead of propagating. The first one
				// recorded is the one rethrown.
				Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e) { error = e.Exception; };
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				// A modal box still pumps timer messages, so this tick answers it while ShowDialog
				// blocks the test.
				timer.Interval = 50;
				timer.Tick += new EventHandler(AnswerModal);
				MainForm form = null;
				try
				{
					Boxes.Clear();
					Answer = DialogResult.OK;
					// These statics are reset because an earlier test may have changed them.
					SiteInfo.DateFormat = SiteInfo.DateFormatTypes.Date;
					GenNode.HideExtensions = false;
					form = new MainForm();
					form.Show();
					Application.DoEvents();
					timer.Start();
					test(form);
				}
				catch (Exception e)
				{
					error = error ?? e;
				}
				timer.Stop();
				if (form != null) form.Dispose();
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			// Rethrown on the calling thread with its original stack.
			if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
		}

		private static void AnswerModal(object sender, EventArgs e)
		{
			foreach (Form form in Application.OpenForms)
			{
				if (!form.Modal || !form.Visible) continue;
				// Forms with a private msgbox_text field count as message boxes: their text is
				// recorded and they close with Answer. Any other modal form is closed through its
				// AcceptButton.
				FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				if (text != null)
				{
					Boxes.Add(form.Text + ": " + text.GetValue(form));
					form.DialogResult = Answer;
				}
				else
				{
					((Button)form.AcceptButton).PerformClick();
				}
				// Answers one box per tick.
				return;
			}
		}

		public static T Get<T>(object obj, string field)
		{
			return (T)obj.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
		}

		public static void Click(MainForm form, string menuItem)
		{
			Get<MenuItem>(form, menuItem).PerformClick();
			Application.DoEvents();
		}

		public static void Open(MainForm form, string folder)
		{
			Get<FolderBrowserDialog>(form, "folderBrowserDialog").SelectedPath = folder;
			Click(form, "mniOpen");
		}

		/// <summary>
		/// A new site folder with sub folders and files of several extensions.
		/// </summary>
		public static string NewSite()
		{
			// A random name per call keeps tests from sharing files.
			string root = Path.Combine(Path.GetTempPath(), "site" + Guid.NewGuid().ToString("N").Substring(0, 8));
			foreach (string file in new string[] { "index.html", "about.htm", "logo.png", "docs/guide.html", "docs/manual.pdf", "docs/old/notes.txt" })
			{
				Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, file)));
				File.WriteAllText(Path.Combine(root, file), file);
			}
			return root;
		}

		/// <summary>
		/// The tree's row that shows this name in its first column.
		/// </summary>
		public static MultiColumnTree.TreeRowLayout Row(string name)
		{
			foreach (MultiColumnTree.TreeRowLayout row in MultiColumnTree.TreeRowLayout.Rows)
			{
				if (row.FirstColumn.Text == name) return row;
			}
			return null;
		}

		public static GenNode Node(string name)
		{
			return (GenNode)((MultiColumnTree.MCTNode)Row(name).FirstColumn.Tag).Source;
		}

		public static void ClickControl(Control control)
		{
			// Raises Click as a mouse click would, on controls that have no PerformClick.
			typeof(Control).GetMethod("InvokeOnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { control, EventArgs.Empty });
			Application.DoEvents();
		}

		/// <summary>
		/// Mouse down on a cell of the tree: selects it, as before its context menu opens.
		/// </summary>
		public static void Select(string name, int column)
		{
			Control cell = (Control)Row(name).Columns[column];
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cell, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0) });
		}

		/// <summary>
		/// Opens the site and expands every folder of it.
		/// </summary>
		public static void OpenExpanded(MainForm form, string site)
		{
			Open(form, site);
			// Top down, because a child row exists only once its parent is expanded.
			foreach (string folder in new string[] { Path.GetFileName(site), "docs", "old" })
			{
				ClickControl(Row(folder).TreePicture);
			}
		}

		/// <summary>
		/// Maps > Set Name on a folder, typing the name and ending with this key.
		/// </summary>
		public static void SetMapName(MainForm form, string folder, string name, char key)
		{
			Select(folder, 4);
			Click(form, "mniSetName");
			TextBox textBox = Get<TextBox>(Get<MultiColumnTree.Tree>(form, "treeView"), "textBox");
			textBox.Text = name;
			typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(textBox, new object[] { new KeyPressEventArgs(key) });
			Application.DoEvents();
		}

		public static void ToolBarClick(MainForm form, string button)
		{
			typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Get<ToolBar>(form, "toolBar"), new object[] { new ToolBarButtonClickEventArgs(Get<ToolBarButton>(form, button)) });
			Application.DoEvents();
		}

		public static void Popup(Menu menu)
		{
			menu.GetType().GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { EventArgs.Empty });
		}
	}
}
