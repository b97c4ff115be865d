using System;
using System.Drawing;
using System.Windows.Forms;

namespace SitemapGen
{
	/// <summary>
	/// The icon the system shows for a file.
	/// </summary>
	public class ExtractIcon
	{
		/// <summary>
		/// The caller owns the returned icon. When a small icon is wanted, the large one is
		/// disposed after the copy is made.
		/// </summary>
		public static Icon GetIcon(string fileName, bool smallIcon, bool linkOverlay)
		{
			Icon icon = Icon.ExtractAssociatedIcon(fileName);
			if (smallIcon)
			{
				Icon small = new Icon(icon, SystemInformation.SmallIconSize);
				icon.Dispose();
				return small;
			}
			return icon;
		}
	}
}
