using System;

namespace SitemapGen
{
	/// <summary>
	/// node file
	/// </summary>
	public class FileNode : GenNode
	{
		/// <summary>
		/// File leaf. Its state lives in GenNode, and the path is stored with forward slashes.
		/// </summary>
		public FileNode(string fullName)
		{
			this.FullName = fullName;
		}
	}
}
