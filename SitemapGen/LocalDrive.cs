using System;
using System.Collections;

namespace SitemapGen
{
	/// <summary>
	/// What the scan of the local drive found.
	/// </summary>
	public class LocalDrive
	{
		/// <summary>
		/// Every extension of the scanned site, lower case, without the dot.
		/// </summary>
		public static ArrayList Extensions = new ArrayList();
	}
}
