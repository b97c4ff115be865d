/*
 * Holds the controls of one tree row and lays them out left to right: indent pictures, an optional
 * TreeSymbol, an optional Check, then one TreeLabel per column. The static Rows list orders all
 * rows, and row-to-row navigation and MaxColumnWidth work across it. Widths from MaxColumnWidth
 * for each column can be passed to SetColumnWidth, after which SetLocations places the row at a
 * given y.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace MultiColumnTree {
	public class TreeRowLayout {
		private ArrayList columns;
		private ArrayList controls;
		private int indent;
		private TreeSymbol treePicture ;
		private Check checkPicture;
		private ArrayList indentPictures;
		public static ArrayList Rows = new ArrayList();

		public TreeRowLayout(int indent)
		{
			this.indent = indent;
			columns = new ArrayList();
			indentPictures = new ArrayList();
		}

		/// <summary>
		/// The row is found through the MCTNode in ctrl's Tag. On the last row ctrl comes back
		/// unchanged. A row missing from Rows gives -1, which returns the first row's first column.
		/// </summary>
		public static Control NextVisibleMCTNode(Control ctrl) {
			int i = Rows.IndexOf(((MCTNode)ctrl.Tag).Row);
			if (i < Rows.Count-1) {
				TreeRowLayout row = (TreeRowLayout)Rows[i+1];
				return row.FirstColumn;
			}
			else
				return ctrl;
		}

		public static Control PrevVisibleMCTNode(Control ctrl) {
			int i = Rows.IndexOf(((MCTNode)ctrl.Tag).Row);
			// Only rows at index 2 or higher step back; at index 0 or 1, or when not found, ctrl
			// comes back unchanged.
			if (i > 1) {
				TreeRowLayout row = (TreeRowLayout)Rows[i-1];
				return row.FirstColumn;
			}
			else
				return ctrl;
		}

		/// <summary>
		/// Column 0 includes each row's graphics width. The result is 0 when Rows is empty, and
		/// every row must have a column at index, or the ArrayList indexer throws.
		/// </summary>
		public static int MaxColumnWidth(int index) {
			int maxwidth = 0;
			int width;
			foreach(TreeRowLayout row in Rows) {
				width = row.ColumnWidth(index);
				if (width > maxwidth)
					maxwidth = width;
			}
			return maxwidth;
		}

		#region properties

		public ArrayList Columns {
			get {return columns;}
			set {columns = value;}
		}
		
		public Control[] ColumnList
		{
			get { return (Control[])columns.ToArray(typeof(Control));}
		}
		
		/// <summary>
		/// The list is built on first read and cached, so pictures or columns added later are
		/// missing from it. The order matches AddControls and SetLocations.
		/// </summary>
		public Control[] Controls {
			get {
				if (controls == null) {
					controls = new ArrayList();
					if (indentPictures.Count > 0)
						controls.AddRange(indentPictures);
					if (treePicture != null)
						controls.Add(treePicture);
					if (checkPicture != null)
						controls.Add(checkPicture);
					controls.AddRange(columns);
				}
				return (Control[])controls.ToArray(typeof(Control));
			}
		}

		public int Indent {
			get {return indent;}
			set {indent = value;}
		}

		public TreeSymbol TreePicture {
			get {return treePicture;}
			set {treePicture = value;}
		}

		public Check CheckPicture {
			get {return checkPicture;}
			set {checkPicture = value;}
		}

		public ArrayList IndentPictures {
			get {return indentPictures;}
			set {indentPictures = value;}
		}
		#endregion

		public void AddColumn(TreeLabel ctrl) {
			columns.Add(ctrl);
		}

		public void AddIndent(Control ctrl) {
			indentPictures.Add(ctrl);
		}

		public Control FirstColumn {
			get { return (Control)columns[0];}
		}

		public Control LastColumn {
			get { return (Control)columns[columns.Count - 1];}
		}

		/// <summary>
		/// A first column with WidthMin 60, behind two 20-pixel indents and a 40-pixel symbol,
		/// reports 60 + 80 = 140.
		/// </summary>
		public int ColumnWidth(int idx) {
			TreeLabel treeLabel = (TreeLabel)columns[idx];
			if (idx == 0)
				return treeLabel.WidthMin + GraphicWidth();
			else
				return treeLabel.WidthMin;
		}

		public Control NextColumn(Control ctrl) {
			int i = columns.IndexOf(ctrl);
			if (i < columns.Count - 1)
				return (Control)columns[i+1];
			else
				return ctrl;
		}

		/// <summary>
		/// FirstColumn sits at index 0, so any later column steps back one. The first column, or a
		/// control not in this row, comes back unchanged.
		/// </summary>
		public Control PrevColumn(Control ctrl) {
			int i = columns.IndexOf(FirstColumn);
			int j = columns.IndexOf(ctrl);
			if (j > i)
				return (Control)columns[j - 1];
			return ctrl;
		}

		/// <summary>
		/// maxWidth needs one entry per column. Column 0 loses this row's graphics width, so with a
		/// maximum of 140 and 80 pixels of graphics the label is 60 wide. Every row's second column
		/// then starts at the same x.
		/// </summary>
		public void SetColumnWidth(int[] maxWidth)  {
			int i = 0;
			foreach(Control label in columns) {
				if (i == 0)
					label.Width = maxWidth[i++]-GraphicWidth();
				else
					label.Width = maxWidth[i++];
			}
		}

		public int GraphicWidth() {
			int width = 0;
			foreach(Control c in indentPictures)
				width += c.Width;
			if (treePicture != null)
				width += treePicture.Width;
			if (checkPicture != null)
				width += checkPicture.Width;
			return width;
		}
		
		/// <summary>
		/// Graphics are placed edge to edge from x = 0, and column labels are followed by a 1-pixel
		/// gap.
		/// </summary>
		public void SetLocations(int y) {
			int x = 0;
			foreach(Control c in indentPictures) {
				c.Location = new Point(x, y);
				x += c.Width;
			}
			if (treePicture != null) {
				treePicture.Location = new Point(x,y);
				x += treePicture.Width;
			}
			if (checkPicture != null) {
				checkPicture.Location = new  Point(x,y);
				x += checkPicture.Width;
			}
			foreach(Control label in columns) {
				label.Location = new Point(x, y);
				x += label.Width + 1;
			}
		}

		public int HLineX() {
			if (checkPicture != null)
				return checkPicture.Right;
			return 0;
		}

		/// <summary>
		/// Reads the current lists rather than the cached Controls array, in the same order.
		/// </summary>
		public void AddControls(Control.ControlCollection controls) {
			Control c;
			for(int i = 0; i < indentPictures.Count; i++) {
				c = (Control)indentPictures[i];
				controls.Add(c);
			}
			if (treePicture != null)
				controls.Add(treePicture);
			if (checkPicture != null)
				controls.Add(checkPicture);
			for (int i = 0; i < columns.Count; i++)
				controls.Add((Control)columns[i]);
		}
	}
}
