/*
 * Shows an MCTNode hierarchy as a grid of label rows with a fixed header row, as a WinForms user
 * control. ShowTree builds it in order: a header row and a depth-first walk of expanded nodes
 * yield cached TreeRowLayout rows, UpdateTree copies values read by name from each node's Source,
 * CalculateLayout sizes columns and positions rows, and CreatePanel swaps in a fresh inner panel
 * that receives the labels. Keys are caught by an application-wide message filter and only act
 * while the hidden button holds focus. That button carries selection state between SelectControl,
 * the arrow-key handlers and the TextBox overlay used for editing. Edited text flows back to the
 * Source through ctrl_TextChanged unless noTextChangedEvent is set.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MultiColumnTree
{
	/// <summary>
	/// Implements IMessageFilter so arrow and space keys reach the grid before the focused button
	/// consumes them.
	/// </summary>
	public class Tree : UserControl, System.Windows.Forms.IMessageFilter
	{
		/// <summary>
		/// GetSysColor returns a Win32 COLORREF with red in the low byte, which UIntToColor
		/// unpacks.
		/// </summary>
		[DllImport("user32.dll")]
		static extern uint GetSysColor(int nIndex); // Reads the color settings.
		// Integer for Getting colors
		private const int COLOR_HIGHLIGHT= 13; // Background of selected items
		private const int COLOR_HIGHLIGHTTEXT = 14; // Color of selected texts
		private const int COLOR_BTNFACE = 15; // Background of inactive selected items

		/// <summary>
		/// Win32 message and virtual-key codes compared against Message.Msg and WParam in
		/// PreFilterMessage.
		/// </summary>
		private const int WM_KEYDOWN = 0x0100;
		private const int VK_LEFT = 0x25;
		private const int VK_UP = 0x26;
		private const int VK_RIGHT = 0x27;
		private const int VK_DOWN = 0x28;
		private const int VK_SPACE = 0x20;
		private const int WM_SCROLL = 0x00A1;
		private const int WM_HSCROLL = 0x0114;
		private const int WM_VSCROLL = 0x0115;

		private ToolTip toolTip;
		private Panel treePanel;
		private Label lblheader;
		private Button button;
		private Label field;
		private TextBox textBox;
		private Panel headerPanel;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set for the whole of ShowTree, so label text assigned while rebuilding does not run
		/// ctrl_TextChanged and write back to the sources.
		/// </summary>
		bool noTextChangedEvent;

		/// <summary>
		/// Running counters used to name labels "row;col"; colIndex is reset for each newly built
		/// row and also indexes captions, columnBindings and the context menu arrays.
		/// </summary>
		int rowIndex;
		int colIndex;
		/// <summary>
		/// rows holds the header row at index 0, then one row per displayed node in display order;
		/// hLines and vLines are the grid line anchors filled by CalculateLayout and drawn by
		/// panel_Paint.
		/// </summary>
		ArrayList rows;
		ArrayList hLines;
		Point[] vLines;

		public enum FilterType { All, Checked, Unchecked };

		const int ROWHEIGHT = 21;        // pixels per row
		/// <summary>
		/// indentLine[d] is true when the ancestor at depth d is the last sibling under the filter;
		/// a depth beyond 100 would index past the array.
		/// </summary>
		bool[] indentLine = new bool[100]; // max. depth = 100
		int indent = 0;

		Color backColor;
		Color textColor;
		Color backColorSelected;
		Color textColorSelected;
		Color backColorInactive;

		Panel panel;							// Tree Panel
		Control newControl;						// control to be changed
		Control oldControl;						// control to be changed
		Control selectedNodeControl;			// curr. selected Control
		MCTNode selectedNode;					// curr. selected Node
		FilterType filter;						// filter for tree symbols
		MCTNode rootNode;             // root of displayed tree
		/// <summary>
		/// Property names read from each Source, one per column; an empty array still yields one
		/// column.
		/// </summary>
		string[] columnBindings = new string[0]; // name of displayed columns
		string[] captions = new string[0];		 // names of the column captions
		bool withCheckBoxes = true;				 // flag toodisplay check boxes
		ContextMenu[] folderContextMenues = new ContextMenu[0]; // context menues for folder columns
		ContextMenu[] fileContextMenues = new ContextMenu[0];	// context menues for file columns

		/// <summary>
		/// Constructor
		/// </summary>
		public Tree()
		{
			InitializeComponent();
			// The filter sees messages for every window on the UI thread, which is why
			// PreFilterMessage checks focus; Dispose removes it again.
			System.Windows.Forms.Application.AddMessageFilter(this);
			rootNode = new MCTNode();
			filter = FilterType.All;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				System.Windows.Forms.Application.RemoveMessageFilter(this);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Filter keys
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			// With no selected cell every key passes through unchanged.
			if (selectedNodeControl == null)
				return false;

			// Returning true swallows the key so the button never sees it; other messages and keys
			// return false and are dispatched normally.
			if (!IsDisposed && button.Focused && (m.Msg == WM_KEYDOWN))
			{
				if(m.WParam.ToInt32() == VK_LEFT)
				{
					//Key Left wurde gedrückt
					Key_Left();
					return true;
				}
				else if (m.WParam.ToInt32() == VK_RIGHT)
				{
					//Key Righit wurde gedrückt
					Key_Right();
					return true;
				}
				else if (m.WParam.ToInt32() == VK_UP)
				{
					//Key Up wurde gedrückt
					Key_Up();
					return true;
				}
				else if (m.WParam.ToInt32() == VK_DOWN)
				{
					//Key Down wurde gedrückt
					Key_Down();
					return true;
				}
				else if (m.WParam.ToInt32() == VK_SPACE)
				{
					//Key "Leertaste" wurde gedrückt
					Key_Space();
					return true;
				}
			}

			return false;
		}


		#region Events

		// Event CheckChangedHandler (gefeuert bei Checkbox Click)
		[Browsable(true)] 
		public delegate void CheckChangedHandler(object sender, EventArgs e);
		/// <summary>
		/// Private backing delegate, invoked directly wherever the event is raised.
		/// </summary>
		CheckChangedHandler checkChanged;
		public event CheckChangedHandler CheckedChanged
		{
			add{checkChanged += value;}
			remove{checkChanged -= value;}
		}

		// Event ColumnChangedHandler (gefeuert wenn Spalte ver. wird)
		public delegate void ColumnChangedHandler(object sender, EventArgs e);
		ColumnChangedHandler columnChanged;
		public event ColumnChangedHandler ColumnChanged
		{
			add{columnChanged += value;}
			remove{columnChanged -= value;}
		}

		// Event SelectedHandler (gefeuert wenn Node selected wird)
		[Browsable(true)] 
		public delegate void SelectedHandler(object sender, EventArgs e);
		SelectedHandler selected;
		public event SelectedHandler Selected
		{
			add{selected += value;}
			remove{selected -= value;}
		}
		#endregion Events


		#region methods

		/// <summary>
		/// field and lblheader stay invisible and serve only as style templates copied into
		/// generated labels; textBox lives inside treePanel as the edit overlay, and button is the
		/// focus holder for keyboard navigation.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.field = new System.Windows.Forms.Label();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.treePanel = new System.Windows.Forms.Panel();
      this.textBox = new System.Windows.Forms.TextBox();
      this.lblheader = new System.Windows.Forms.Label();
      this.button = new System.Windows.Forms.Button();
      this.headerPanel = new System.Windows.Forms.Panel();
      this.treePanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // field
      // 
      this.field.BackColor = System.Drawing.SystemColors.Window;
      this.field.Cursor = System.Windows.Forms.Cursors.Default;
      this.field.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.field.Location = new System.Drawing.Point(344, 264);
      this.field.Name = "field";
      this.field.Size = new System.Drawing.Size(56, 16);
      this.field.TabIndex = 15;
      this.field.Text = "fieldFielField";
      this.field.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.field.Visible = false;
      // 
      // treePanel
      // 
      this.treePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.treePanel.AutoScroll = true;
      this.treePanel.BackColor = System.Drawing.SystemColors.Window;
      this.treePanel.Controls.Add(this.textBox);
      this.treePanel.Location = new System.Drawing.Point(0, 22);
      this.treePanel.Name = "treePanel";
      this.treePanel.Size = new System.Drawing.Size(576, 456);
      this.treePanel.TabIndex = 0;
      // 
      // textBox
      // 
      this.textBox.Location = new System.Drawing.Point(320, 64);
      this.textBox.MaxLength = 16;
      this.textBox.Name = "textBox";
      this.textBox.Size = new System.Drawing.Size(100, 20);
      this.textBox.TabIndex = 0;
      this.textBox.Visible = false;
      this.textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
      this.textBox.Leave += new System.EventHandler(this.textBox_Leave);
      // 
      // lblheader
      // 
      this.lblheader.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
      this.lblheader.Cursor = System.Windows.Forms.Cursors.Default;
      this.lblheader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblheader.Location = new System.Drawing.Point(352, 296);
      this.lblheader.Name = "lblheader";
      this.lblheader.Size = new System.Drawing.Size(56, 23);
      this.lblheader.TabIndex = 17;
      this.lblheader.Text = "Header";
      this.lblheader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblheader.Visible = false;
      // 
      // button
      // 
      this.button.Location = new System.Drawing.Point(536, 40);
      this.button.Name = "button";
      this.button.Size = new System.Drawing.Size(24, 23);
      this.button.TabIndex = 18;
      this.button.GotFocus += new System.EventHandler(this.button_GotFocus);
      this.button.Leave += new System.EventHandler(this.button_Leave);
      // 
      // headerPanel
      // 
      this.headerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.headerPanel.AutoScroll = true;
      this.headerPanel.BackColor = System.Drawing.SystemColors.Window;
      this.headerPanel.Location = new System.Drawing.Point(0, 0);
      this.headerPanel.Name = "headerPanel";
      this.headerPanel.Size = new System.Drawing.Size(560, 56);
      this.headerPanel.TabIndex = 20;
      // 
      // Tree
      // 
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.field);
      this.Controls.Add(this.lblheader);
      this.Controls.Add(this.treePanel);
      this.Controls.Add(this.headerPanel);
      this.Controls.Add(this.button);
      this.Name = "Tree";
      this.Size = new System.Drawing.Size(576, 480);
      this.Load += new System.EventHandler(this.MultiColumnTree_Load);
      this.treePanel.ResumeLayout(false);
      this.treePanel.PerformLayout();
      this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		/// <summary>
		/// filter the check marks
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FilterType Filter
		{
			get	{return filter;	}
			set	{filter = value;}
		}

		/// <summary>
		/// The selected object
		/// </summary>
		[Browsable(false)]
		public object SelectedObject
		{
			// Header labels carry no Tag, so only a data cell yields an object.
			get
			{
				if (selectedNodeControl == null || selectedNodeControl.Tag == null)
					return null;

				return ((MCTNode)selectedNodeControl.Tag).Source;
			}
		}

		/// <summary>
		/// Rootnode of the tree
		/// </summary>
		[DefaultValue(typeof(MCTNode)), Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MCTNode RootNode
		{
			get	{return rootNode;}
			set	{ rootNode = value;	}
		}

		/// <summary>
		/// columnBindings
		/// </summary>
		[Category("Columns") ,Browsable(true)]
		public string[] Bindings
		{
			get
			{
				return columnBindings;
			}
			set
			{
				columnBindings = value;
			}
		}

		/// <summary>
		/// captions
		/// </summary>
		[Category("Columns") ,Browsable(true)]
		public string[] Captions
		{
			get
			{
				return captions;
			}
			set
			{
				captions = value;
			}
		}

		/// <summary>
		/// folderContextMenues
		/// </summary>
		[Category("Columns") ,Browsable(true)]
		public ContextMenu[] FolderContextMenues
		{
			get
			{
				return folderContextMenues;
			}
			set
			{
				folderContextMenues = value;
			}
		}

		/// <summary>
		/// fileContextMenues
		/// </summary>
		[Category("Columns") ,Browsable(true)]
		public ContextMenu[] FileContextMenues
		{
			get
			{
				return fileContextMenues;
			}
			set
			{
				fileContextMenues = value;
			}
		}

		/// <summary>
		/// CheckBoxes are used for input
		/// </summary>
		[DefaultValue(true),Category("Columns") ,Browsable(true)]
		public bool WithCheckBoxes
		{
			get
			{
				return withCheckBoxes;
			}
			set
			{
				withCheckBoxes = value;
			}
		}

		#endregion

		#region Tree creation

		/// <summary>
		/// creates a layout row for each node
		/// </summary>
		void CreateTree(MCTNode node)
		{
			// Depth-first walk; a hidden node still gets its row built and cached, and its
			// expanded children are still visited. indentLine is set after the node's own row, so
			// only its descendants read that entry.
			TreeRowLayout row;
			foreach (MCTNode treeNode in node.Nodes)
			{
				row = CreateTreeRow(treeNode);
				// The Source must expose a bool Hidden property; the cast throws otherwise.
				if (! (bool)Invoker.GetProperty(treeNode.Source,"Hidden"))
					rows.Add(row);
				indentLine[indent] = IsLastNode(node.Nodes,treeNode);
				indent++;
				if (treeNode.IsExpanded)
					CreateTree(treeNode);
				indent--;
			}
		}

		/// <summary>
		/// Creates the header row for the tree
		/// </summary>
		TreeRowLayout CreateHeaderRow(MCTNode treeNode)
		{
			// Built once and cached on the root node's Row; rowIndex advances so data rows are
			// numbered from 1.
			TreeRowLayout row;
			if (treeNode.Row == null)
			{
				colIndex = 0;
				row = new TreeRowLayout(indent);
				// The numeric texts are only placeholders until captions supplies real text.
				row.AddColumn(CreateHeaderLabel("0"));
				for (int i=1;i<columnBindings.Length;i++)
					row.AddColumn(CreateHeaderLabel(i.ToString()));
				treeNode.Row = row;
			}
			else
			{
				row = treeNode.Row;
			}
			rowIndex++;
			return row;
		}

		/// <summary>
		/// Creates one row for one node in the tree
		/// </summary>
		TreeRowLayout CreateTreeRow(MCTNode treeNode)
		{
			// A cached row keeps its cells, check and the indent it was first built with, but gets
			// a new TreeSymbol each rebuild so the +/- reflects current expansion and filter.
			TreeRowLayout row;
			if (treeNode.Row == null)
			{
				colIndex = 0;
				row = new TreeRowLayout(indent);
				CreateIndent(row,treeNode);
				CreateTreeSymbol(row,treeNode);
				if (WithCheckBoxes)
					CreateCheckedSymbol(row,treeNode);
				// The first column is created even when columnBindings is empty; the loop adds the
				// remaining ones.
				row.AddColumn(CreateControl(treeNode));
				for (int i=1;i<columnBindings.Length;i++)
					row.AddColumn(CreateControl(treeNode));
				treeNode.Row = row;
			}
			else
			{
				row = treeNode.Row;
				CreateTreeSymbol(row,treeNode);
			}
			rowIndex++;
			return row;
		}

		/// <summary>
		/// Creates a caption label for the column
		/// </summary>
		TreeLabel CreateHeaderLabel(string text)
		{
			// Copies styling from the hidden lblheader template; colIndex only advances when
			// captions is non-empty, and then captions needs an entry for every column.
			TreeLabel lbl = new TreeLabel();
			lbl.BorderStyle = this.lblheader.BorderStyle;
			lbl.BackColor = this.lblheader.BackColor;
			lbl.TextAlign = this.lblheader.TextAlign;
			lbl.Font = this.lblheader.Font;
			lbl.Cursor = this.lblheader.Cursor;
			lbl.Location = new System.Drawing.Point(0, 0);
			lbl.Name = rowIndex.ToString() + ";" + colIndex.ToString();
			lbl.Height = Tree.ROWHEIGHT;
			if(captions.Length > 0)	
			{
				lbl.Text = captions[colIndex];
				colIndex++;
			}
			return lbl;
		}

		/// <summary>
		/// Creates one control in the tree
		/// </summary>
		TreeLabel CreateControl(MCTNode treeNode)
		{
			// Tag ties the cell to its node for selection, keyboard moves and write-back; Width
			// starts at 0 and is set later by SetColumnWidth.
			TreeLabel lbl = new TreeLabel();
			lbl.BorderStyle = this.field.BorderStyle;
			lbl.TextAlign = this.field.TextAlign;
			lbl.AutoSize=false;
			lbl.Cursor = this.field.Cursor;
			lbl.TabStop = false;
			lbl.TabIndex = 10;
			lbl.Location = new System.Drawing.Point(0, 0);
			lbl.Name = rowIndex.ToString() + ";" + colIndex.ToString();
			lbl.Height = Tree.ROWHEIGHT;		// n Pixel per zeile
			lbl.Width = 0;
			lbl.Tag = treeNode;					// node ist verknüpft mit control
			if (Bindings.Length > 0)
			{
				// The column's binding becomes the property name written by ctrl_TextChanged; a
				// column beyond the folder or file menu array simply gets no context menu.
				lbl.PropertyName = columnBindings[colIndex];
				if( treeNode.IsFolder )
				{
					if (colIndex < FolderContextMenues.Length )
						lbl.ContextMenu = FolderContextMenues[colIndex];
				}
				else
				{
					if (colIndex < FileContextMenues.Length )
						lbl.ContextMenu = FileContextMenues[colIndex];
				}
			}
			lbl.MouseDown += new MouseEventHandler(ctrl_MouseDown);	// event for selecting
			lbl.TextChanged += new System.EventHandler(ctrl_TextChanged);
			colIndex++;
			return lbl;
		}


		/// <summary>
		/// Creates the tree lines in level
		/// </summary>
		void CreateIndent(TreeRowLayout row, MCTNode treeNode)
		{
			// One indent symbol per ancestor level; the flag passed is the negation of
			// indentLine[i] for that level.
			for(int i=0;i<indent;i++)
			{
				if (indentLine[i])
					row.AddIndent(new TreeSymbol(treeNode, ROWHEIGHT,false));
				else
					row.AddIndent(new TreeSymbol(treeNode, ROWHEIGHT,true));
			}
		}


		/// <summary>
		/// creates the tree symbol which overlays all columns
		/// </summary>
		void CreateTreeSymbol(TreeRowLayout row, MCTNode treeNode)
		{
			// Built with the current filter, and every new symbol gets the click handler that
			// rebuilds the tree.
			row.TreePicture = new TreeSymbol( treeNode, ROWHEIGHT, filter);
			row.TreePicture.Click += new EventHandler(pbxTree_Click);
		}

		/// <summary>
		/// creates the check mark pictue and puts into the tree
		/// </summary>
		void CreateCheckedSymbol(TreeRowLayout row, MCTNode treeNode)
		{
			// The initial state comes from the Source's bool Checked property.
			Check chk = new Check();
			chk.CheckedChanged += new CheckChangedHandler(checkPicture_CheckedChanged);
			row.CheckPicture = chk;
			chk.Tag = treeNode;		// node ist verknüpft mit checkBox
			chk.Checked = (bool)Invoker.GetProperty( treeNode.Source ,"Checked");
		}

		#endregion Tree creation

		#region textBox
		/// <summary>
		/// opens a textBox for a control
		/// </summary>
		public void OpenTextBox()
		{
			// Needs a selected cell. If the box is already open, moving focus to the button fires
			// textBox_Leave and commits the previous edit before the box moves.
			newControl = selectedNodeControl;
			if (textBox.Visible)
				button.Focus();
			// Anpassung der Textbox
			textBox.Location = newControl.Location;
			// textBox sits in treePanel while the cell sits in the inner panel, so the panel's
			// offset is added; after scrolling down by 63 a cell at Y=42 maps to Top=-21.
			textBox.Top = newControl.Location.Y + newControl.Parent.Location.Y;
			textBox.Size = newControl.Size;
			textBox.TabIndex = 0;
			textBox.Name = "Textbox";
			textBox.Visible = true;
			textBox.Focus();
			textBox.Text = newControl.Text;
			oldControl = newControl;
		}

		/// <summary>
		/// closes the textBox
		/// </summary>
		public void CloseTextBox()
		{
			// Only acts while the box is open; unchanged text just hides it.
			if (textBox.Visible)
			{
				textBox.Visible=false;
				if (oldControl.Text != textBox.Text)
				{
					// With noTextChangedEvent false this assignment also runs ctrl_TextChanged,
					// which stores the value into the Source.
					oldControl.Text = textBox.Text;
					if (columnChanged != null)
					{
						EventArgs e = new EventArgs();
						columnChanged(oldControl,e);
					}
					ShowTree();
				}
				textBox.Text = "";
			}
		}
		#endregion textBox

		#region methods

		/// <summary>
		/// sets the caption of a column
		/// </summary>
		public void Caption(int column, string text)
		{
			// rows[0] is the header row, so ShowTree must have run; column must be within both
			// captions and the header's controls.
			captions[column] = text;
			(rows[0] as TreeRowLayout).Controls[column].Text = text;
		}

		/// <summary>
		/// Erzeugt ein neues Panel mit der gewünschten Größe
		/// </summary>
		void CreatePanel(Size size)
		{
			// The scroll position is reset first so the new panel lands at the origin;
			// Controls.Clear also drops textBox, which is added back at once.
			treePanel.SuspendLayout();

			treePanel.AutoScrollPosition = new System.Drawing.Point(0, 0);
			this.panel = new Panel();
			this.panel.SuspendLayout();
			this.panel.AutoScroll = false;
			this.panel.Name = "panel";
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Size = size;
			this.panel.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);

			treePanel.Controls.Clear();
			treePanel.Controls.Add(textBox);

			treePanel.Controls.Add(this.panel);
			this.panel.ResumeLayout();
			treePanel.ResumeLayout();
			// Header labels are re-added by ShowTree after this clear.
			headerPanel.Controls.Clear();
		}

		/// <summary>
		/// Erzeugt den gesamten Baum neu (kostet etwas Zeit)
		/// </summary>
		public void ShowTree()
		{

			if (rootNode == null)
				return;

			this.noTextChangedEvent = true;

			Cursor currentCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			// A static list on TreeRowLayout, so all Tree instances share it; it is cleared and
			// refilled here.
			this.rows = TreeRowLayout.Rows;
			this.rows.Clear();
			this.rowIndex = 0;
			indent = 0;
			// The header must go first so it sits at index 0, where ShowTree, Caption and
			// CalculateLayout expect it.
			rows.Add(CreateHeaderRow(rootNode));
			CreateTree(rootNode);
			// Copies Source values into labels while write-back is suppressed.
			this.UpdateTree();

			Size size = CalculateLayout();		// calculating the sizings
			this.CreatePanel(size);				// creates a new panel with calculated size
			this.SuspendLayout();
			this.treePanel.SuspendLayout();
			this.headerPanel.SuspendLayout();
			this.panel.SuspendLayout();

			bool b = true;
			int height =0;
			int width = 0;
			// Only the first row goes to the header panel; height and width end as the last row's
			// bottom and rightmost edge.
			foreach (TreeRowLayout row in rows)
			{

				if (b)
				{
					row.AddControls(headerPanel.Controls);
					b = false;
				}
				else
					row.AddControls(panel.Controls);

				height = row.FirstColumn.Bottom;
				width=row.LastColumn.Right;
			}

			this.panel.ResumeLayout();
			this.headerPanel.ResumeLayout();
			this.treePanel.ResumeLayout();
			this.ResumeLayout();

			this.noTextChangedEvent = false;

			// A cached row means the previously selected node keeps its own first cell; otherwise
			// the first data row is selected.
			if (selectedNode != null)
				this.SelectControl(selectedNode.Row.FirstColumn);
			else if (rows.Count > 1)
				SelectControl((rows[1] as TreeRowLayout).FirstColumn);

			Cursor.Current = currentCursor;

			// Allows 16 pixels per scrollbar: content 600 wide in a 576 panel gives margin 17, and
			// height 440 then needs 457, above 456, so the header narrows to 560 to match the area
			// beside the vertical scrollbar.
			int margin = 1;
			if (width + 1 > treePanel.Width)
				margin += 16;
			if (height + margin < treePanel.Height)
				headerPanel.Width = treePanel.Width;
			else
				headerPanel.Width = treePanel.Width-16;
		}

		/// <summary>
		/// calculates with pixels and locations of the controls
		/// </summary>
		Size CalculateLayout()
		{
			// Each column takes the widest label found in that column across all rows.
			int[] sizes = new int[Math.Max(columnBindings.Length,1)];
			int i;
			for (i=0;i<sizes.Length;i++)
				sizes[i] = TreeRowLayout.MaxColumnWidth(i);

			this.hLines = new ArrayList();
			this.vLines = new Point[Math.Max(columnBindings.Length, 1)];

			int top = 0;
			// Starting at -1 puts the header at 0 and its line at -1; every later row is placed 22
			// pixels below the previous one (21 plus a 1-pixel line). Header plus three rows gives
			// data rows at 0, 22, 44 and a height of 66.
			int rowHeight = -1;
			foreach (TreeRowLayout row in rows)
			{
				row.SetColumnWidth(sizes);
				row.SetLocations(top);
				top+=rowHeight;
				hLines.Add(new Point(row.HLineX(),top++));
				rowHeight = ROWHEIGHT;
			}

			int x=0;
			// Each vertical line follows its column and takes one pixel; widths 100 and 50 give
			// lines at 100 and 151 and a total width of 152.
			for(int j = 0; j<sizes.Length;j++)
			{
				x+=sizes[j];
				this.vLines[j] = new Point(x++,0);
			}

			// Leaves a 22-pixel strip for the header row above the tree area.
			this.treePanel.Top = 22;
			this.treePanel.Height = this.Height - this.treePanel.Top;
			return new Size(x,top);
		}

		/// <summary>
		/// Check if the treeNode is the last node (used for the tree)
		/// </summary>
		bool IsLastNode(System.Windows.Forms.TreeNodeCollection nodes, MCTNode treeNode)
		{
			// The last sibling under the filter counts, not the last in the collection; when no
			// sibling matches, every node gets false.
			MCTNode lastNode=null;
			if (this.filter == FilterType.Checked)
			{
				for(int i = 0;i<nodes.Count;i++)
					if (nodes[i].Checked == true)
						lastNode= (MCTNode)nodes[i];
			}
			else if (this.filter == FilterType.Unchecked)
			{
				for(int i = 0;i<nodes.Count;i++)
					if (nodes[i].Checked == false)
						lastNode= (MCTNode)nodes[i];
			}
			else
				lastNode=(MCTNode)nodes[nodes.Count-1];

			return lastNode == treeNode;
		}

		/// <summary>
		/// Converts an unsinged integer to a color
		/// </summary>
		Color UIntToColor( uint val )
		{
			// COLORREF 0x00FF8040 unpacks to red 64, green 128, blue 255.
			int red = (int)val & 255;
			int green = ((int)val >> 8) & 255;
			int blue = ((int)val >> 16) & 255;
			Color color = Color.FromArgb(red, green, blue);
			return color;
		}

		/// <summary>
		/// Updates the values of the controls in the tree
		/// </summary>
		public void UpdateTree()
		{
			// Also called outside ShowTree; then any text that changed runs ctrl_TextChanged,
			// which writes the same value back and raises ColumnChanged.
			this.SuspendLayout();
			foreach(TreeRowLayout row in rows)
			{
				if (row.CheckPicture != null)
				{
					object source = (row.CheckPicture.Tag as MCTNode).Source;
					bool check = (bool)Invoker.GetProperty(source,"Checked");
					if (row.CheckPicture.Checked != check)
						row.CheckPicture.Checked = check;
					((MCTNode)row.CheckPicture.Tag).Checked = check;
				}
				// Counts only tagged data cells, so the n-th cell reads the n-th binding; untagged
				// header labels are skipped.
				int colCnt=0;
				foreach(Control c in row.Columns)
				{
					if (c.Tag !=null)
					{
						object source = (c.Tag as MCTNode).Source;
						if (columnBindings.Length > 0)
						{
							string val = (string)Invoker.GetProperty(source,columnBindings[colCnt++]);
							// A null property value shows as empty text, and text is only assigned
							// when it differs, avoiding needless TextChanged events.
							if (val == null)
								val="";
							if (c.Text != val)
								c.Text = val;
						}
					}
				}
			}
			if (panel != null)
				panel.Size = CalculateLayout();
			this.ResumeLayout();
		}

		/// <summary>
		/// synchronises the tree and the header
		/// </summary>
		private void SyncPanel()
		{
			// The AutoScrollPosition getter reports negative offsets while the setter takes
			// positive ones, hence Abs; only the horizontal offset is mirrored.
			System.Drawing.Point p = this.headerPanel.AutoScrollPosition;
			if (p.X != this.treePanel.AutoScrollPosition.X)
					this.headerPanel.AutoScrollPosition = new Point(System.Math.Abs(this.treePanel.AutoScrollPosition.X),0);
		}

		void Key_Down()
		{
			// Selects first, then scrolls the newly selected cell into view.
			Control ctrl = TreeRowLayout.NextVisibleMCTNode(selectedNodeControl);
			SelectControl(ctrl);
			this.treePanel.ScrollControlIntoView(ctrl);
		}

		void Key_Up()
		{
			Control ctrl = TreeRowLayout.PrevVisibleMCTNode(selectedNodeControl);
			SelectControl(ctrl);
			this.treePanel.ScrollControlIntoView(ctrl);
		}

		/// <summary>
		/// Moves within the same row using that row's own column order.
		/// </summary>
		void Key_Left()
		{
			Control ctrl = (selectedNodeControl.Tag as MCTNode).Row.PrevColumn(selectedNodeControl);
			SelectControl(ctrl);
			Control firstCtrl = (selectedNodeControl.Tag as MCTNode).Row.FirstColumn;
			if (ctrl == firstCtrl)
				this.treePanel.ScrollControlIntoView((ctrl.Tag as MCTNode).Row.FirstColumn);
			else
				this.treePanel.ScrollControlIntoView(ctrl);
		}

		void Key_Right()
		{
			Control ctrl = (selectedNodeControl.Tag as MCTNode).Row.NextColumn(selectedNodeControl);
			SelectControl(ctrl);
			this.treePanel.ScrollControlIntoView(ctrl);
		}

		/// <summary>
		/// Simulates a click on the row's check picture, so the Check control handles the toggle
		/// itself.
		/// </summary>
		void Key_Space()
		{
			Check chk = (selectedNodeControl.Tag as MCTNode).Row.CheckPicture;
			InvokeOnClick(chk, System.EventArgs.Empty);
		}

		#endregion methods

		#region Eventhandlers
		//---------------------------------------------------------------------
		//--------------------------Eventhandler-------------------------------
		//---------------------------------------------------------------------
		private void MultiColumnTree_Load(object sender, System.EventArgs e)
		{
			// Colors are read once when the control loads; selected and inactive colors come from
			// the system palette.
			backColor = this.field.BackColor;
			textColor = this.field.ForeColor;
			backColorSelected = UIntToColor(GetSysColor(Tree.COLOR_HIGHLIGHT));
			textColorSelected = UIntToColor(GetSysColor(Tree.COLOR_HIGHLIGHTTEXT));
			backColorInactive = UIntToColor(GetSysColor(Tree.COLOR_BTNFACE));
		}

		/// <summary>
		/// draws the lines in background
		/// </summary>
		private void panel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draws only after CalculateLayout has filled both arrays; each horizontal line runs
			// from the row's HLineX to the panel's right edge.
			if (this.hLines == null)
				return;
			if (this.vLines == null)
				return;
			Pen pen = new Pen(Color.LightGray, 1);
			foreach(Point p in this.hLines)
			{
				e.Graphics.DrawLine(pen, p.X, p.Y, ((Control)sender).Width , p.Y);
			}
			foreach(Point p in this.vLines)
			{
				e.Graphics.DrawLine(pen, p.X, p.Y, p.X, ((Control)sender).Height );
			}
			pen.Dispose();
			// Painting after a scroll keeps the header aligned with the tree horizontally.
			SyncPanel();
		}

		/// <summary>
		/// Selects a row
		/// </summary>
		private void ctrl_MouseDown(object sender, MouseEventArgs e)
		{
			// Any mouse button on a cell selects it.
			SelectControl((Control)sender);
		}

		/// <summary>
		/// Toggles the tree symbol (+/-) 
		/// </summary>
		private void pbxTree_Click(object sender, System.EventArgs e)
		{
			// Rebuilds every row from the current IsExpanded states, then selects the first cell
			// of the clicked node.
			this.button.Focus();
			this.ShowTree();
			TreeSymbol symb = (TreeSymbol)sender;
			MCTNode node = (MCTNode)symb.Tag;
			this.SelectControl( node.Row.FirstColumn);
		}

		/// <summary>
		/// Selects a Control
		/// </summary>
		private void SelectControl(Control ctrl)
		{
			// Focusing the button first keeps keys flowing through the message filter; the old
			// cell returns to normal colors before the new one is highlighted.
			this.button.Focus();
			if (selectedNodeControl != null)
			{
				selectedNodeControl.BackColor = backColor;
				selectedNodeControl.ForeColor = textColor;
			}

			if (ctrl!=null)
			{
				ctrl.BackColor = backColorSelected;
				ctrl.ForeColor = textColorSelected;
			}

			selectedNodeControl = ctrl;
			// Selected is raised even when ctrl is null, with the control itself as sender.
			selectedNode = ctrl != null ? ctrl.Tag as MCTNode : null;

			
			if (selected != null)
				selected(ctrl, new EventArgs());
		}
		
		/// <summary>
		/// This method is called when the button gets the focus (ans so the tab work)
		/// </summary>
		private void button_GotFocus(object sender, System.EventArgs e)
		{
			// Runs when focus arrives, for example by Tab; it needs rows to be built, since it
			// uses the cached Row of the first child.
			if (rootNode == null)
				return;
			if (rootNode.Nodes.Count == 0)
				return;
			if (selectedNodeControl == null)
				SelectControl(((MCTNode)rootNode.Nodes[0]).Row.FirstColumn);
			else
				SelectControl(this.selectedNodeControl);
		}

		/// <summary>
		/// This method is called which the button leaves the focus (to release the tab buton)
		/// </summary>
		private void button_Leave(object sender, System.EventArgs e)
		{
			// Leaves the selection visible in the inactive button-face color while focus is
			// elsewhere.
			if (selectedNodeControl != null)
			{
				selectedNodeControl.BackColor = backColorInactive;
				selectedNodeControl.ForeColor = textColor;
			}
		}

		/// <summary>
		/// Handles change of a text in one column
		/// </summary>
		private void ctrl_TextChanged(object sender, System.EventArgs es)
		{
			// Suppressed during ShowTree; otherwise the label text is stored into the Source
			// property named by PropertyName.
			if (noTextChangedEvent)
				return;

			TreeLabel ctrl = (TreeLabel)sender;
			object obj = (ctrl.Tag as MCTNode).Source;
			string property =  ctrl.PropertyName;
			Invoker.SetProperty(obj, property, new object[] { ctrl.Text });

			if (columnChanged != null)
			{
				EventArgs e = new EventArgs();
				columnChanged(ctrl,e);
			}
		}

		/// <summary>
		/// State of the selected check box has changed
		/// </summary>
		private void checkPicture_CheckedChanged(object sender, EventArgs e)
		{
			// e is this namespace's EventArgs, whose BoolValue carries the new check state; the
			// node becomes the sender of CheckedChanged and its row's first cell is selected
			// afterwards.
			SelectControl(selectedNodeControl);
			Check check = (sender as Check);
			MCTNode node = (check.Tag as MCTNode);
			node.Checked = e.BoolValue;
			if (checkChanged != null)
			{
				checkChanged(node, e);
			}
			Control c = node.Row.FirstColumn;
			if (c != null)
			{
				SelectControl(c);
			}
		}

		/// <summary>
		/// textBox has lost focus
		/// </summary>
		private void textBox_Leave(object sender, System.EventArgs e)
		{
			CloseTextBox();
		}

		/// <summary>
		/// On Enter or Escape the text will be closed;
		/// </summary>
		private void textBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Moving focus to the button fires textBox_Leave, which commits the edit through
			// CloseTextBox.
			if (e.KeyChar == (char)Keys.Enter)	
			{
				button.Focus();		// closes the text on leave event
				e.Handled=true;
			}
			else if (e.KeyChar == (char)Keys.Escape) 
			{
				// Restoring the old text makes CloseTextBox see no change, so nothing is written
				// and no rebuild runs.
				textBox.Text = oldControl.Text;
				button.Focus();		// closes the text on leave event
				e.Handled = true;
			}
		}

		#endregion Eventhandler
	}

	/// <summary>
	/// Own EventArgs class with bool value
	/// </summary>
	public class EventArgs : System.EventArgs
	{
	  /// <summary>
	  /// This class shadows System.EventArgs inside the namespace, so every EventArgs in this file
	  /// is this type; BoolValue carries the check state from Check.
	  /// </summary>
	  public bool BoolValue;
	  public bool Cancel;
	  public EventArgs(){ BoolValue=false;}
	  public EventArgs(bool val){BoolValue=val;}
	}
} // End of namespace
