/*
 * A Label that works as a check box: it shows image 0 or 1 from an image list loaded from embedded
 * resources, and a click raises CheckedChanged with the proposed state, then flips Checked unless
 * a handler sets Cancel. The parameterless constructor calls InitializeComponent before assigning
 * ImageList, because the list is only created there.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace MultiColumnTree
{
	/// <summary>
	/// A label that shows a check box image and toggles it on click.
	/// </summary>
	public class Check : System.Windows.Forms.Label
	{
		private System.Windows.Forms.ImageList imageList;
        private System.ComponentModel.IContainer components;
        private bool @checked;

		/// <summary>
		/// Registers this control with the container; this constructor does not set ImageList,
		/// ImageIndex, size or style.
		/// </summary>
		public Check(System.ComponentModel.IContainer container)
		{
            container.Add( this );

			InitializeComponent();
		}

        public Check()
        {
            InitializeComponent();

            FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            ImageIndex = 0;
            ImageList = imageList;
            Size = new Size(15, 16);
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Check));

            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
            this.imageList.ImageSize = new System.Drawing.Size(15, 16);
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
        }

        [Browsable(true)]
        public bool Checked
        {
            get
            {
                return @checked;
            }
            set
            {
                // Setting the current value again changes nothing; image 1 shows checked and image
                // 0 unchecked.
                if( @checked != value )
                {
                    if ( value )
                    {
                        @checked = true;
                        ImageIndex = 1;
                    }
                    else
                    {
                        @checked = false;
                        ImageIndex = 0;
                    }

                }
            }
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);

            // The old value is kept so that a cancelled click restores it, even if a handler
            // changed Checked in the meantime.
            bool oldValue = Checked;
            bool cancelled = false;

            if (CheckedChanged != null)
            {
                EventArgs args = new EventArgs(!Checked);
                CheckedChanged(this, args);
                cancelled = args.Cancel;
            }

            // For example, an unchecked box becomes checked, or stays unchecked if a handler
            // cancelled.
            if (!cancelled) Checked = !oldValue;
            else Checked = oldValue;
        }

        public event Tree.CheckChangedHandler CheckedChanged;
    }
}
