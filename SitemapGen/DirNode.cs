/*
 * Models one directory in the sitemap tree. Each DirNode holds its child FileNode and DirNode
 * objects and offers recursive walks that push a check state, priority, change frequency,
 * last-modified text or hidden flag down the subtree, or rebuild a directory's own flags from its
 * children. A directory becomes the root of its own sitemap when XmlFile is non-empty, and only
 * such a directory reports a sitemap path and a last-modified string. The search and collection
 * helpers walk subdirectories depth first, and the extension walks visit subdirectories before the
 * directory's own files.
 */
using System;
using System.Collections;

namespace SitemapGen
{
	/// <summary>
	/// node directory
	/// </summary>
	public class DirNode : GenNode
	{
        /// <summary>
        /// Child files. Every loop below casts each entry to FileNode, so only FileNode objects may
        /// be added here.
        /// </summary>
        private ArrayList files = new ArrayList();
        /// <summary>
        /// Child directories. The loops cast each entry to DirNode, so only DirNode objects may be
        /// added here.
        /// </summary>
        private ArrayList dirs  = new ArrayList();
		/// <summary>
		/// Sitemap file name without the ".xml" suffix. Empty means this directory is not the root
		/// of a sitemap.
		/// </summary>
		private string xmlFile  = "";

		public DirNode(string fullName)
        {
			this.FullName = fullName;
		}

        public ArrayList Files
        {
            get {return this.files;}
        }

        public ArrayList Dirs
        {
            get {return this.dirs;}
        }        

		/// <summary>
		/// Only the getter is overridden, so a value assigned through the inherited setter is
		/// stored in the base field but never returned here.
		/// </summary>
		public override string Priority
		{	//never = ""
			get {return "";} 
		}
        
		public override string ChangeFrequenz
		{	//never = ""
			get {return "";}
		}

		/// <summary>
		/// Joins RelPath, the sitemap name and ".xml". For example, RelPath "docs/api" with XmlFile
		/// "map" gives "docs/api/map.xml". The tree root has an empty RelPath, so it gives just
		/// "map.xml". The result is empty when no sitemap is assigned.
		/// </summary>
		public string XmlFileRelPath
		{
			get 
			{
				if (XmlFile == "")
				{
					return "";
				}
				string relPath = this.RelPath;
				if (relPath != "")
				{
					relPath = relPath + "/";
				}
				return relPath + XmlFile + ".xml"; 
			}
		}

		public string XmlFile
		{
			get {return xmlFile;}
			set {xmlFile = value;}
		}
		
		public override bool IsFolder
		{
			get {return true;}
		}

		/// <summary>
		/// A stored date is reported only for directories that own a sitemap. Every other directory
		/// reads as empty, while the setter still stores the value.
		/// </summary>
		public override string LastModifyStr
		{
			get 
			{	
				if (XmlFile == "") //only for selected
				{
					return "";
				}
				else
				{
					return base.LastModifyStr;
				}				
			}
			set
			{
				base.LastModifyStr = value;
			}
		}

		/// <summary>
		/// Sets Checked on matching files throughout the subtree, where an empty ext matches every
		/// file. Directory Checked flags are left alone; SetCheckInParents recomputes them. Only
		/// the file side is lowercased and Extension has no dot, so ext must be passed lowercase
		/// and without a dot, e.g. "html".
		/// </summary>
		public void SetCheckInSubTree(bool state, string ext)
		{
			foreach(FileNode fileNode in this.Files)
			{
				if (fileNode.Extension.ToLower() == ext | ext == "")
				{
					fileNode.Checked = state;	//check subTree
				}
			}
			foreach(DirNode subDir in this.Dirs)
			{
				subDir.SetCheckInSubTree(state, ext);	//check subTree	
			}
		}


		/// <summary>
		/// Overwrites the priority of every file in the subtree. Directories are skipped because
		/// their Priority always reads empty.
		/// </summary>
		public void SetPriorityInSubTree(string priority)
		{
			foreach(FileNode fNode in this.Files)
			{
				fNode.Priority = priority;	
			}
			foreach(DirNode subDir in this.Dirs)
			{
				subDir.SetPriorityInSubTree(priority);	
			}
		}

