using System;
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace SitemapGen.Tests
{
	/// <summary>
	/// Runs the program's MainForm on a UI thread of its own for one test,
	/// clicks its menu items and answers its modal boxes, so that none blocks.
	/// </summary>
	public class Gui
	{
		public static ArrayList Boxes = new ArrayList();	// text of each message box answered
		public static DialogResult Answer = DialogResult.OK;

		public static void Run(Action<MainForm> test)
		{
			Exception error = null;
			Thread thread = new Thread(delegate()
			{
				Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e) { error = e.Exception; };
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = 50;
				timer.Tick += new EventHandler(AnswerModal);
				MainForm form = null;
				try
				{
					Boxes.Clear();
					Answer = DialogResult.OK;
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
			if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
		}

		private static void AnswerModal(object sender, EventArgs e)
		{
			foreach (Form form in Application.OpenForms)
			{
				if (!form.Modal || !form.Visible) continue;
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

		public static void ClickControl(Control control)
		{
			typeof(Control).GetMethod("InvokeOnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { control, EventArgs.Empty });
			Application.DoEvents();
		}

		public static void MouseDown(Control control)
		{
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0) });
		}
	}
}
