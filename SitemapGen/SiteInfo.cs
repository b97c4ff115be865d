/*
 * Holds one site's settings and scans its local folder into a tree of directory and file nodes.
 * ScanDirectory must run before LocalRootNode or FindFileNode is used. It clears the shared
 * extension list, then walks the tree depth first, handling subfolders before files at each level.
 * It records each new lower-cased extension in the order it is first met. Includes and hides map
 * keys to booleans, and the set properties return the keys marked true, sorted.
 */
using System;
using System.Collections;
using System.IO;

namespace SitemapGen
{
	/// <summary>
	/// The site: local root, scanned tree, url, ftp account, includes and hides.
	/// </summary>
	public class SiteInfo
	{
		public enum DateFormatTypes { Date, DateTime, DateTimeZone };
		public static DateFormatTypes DateFormat = DateFormatTypes.Date;

		private string    rootPath   = "";
		private string    url        = "";
		private string    remotePath = "";
		private string    server     = "";
		private string    username   = "";
		private string    password   = "";
		private DirNode   localRootNode;
		private Hashtable includes   = new Hashtable();
		private Hashtable hides      = new Hashtable();

		public string RootPath
		{
			get {return this.rootPath;}
			// Stored with forward slashes; a null value throws, since Replace is called on it.
			set {this.rootPath = value.Replace("\\", "/");}
		}

		public string Url
		{
			get {return this.url;}
			set {this.url = value;}
		}

		public string RemotePath
		{
			get {return this.remotePath;}
			set {this.remotePath = value;}
		}

		public string Server
		{
			get {return this.server;}
			set {this.server = value;}
		}

		public string Username
		{
			get {return this.username;}
			set {this.username = value;}
		}

		public string Password
		{
			get {return this.password;}
			set {this.password = value;}
		}

		public DirNode LocalRootNode
		{
			get {return this.localRootNode;}
		}

		public Hashtable Includes
		{
			get {return this.includes;}
		}

		public Hashtable Hides
		{
			get {return this.hides;}
		}

		public ArrayList IncludeSet
		{
			get {return TrueKeys(this.includes);}
		}

		public ArrayList HideSet
		{
			get {return TrueKeys(this.hides);}
		}

		private static ArrayList TrueKeys(Hashtable table)
		{
			ArrayList list = new ArrayList();
			foreach (DictionaryEntry entry in table)
			{
				// Every value must be a bool, or this cast throws.
				if ((bool)entry.Value)
				{
					list.Add(entry.Key);
				}
			}
			list.Sort();
			return list;
		}

		public void ScanDirectory()
		{
			LocalDrive.Extensions.Clear();
			this.localRootNode = new DirNode(this.rootPath);
			ScanDirectory(this.localRootNode);
		}

		private void ScanDirectory(DirNode dirNode)
		{
			string[] dirs = Directory.GetDirectories(dirNode.FullName);
			// Ordinal case-insensitive sorting fixes the child order, whatever order the file
			// system returns.
			Array.Sort(dirs, StringComparer.OrdinalIgnoreCase);
			foreach (string dir in dirs)
			{
				DirNode subDir = new DirNode(dir);
				subDir.Parent = dirNode;
				dirNode.Dirs.Add(subDir);
				ScanDirectory(subDir);
			}
			string[] files = Directory.GetFiles(dirNode.FullName);
			Array.Sort(files, StringComparer.OrdinalIgnoreCase);
			foreach (string file in files)
			{
				FileNode fileNode = new FileNode(file);
				fileNode.Parent = dirNode;
				dirNode.Files.Add(fileNode);
				string ext = fileNode.Extension.ToLower();
				if (!LocalDrive.Extensions.Contains(ext))
				{
					LocalDrive.Extensions.Add(ext);
				}
			}
		}

		/// <summary>
		/// Depth-first search for the file whose ShortName relative to the root equals shortName;
		/// the hit is stored in the ref argument and also returned. Within one folder the last
		/// match wins. Subfolders are searched only while nothing has been found, so callers must
		/// pass null; a non-null start skips every subfolder and comes back unchanged unless a file
		/// of this folder matches.
		/// </summary>
		public FileNode FindFileNode(DirNode dirNode, string shortName, ref FileNode fileNode)
		{
			foreach (FileNode file in dirNode.Files)
			{
				if (file.ShortName(this.rootPath) == shortName)
				{
					fileNode = file;
				}
			}
			foreach (DirNode subDir in dirNode.Dirs)
			{
				if (fileNode == null)
				{
					FindFileNode(subDir, shortName, ref fileNode);
				}
			}
			return fileNode;
		}
	}
}