		/// <summary>
		/// Overwrites the change frequency of every file in the subtree. Directory values are not
		/// touched.
		/// </summary>
		public void SetChangeFrequenzInSubTree(string changeFrequenz)
		{
			foreach(FileNode fileNode in this.Files)
			{
				fileNode.ChangeFrequenz = changeFrequenz;	
			}
			foreach(DirNode subDir in this.Dirs)
			{
				subDir.SetChangeFrequenzInSubTree(changeFrequenz);	
			}
		}
        
		/// <summary>
		/// Each file parses the text through its LastModifyStr setter, so an unparsable string
		/// throws partway through the walk. An empty string clears every file's date.
		/// </summary>
		public void SetLastModifyInSubTree(string lastModify)
		{
			foreach(FileNode fileNode in this.Files)
			{
				fileNode.LastModifyStr = lastModify;
			}
			foreach(DirNode subDir in this.Dirs)
			{
				subDir.SetLastModifyInSubTree(lastModify);	
			}
		}
        /// <summary>
        /// Unlike the other Set...InSubTree walks, this one also sets Hidden on each directory it
        /// visits, not just on files.
        /// </summary>
        public void SetHiddenInSubTree(bool state)
		{	
            this.Hidden = state;
            foreach(FileNode fileNode in this.Files)
			{
				fileNode.Hidden = state;
			}
			foreach(DirNode subDir in this.Dirs)
			{
				subDir.SetHiddenInSubTree(state);	
			}
		}
        
        /// <summary>
        /// Hides unchecked files, or every file when hideFiles is true, then sets this directory's
        /// Hidden bottom-up. num counts hidden files, but only when hideFiles is false, plus hidden
        /// subdirectories. The directory hides when num equals its child count, or when it has no
        /// children. Example: 2 files with 1 checked and no subdirectories gives num 1 against a
        /// count of 2, so the directory stays visible. With hideFiles true, files never count, so
        /// any directory holding files stays visible.
        /// </summary>
        public void HideUnselectInSubTree(bool hideFiles)
        {
            int num = 0;
            foreach (FileNode fileNode in this.Files)
            {
				fileNode.Hidden = !fileNode.Checked | hideFiles;
                // This reads back through the Hidden getter, so when GenNode.HideExtensions is on,
                // a file hidden by extension also counts.
                if (fileNode.Hidden & !hideFiles)
                {
                    num = num + 1;
                }
            }
            foreach (DirNode subDir in this.Dirs)
            {
                subDir.HideUnselectInSubTree(hideFiles);
                if (subDir.Hidden)
                {
                    num = num + 1;
                }
            }
            if (num > 0)
            {
                this.Hidden = (num == this.Files.Count + this.Dirs.Count);
            }
            else
            {
                // When nothing is hidden, only an empty directory is hidden.
                this.Hidden = (this.Files.Count + this.Dirs.Count == 0);
            }
        }

        /// <summary>
        /// Mirror of HideUnselectInSubTree that hides checked files instead. The one difference is
        /// that when no child is hidden, the directory is shown even if it is empty.
        /// </summary>
        public void HideSelectInSubTree(bool hideFiles)
        {
            int num = 0;
            foreach (FileNode fileNode in this.Files)
            {
                fileNode.Hidden = fileNode.Checked | hideFiles;
                if (fileNode.Hidden & !hideFiles)
                {
                    num = num + 1;
                }
            }
            foreach (DirNode subDir in this.Dirs)
            {
                subDir.HideSelectInSubTree(hideFiles);
                if (subDir.Hidden)
                {
                    num = num + 1;
                }
            }
            if (num > 0)
            {
                this.Hidden = (num == this.Files.Count + this.Dirs.Count);
            }
            else
            {
                this.Hidden = false;
            }
        }

		/// <summary>
		/// Sets ExtensionHide on files whose lowercased extension equals ext. The directory itself
		/// is flagged only when state is true and every direct file matched, so an empty directory
		/// (0 == 0) is flagged too. Subdirectories are processed afterwards and do not affect this
		/// directory's flag.
		/// </summary>
		public void HideExtensionInSubTree(bool state, string ext)
		{
			int num = 0;
			foreach(FileNode fileNode in this.Files)
			{
				if (fileNode.Extension.ToLower() == ext)
				{
					fileNode.ExtensionHide = state;
					num++ ;
				}
			}
			this.ExtensionHide = state & (num == this.Files.Count);
			foreach(DirNode subDir in this.Dirs)
			{
				subDir.HideExtensionInSubTree(state, ext);	
			}
		}

