/*
 * Base node for the file and directory tree. It keeps a full path in '/' form, a check state, the
 * sitemap fields (priority, change frequency and last-modified date) and display flags, and
 * derives the name, extension and root-relative path from the path. Nodes link upward through
 * Parent, and RootNode follows those links so that RelPath can strip the root's path. The static
 * HideExtensions switch decides, for every node at once, whether extension hiding counts toward
 * Hidden.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace SitemapGen
{
	public class GenNode
	{
		private string   fullName = "";
        /// <summary>
        /// Internal so DirNode can read the field directly. The @ escapes the keyword.
        /// </summary>
        internal bool    @checked;
        [Bindable(true)]
        private string   changeFrequenz = "";
        private string   priority = "";
		private DirNode  parent;
		/// <summary>
		/// Static, so one switch applies to every node in every tree.
		/// </summary>
		public  static bool HideExtensions;
        private bool     hidden; //row hidden
		private bool     extensionHide; //extension disable; only files hide
		private int      imageIndex;
        /// <summary>
        /// DateTime.MinValue means "no date", and LastModifyStr reports it as an empty string.
        /// </summary>
        protected DateTime lastModified;
        private int      selectedColumn;

        public GenNode()
        {
            this.hidden = false;
			this.extensionHide = false;
        }

		public   string       FullName 
		{
			get {return this.fullName;}
			// Normalizes separators, e.g. "C:\site\a.html" is stored as "C:/site/a.html". FindDir,
			// RelPath and ShortName compare against this '/' form.
			set {this.fullName = value.Replace("\\", "/");}
		}

		[Bindable(true)]
		public bool     Checked 
		{
            get { return this.@checked; }
            set { this.@checked = value; }
		}

		public virtual string Name 
		{
			get{return System.IO.Path.GetFileName(this.fullName);}
		}

		/// <summary>
		/// Returns the extension without the dot and with its case kept, e.g. "Page.HTML" gives
		/// "HTML". The result is empty when the name has no extension.
		/// </summary>
		public string  Extension
		{
			get
			{
				string ext = System.IO.Path.GetExtension(this.fullName);
				return ext.Trim(new char[]{'.'});
			}
		}

		/// <summary>
		/// Returns only the root part of the path, such as the drive, as given by GetPathRoot.
		/// </summary>
		public string Path
		{
			get {return System.IO.Path.GetPathRoot(this.fullName);}
		}

		/// <summary>
		/// Removes the root's FullName from the path with Replace, then trims slashes. For example,
		/// root "C:/site" and node "C:/site/docs/a.html" give "docs/a.html", and the root itself
		/// gives "".
		/// </summary>
		public string RelPath
		{
			get
			{
				string relPath = this.fullName.Replace(this.RootNode().FullName, "");
				return relPath.Trim(new char[]{'/'});
			}
		}

		public DirNode Parent	
		{	
			get 
			{	
				return this.parent;
			}
			set
			{
				this.parent = value;  
			}
		}

		public Icon DefaultIcon
		{
			get {return ExtractIcon.GetIcon(this.FullName, true, false);}
		}

		/// <summary>
		/// When HideExtensions is on, extension hiding also hides the node. The setter writes only
		/// the row flag, so reading back after a set can still return true.
		/// </summary>
		public bool Hidden 
		{	
			get
			{
				if (GenNode.HideExtensions)
				{
					return (this.hidden | this.extensionHide);
				}
				else
				{
					return this.hidden;
				}
				
			}
			set {this.hidden = value;}
		}

		public bool ExtensionHide 
		{	
			get {return this.extensionHide;}
			set {this.extensionHide = value;}
		}

		public int  ImageIndex
		{	
			get {return this.imageIndex;}
			set {this.imageIndex = value;}
		}

		/// <summary>
		/// The output format follows the static SiteInfo.DateFormat. Date gives the day only,
		/// DateTime adds hours, minutes and the UTC offset, and any other value also adds seconds.
		/// </summary>
		public virtual string LastModifyStr
		{
			get 
			{	
                if (lastModified == DateTime.MinValue)
                    return "";
				
				if (SiteInfo.DateFormat == SiteInfo.DateFormatTypes.Date)
				{
					return this.lastModified.ToString("yyyy-MM-dd");
				}
				else
				{
					if (SiteInfo.DateFormat == SiteInfo.DateFormatTypes.DateTime)
					{
						return this.lastModified.ToString("yyyy-MM-ddTHH:mmzzz");
					}
					else
					{
						return this.lastModified.ToString("yyyy-MM-ddTHH:mm:sszzz");
					} 
				} 
			}
			// An empty string clears the date. Convert.ToDateTime parses with the current culture
			// and throws on text it cannot read.
			set {this.lastModified = (value == "") ? DateTime.MinValue : Convert.ToDateTime(value);}
		}

		public virtual string ChangeFrequenz
		{
			get	{return this.changeFrequenz;}
			set	{this.changeFrequenz = value;}
		}

		[Bindable(true)]
		public virtual string Priority
		{
			get	{return this.priority;}
			set	{this.priority = value;}
		}

		public virtual bool IsFolder
		{
			get {return false;}
		}

		public int SelectedColumn
		{
			get {return this.selectedColumn;}
			set {this.selectedColumn = value;}
		}

        /// <summary>
        /// Works like RelPath but against a caller-supplied root. Xml uses it to build the loc
        /// values.
        /// </summary>
        public string ShortName(string root)
        {
            string locUrl = this.FullName.Replace(root, "");
            return locUrl.Trim(new char[] { '/' });
        }

		/// <summary>
		/// Walks the parent links to the top. A node without a Parent is its own root.
		/// </summary>
		public GenNode RootNode()
		{
			GenNode parent = this;
			while (parent.parent != null)
			{
				parent = parent.parent;
			}
			return parent;
		}

        public string View
        {
            get { return this.Name; }
        }
		
		/// <summary>
		/// Column2 and Column3 read the backing fields directly, so a DirNode shows its stored
		/// values here even though its Priority and ChangeFrequenz overrides return empty.
		/// </summary>
		public string Column2
		{
            get { return this.priority; } 
		}
                
		public string Column3
		{
            get { return this.changeFrequenz; }
		}
        
		public string Column4
		{
            get { return this.LastModifyStr; }
		}
	}
}
