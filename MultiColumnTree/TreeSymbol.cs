/*
 * A picture box showing a node's connector image. One constructor picks it from the node's
 * children, expansion state and position among siblings under a filter. The other picks between
 * two fixed images by a flag. All instances share one TreeSymbols image set and a static counter
 * that names each one. Clicking toggles the MCTNode in Tag and redraws.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace MultiColumnTree {
	public class TreeSymbol : PictureBox {
		private static TreeSymbols symbols = new TreeSymbols();
		private static int counter = 1;
		private Tree.FilterType filter;
		private System.ComponentModel.IContainer components;

		public TreeSymbol(IContainer container) {
			container.Add(this);
			InitializeComponent();
		}

		public TreeSymbol() {
			InitializeComponent();
			// The name is the counter padded to eight digits, e.g. 7 gives "00000007".
			this.Name=(counter++).ToString("D8");
			Anchor = AnchorStyles.Left;
			TabStop = false;
		}
	
		public TreeSymbol(MCTNode treeNode, int height, Tree.FilterType filter)
		{
			InitializeComponent();
			this.Name=(counter++).ToString("D8");
			Anchor = AnchorStyles.Left;
			TabStop = false;
			this.filter = filter;
			Image img = GetImage(treeNode);
			Image = img;
			Tag = treeNode;
			// Width comes from the image, then height is overridden, e.g. a 40x40 image at height
			// 18 ends 40x18.
			Size = img.Size;
			Height = height;
		}

		public TreeSymbol(MCTNode treeNode, int height, bool line)
		{
			InitializeComponent();
			this.Name=(counter++).ToString("D8");
			Anchor = AnchorStyles.Left;
			TabStop = false;
			if (line)
				Image = symbols.PbxLineI.Image;
			else
				Image = symbols.PbxNoLine.Image;
			Tag = treeNode;
			Size = Image.Size;
			Height = height;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
		}
		#endregion

		private Image GetImage(MCTNode treeNode) {
			PictureBox pb;
			
			if (treeNode.Nodes.Count == 0) {
				if (treeNode.Parent.Text == "...")
					pb = symbols.PbxLineI;
				else if (treeNode.Parent.LastNode(filter) == treeNode)
					pb = symbols.PbxLineL;
				else
					pb = symbols.PbxLineT;
			}
			else if (treeNode.IsExpanded) {
				if (treeNode.Parent.Nodes.Count == 1)
					pb = symbols.PbxMinusI;
				else if (treeNode.Parent.Text == "...")
					if (treeNode.Index == 0)
						pb = symbols.PbxMinusR;
					else
						pb = symbols.PbxMinusL;
				else if (treeNode.Parent.LastNode(filter) == treeNode)
					pb = symbols.PbxMinusL;
				else
					pb = symbols.PbxMinusT;
			}
			else {
				if (treeNode.Parent.Nodes.Count == 1)
					pb = symbols.PbxPlusI;
				else if (treeNode.Parent.Text == "...")
					if (treeNode.Index == 0)
						pb = symbols.PbxPlusR;
					else
						pb = symbols.PbxPlusL;
				else if (treeNode.Parent.LastNode(filter) == treeNode)
					pb = symbols.PbxPlusL;
				else
					pb = symbols.PbxPlusT;
			}
			return pb.Image;
		}

		protected override void OnClick(System.EventArgs e) {
			MCTNode treeNode = Tag as MCTNode;
			// Toggling first lets GetImage see the new expansion state.
			treeNode.Toggle();
			Image = GetImage(treeNode);
			base.OnClick(e);
		}
	}
}
