/*
 * A cell label that works out the pixel width its text needs each time the text changes, and keeps
 * a property name alongside. It also exposes the source of the MCTNode held in its Tag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace MultiColumnTree {

	public class TreeLabel : Label  {
		private System.ComponentModel.Container components = null;
		private Graphics gr;
		private int widthMin;
		private String propertyName;

		public TreeLabel(IContainer container) {
			container.Add(this);
			InitializeComponent();
		}

		public TreeLabel() {
			InitializeComponent();
			// Only this constructor creates the Graphics and hooks TextChanged, so a label built
			// with a container gets no automatic width and a null gr.
			this.gr = this.CreateGraphics();
			this.TextChanged += new EventHandler(TreeLabel_TextChanged);
		}

		protected override void Dispose( bool disposing ) {
			if( disposing && components != null) {
				components.Dispose();
			}
			if( disposing && gr != null) {
				gr.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		public int WidthMin {
			get {return widthMin;}
			set {widthMin = value;}
		}

		public String PropertyName {
			get {return propertyName;}
			set {propertyName = value;}
		}

		private void TreeLabel_TextChanged(object sender, System.EventArgs e) {
			// The float width is rounded and 3 pixels of padding are added, e.g. a measured 57.4
			// gives 57 + 3 = 60.
			widthMin = Convert.ToInt32(gr.MeasureString(this.Text, this.Font).Width)+3;
		}

		public Object Source {
			// Tag must hold an MCTNode, or the cast or member access throws.
			get {return ((MCTNode)(this.Tag)).Source;}
		}
	}
}
