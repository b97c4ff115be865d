/*
 * Loads twelve images from this type's resources into hidden picture boxes that serve as shared
 * image holders. TreeSymbol reads only their Image properties.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MultiColumnTree
{
	public class TreeSymbols : System.ComponentModel.Component
	{
		public PictureBox PbxNoLine;
		public PictureBox PbxPlusI;
		public PictureBox PbxPlusL;
		public PictureBox PbxPlusT;
		public PictureBox PbxLineI;
		public PictureBox PbxLineL;
		public PictureBox PbxLineT;
		public PictureBox PbxMinusI;
		public PictureBox PbxMinusL;
		public PictureBox PbxMinusT;
		public PictureBox PbxPlusR;
		public PictureBox PbxMinusR;
		private System.ComponentModel.Container components = null;

		public TreeSymbols(IContainer container) {
			container.Add(this);
			InitializeComponent();
		}

		public TreeSymbols() {
			InitializeComponent();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each image is looked up under its field name plus ".Image".
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TreeSymbols));
			this.PbxNoLine = new PictureBox();
			this.PbxPlusI = new PictureBox();
			this.PbxPlusL = new PictureBox();
			this.PbxPlusT = new PictureBox();
			this.PbxLineI = new PictureBox();
			this.PbxLineL = new PictureBox();
			this.PbxLineT = new PictureBox();
			this.PbxMinusI = new PictureBox();
			this.PbxMinusL = new PictureBox();
			this.PbxMinusT = new PictureBox();
			this.PbxPlusR = new PictureBox();
			this.PbxMinusR = new PictureBox();
			// 
			// PbxNoLine
			// 
			this.PbxNoLine.Anchor = AnchorStyles.None;
			this.PbxNoLine.Image = ((Image)(resources.GetObject("PbxNoLine.Image")));
			this.PbxNoLine.Location = new Point(205, 17);
			this.PbxNoLine.Name = "PbxNoLine";
			this.PbxNoLine.Size = new Size(40, 20);
			this.PbxNoLine.TabIndex = 19;
			this.PbxNoLine.TabStop = false;
			this.PbxNoLine.Visible = false;
			// 
			// PbxPlusI
			// 
			this.PbxPlusI.Anchor = AnchorStyles.None;
			this.PbxPlusI.Image = ((Image)(resources.GetObject("PbxPlusI.Image")));
			this.PbxPlusI.Location = new Point(17, 17);
			this.PbxPlusI.Name = "PbxPlusI";
			this.PbxPlusI.Size = new Size(40, 40);
			this.PbxPlusI.TabIndex = 10;
			this.PbxPlusI.TabStop = false;
			this.PbxPlusI.Visible = false;
			// 
			// PbxPlusL
			// 
			this.PbxPlusL.Anchor = AnchorStyles.None;
			this.PbxPlusL.Image = ((Image)(resources.GetObject("PbxPlusL.Image")));
			this.PbxPlusL.Location = new Point(614, 17);
			this.PbxPlusL.Name = "PbxPlusL";
			this.PbxPlusL.Size = new Size(40, 40);
			this.PbxPlusL.TabIndex = 4;
			this.PbxPlusL.TabStop = false;
			this.PbxPlusL.Visible = false;
			// 
			// PbxPlusT
			// 
			this.PbxPlusT.Anchor = AnchorStyles.None;
			this.PbxPlusT.Image = ((Image)(resources.GetObject("PbxPlusT.Image")));
			this.PbxPlusT.Location = new Point(518, 17);
			this.PbxPlusT.Name = "PbxPlusT";
			this.PbxPlusT.Size = new Size(40, 40);
			this.PbxPlusT.TabIndex = 9;
			this.PbxPlusT.TabStop = false;
			this.PbxPlusT.Visible = false;
			// 
			// PbxLineI
			// 
			this.PbxLineI.Anchor = AnchorStyles.None;
			this.PbxLineI.Image = ((Image)(resources.GetObject("PbxLineI.Image")));
			this.PbxLineI.Location = new Point(111, 17);
			this.PbxLineI.Name = "PbxLineI";
			this.PbxLineI.Size = new Size(40, 40);
			this.PbxLineI.TabIndex = 6;
			this.PbxLineI.TabStop = false;
			this.PbxLineI.Visible = false;
			// 
			// PbxLineL
			// 
			this.PbxLineL.Anchor = AnchorStyles.None;
			this.PbxLineL.Image = ((Image)(resources.GetObject("PbxLineL.Image")));
			this.PbxLineL.Location = new Point(709, 17);
			this.PbxLineL.Name = "PbxLineL";
			this.PbxLineL.Size = new Size(40, 40);
			this.PbxLineL.TabIndex = 7;
			this.PbxLineL.TabStop = false;
			this.PbxLineL.Visible = false;
			// 
			// PbxLineT
			// 
			this.PbxLineT.Anchor = AnchorStyles.None;
			this.PbxLineT.Image = ((Image)(resources.GetObject("PbxLineT.Image")));
			this.PbxLineT.Location = new Point(907, 17);
			this.PbxLineT.Name = "PbxLineT";
			this.PbxLineT.Size = new Size(40, 40);
			this.PbxLineT.TabIndex = 8;
			this.PbxLineT.TabStop = false;
			this.PbxLineT.Visible = false;
			// 
			// PbxMinusI
			// 
			this.PbxMinusI.Anchor = AnchorStyles.None;
			this.PbxMinusI.Image = ((Image)(resources.GetObject("PbxMinusI.Image")));
			this.PbxMinusI.Location = new Point(804, 17);
			this.PbxMinusI.Name = "PbxMinusI";
			this.PbxMinusI.Size = new Size(40, 40);
			this.PbxMinusI.TabIndex = 11;
			this.PbxMinusI.TabStop = false;
			this.PbxMinusI.Visible = false;
			// 
			// PbxMinusL
			// 
			this.PbxMinusL.Anchor = AnchorStyles.None;
			this.PbxMinusL.Image = ((Image)(resources.GetObject("PbxMinusL.Image")));
			this.PbxMinusL.Location = new Point(414, 17);
			this.PbxMinusL.Name = "PbxMinusL";
			this.PbxMinusL.Size = new Size(40, 40);
			this.PbxMinusL.TabIndex = 5;
			this.PbxMinusL.TabStop = false;
			this.PbxMinusL.Visible = false;
			// 
			// PbxMinusT
			// 
			this.PbxMinusT.Anchor = AnchorStyles.None;
			this.PbxMinusT.Image = ((Image)(resources.GetObject("PbxMinusT.Image")));
			this.PbxMinusT.Location = new Point(309, 17);
			this.PbxMinusT.Name = "PbxMinusT";
			this.PbxMinusT.Size = new Size(40, 40);
			this.PbxMinusT.TabIndex = 12;
			this.PbxMinusT.TabStop = false;
			this.PbxMinusT.Visible = false;
			// 
			// PbxPlusR
			// 
			this.PbxPlusR.Anchor = AnchorStyles.None;
			this.PbxPlusR.Image = ((Image)(resources.GetObject("PbxPlusR.Image")));
			this.PbxPlusR.Location = new Point(122, 54);
			this.PbxPlusR.Name = "PbxPlusR";
			this.PbxPlusR.Size = new Size(40, 40);
			this.PbxPlusR.TabIndex = 13;
			this.PbxPlusR.TabStop = false;
			this.PbxPlusR.Visible = false;
			// 
			// PbxMinusR
			// 
			this.PbxMinusR.Anchor = AnchorStyles.None;
			this.PbxMinusR.Image = ((Image)(resources.GetObject("PbxMinusR.Image")));
			this.PbxMinusR.Location = new Point(17, 54);
			this.PbxMinusR.Name = "PbxMinusR";
			this.PbxMinusR.Size = new Size(40, 40);
			this.PbxMinusR.TabIndex = 14;
			this.PbxMinusR.TabStop = false;
			this.PbxMinusR.Visible = false;
		}
	}
}