        /// <summary>
        /// Depth-first search by exact, case-sensitive FullName that returns the first match or
        /// null. FullName is stored with '/' separators, so dir must use '/' as well.
        /// </summary>
        public DirNode FindDir(string dir)
        {
            DirNode findNode = null;
            if (FullName == dir)
            {
                findNode = this;
            }
            else
            {
                foreach (DirNode sub in dirs)
                {
                    findNode = sub.FindDir(dir);
                    if (findNode != null) break;
                }
            }
            return findNode;
        }

		/// <summary>
		/// Removes the sitemap assignment from this directory and every descendant.
		/// </summary>
		public void ResetXmlFile()
		{
			xmlFile = "";
			foreach (DirNode sub in dirs)
			{
				sub.ResetXmlFile();
			}
		}

		/// <summary>
		/// Collects every directory with a sitemap name, this one included, in pre-order, so
		/// parents come before their children.
		/// </summary>
		public ArrayList XmlFileList()
		{
			ArrayList list = new ArrayList();
			XmlFileListRecursive(ref list);
			return list;
		}

		private void XmlFileListRecursive(ref ArrayList list)
		{
			if (XmlFile != "")
			{
				list.Add(this);
			}
			foreach (DirNode sub in dirs)
			{
				sub.XmlFileListRecursive(ref list);
			}
		}

		/// <summary>
		/// Recomputes each directory's Checked bottom-up. A directory is checked when any
		/// subdirectory ends up checked or any direct file is checked. File flags are never
		/// changed.
		/// </summary>
		public void SetCheckInParents()
		{
			Checked = false;
			// There is no early exit from this loop, so every subdirectory gets recomputed even
			// after one is found checked.
			foreach (DirNode dirNode in dirs)
			{
				dirNode.SetCheckInParents();
				if (dirNode.Checked)
				{
					Checked = true;
				}
			}
			// The direct files are scanned only when no subdirectory was checked.
			if (!Checked)
			{
				foreach (FileNode fileNode in Files)
				{
					if (fileNode.Checked)
					{
						Checked = true;
						break;
					}
				}
			}
		}

        /// <summary>
        /// Returns the distinct lowercased extensions of checked files in the subtree. Deeper
        /// directories are visited first, so their extensions come earlier in the list.
        /// </summary>
        public ArrayList CheckedExtension()
        {
            ArrayList list = new ArrayList();
            CheckedExtensionRecursive(ref list);
            return list;
        }

        private void CheckedExtensionRecursive(ref ArrayList list)
        {
            foreach (DirNode sub in dirs)
            {
                sub.CheckedExtensionRecursive(ref list);
            }
            foreach (FileNode f in Files)
            {
                string e = f.Extension.ToLower();
                // Reads the internal backing field directly, which holds the same value as
                // Checked.
                if (f.@checked & !list.Contains(e))
                {
                    list.Add(e);
                }
            }
        }

        /// <summary>
        /// Returns the distinct lowercased extensions of all files in the subtree, checked or not,
        /// with deepest-first ordering.
        /// </summary>
        public ArrayList AllExtension()
        {
            ArrayList list = new ArrayList();
            AllExtensionRecursive(ref list);
            return list;
        }

        private void AllExtensionRecursive(ref ArrayList list)
        {
            foreach (DirNode sub in dirs)
            {
                sub.AllExtensionRecursive(ref list);
            }
            foreach (FileNode f in Files)
            {
                string e = f.Extension.ToLower();
                if (!list.Contains(e))
                {
                    list.Add(e);
                }
            }
        }

        /// <summary>
        /// True when every file in the subtree whose lowercased extension equals extension is
        /// checked. An empty subtree, or one with no such files, returns true.
        /// </summary>
        public bool AllChecked(string extension)
        {
            bool retVal = true;
            foreach (DirNode sub in dirs)
            {
                // A false result from a subdirectory stops the scan of sibling subdirectories. The
                // file loop below can only turn retVal to false, never back to true.
                retVal = sub.AllChecked(extension);
                if (!retVal)
                {
                    break;
                }
            }
            foreach (FileNode f in Files)
            {
                string e = f.Extension.ToLower();
                if (e == extension && !f.@checked)
                {
                    retVal = false;
                    break;
                }
            }
            return retVal;
        }
	}
}
