/*
 * Writes the standard sitemap files and the sitemap index for a site tree. It also writes and
 * reads SitemapGen.xml, a urlset-shaped project file that stores the account, site, remote path,
 * date format, include and hide settings, plus a sitemap entry for each sitemap directory. All
 * writing goes through the single xmlWriter field: a writer is opened, the WriteUrl and Add...
 * helpers append elements, and the writer is then flushed and closed, so those helpers work only
 * in between. Reading streams SitemapGen.xml and re-parses each url and sitemap element on its own
 * to mark matching nodes in the constructor's SiteInfo tree, so that tree must be built before
 * Read runs.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Text;

namespace SitemapGen
{
	/// <summary>
	/// Write and read the inteligent xml-Format SitemapGen.xml.
	/// Write & write normal sitemaps conform to:
	/// http://www.sitemaps.org/protocol.php
	/// </summary>
	public class Xml 
	{
		private const string XMLSITEMAPGEN   = "SitemapGen.xml";
		private const string XMLSITEMAP      = @"\sitemap.xml";
		private const string XMLSITEMAPINDEX = "/sitemapindex.xml";

		private const string ACCOUNT           = "account";
		private const string SITE              = "site";
        private const string REMOTEPATH        = "remotepath";
        private const string INCLUDE           = "include";
        private const string EXCLUDE           = "exclude";//depricated set hide
        private const string HIDE              = "hide";

        private const string SITEMAPINDEX = "sitemapindex";
		private const string URLSET       = "urlset";
		private const string URL          = "url";
		private const string LOC          = "loc";
        private const string DIR          = "dir";
        private const string SITEMAP      = "sitemap";
		private const string LASTMOD      = "lastmod";
		private const string PRIORITY     = "priority";
		private const string CHANGEFREQ   = "changefreq";
		private const string DATEFORMAT   = "dateformat";
		private const string XMLNS        = "xmlns";

		private const string XSI              = "\n\t\txmlns:xsi";
		private const string SCHEMALOCATION   = "\n\t\txsi:schemaLocation";
		private const string LONGDATEFORMAT   = "yyyy-MM-ddThh:mm:sszzz";
		private const string SHORTDATEFORMAT  = "yyyy-MM-dd";
		/// <summary>
		/// Static and shared by all instances. Read sets it from the urlset element and Create
		/// writes it back, so the project file keeps the namespace it was loaded with.
		/// </summary>
		private static string xmlns = "";
		private const string DEFAULTXMLNS     = "http://www.sitemaps.org/schemas/sitemap/0.9";//xmlns set from readSitemapGenXml
		private const string DEFAULTXSI       = "http://www.w3.org/2001/XMLSchema-instance";
		private const string DEFAULTSCHEMALOCATION    = "http://www.sitemaps.org/schemas/sitemap/0.9 http://www.sitemaps.org/schemas/sitemap/0.9/sitemap.xsd";
		private const string DEFAULTSCHEMALOCATIONIDX = "http://www.sitemaps.org/schemas/sitemap/0.9 http://www.sitemaps.org/schemas/sitemap/0.9/siteindex.xsd";
		/// <summary>
		/// The one writer used by every helper. Each public write method replaces it with a new
		/// writer.
		/// </summary>
		private XmlTextWriter xmlWriter;
		private SiteInfo      siteInfo;

		public Xml(SiteInfo siteInfo)
		{
			this.siteInfo = siteInfo;
		}

		//write sitemaps----------------------------------------
		public void WriteSitemaps(SiteInfo siteInfo)
		{
			// Writes one file for each checked directory that has a sitemap name, at RootPath
			// joined with XmlFileRelPath using the platform separator. For example, "C:/site" and
			// "docs/map.xml" give "C:\site\docs\map.xml" on Windows. Each file gets the
			// directory's checked files plus those of checked subdirectories without their own
			// sitemap.
			string xmlFilename;
			foreach (DirNode dirNode in siteInfo.LocalRootNode.XmlFileList())
			{
				if (dirNode.Checked)
				{
					xmlFilename = siteInfo.RootPath + "/" + dirNode.XmlFileRelPath;
					xmlFilename = xmlFilename.Replace('/', Path.DirectorySeparatorChar);
					xmlWriter   = new XmlTextWriter(xmlFilename, System.Text.Encoding.UTF8);
					xmlWriter.Indentation = 4;
					xmlWriter.IndentChar  = ' ';
					xmlWriter.Formatting  = Formatting.Indented; 
					xmlWriter.WriteStartDocument();
					xmlWriter.WriteStartElement(URLSET);
					xmlWriter.WriteAttributeString(XMLNS, DEFAULTXMLNS);
					xmlWriter.WriteAttributeString(XSI,DEFAULTXSI);
					xmlWriter.WriteAttributeString(SCHEMALOCATION, DEFAULTSCHEMALOCATION);
					WriteUrl(dirNode, siteInfo.RootPath, siteInfo.Url, false);
					
					// The urlset element is still open here, and Close ends any open elements
					// before closing the file.
					xmlWriter.Flush();
					xmlWriter.Close();
				}
			}
		}

		/// <summary>
		/// Zero sitemap directories throws. Exactly one sitemap deletes any existing index and
		/// writes nothing, since a single sitemap needs no index. Two or more produce an index
		/// listing the checked sitemaps by absolute location. Unchecked sitemap directories still
		/// count toward these thresholds.
		/// </summary>
		public void WriteSitemapIndex(SiteInfo siteInfo)
		{
			ArrayList sitemaps         = siteInfo.LocalRootNode.XmlFileList();
			string    xmlFilename      = siteInfo.LocalRootNode.FullName.Replace('/', Path.DirectorySeparatorChar) + XMLSITEMAPINDEX;

			if (sitemaps.Count == 0)
			{
				throw new Exception("Missing sitemap name in column Maps.");
			}

			if (sitemaps.Count == 1)
			{
				File.Delete(xmlFilename);
				return;
			}

			xmlWriter   = new XmlTextWriter(xmlFilename, System.Text.Encoding.UTF8);
			xmlWriter.Indentation = 4;
			xmlWriter.IndentChar  = ' ';
			xmlWriter.Formatting  = Formatting.Indented; 
			xmlWriter.WriteStartDocument();
			xmlWriter.WriteStartElement("", SITEMAPINDEX, DEFAULTXMLNS);
			xmlWriter.WriteAttributeString(XMLNS, DEFAULTXMLNS);
			xmlWriter.WriteAttributeString(XSI,DEFAULTXSI);
			xmlWriter.WriteAttributeString(SCHEMALOCATION, DEFAULTSCHEMALOCATIONIDX);
			foreach (DirNode dirNode in sitemaps)
			{
				if (dirNode.Checked)
				{
					AddSitemap("http://" + siteInfo.Url + "/", dirNode.XmlFileRelPath, dirNode.LastModifyStr);
				}
			}
			xmlWriter.Flush();
			xmlWriter.Close();
		}
		//write SitemapGen.xml-------------------------------

		public void WriteSitemapGen(SiteInfo siteInfo)
		{
			// The call order fixes the element order in the file: account, site, remote path, date
			// format, the sitemap and url entries, includes, then hides. Passing an empty url and
			// true makes WriteUrl write root-relative locs and sitemap elements.
			Create(siteInfo.RootPath);
			WriteAccount();
			AddSite(siteInfo.Url);
			AddRemotePath(siteInfo.RemotePath);
			AddDateFormat(siteInfo.Url);
			WriteUrl(siteInfo.LocalRootNode, siteInfo.RootPath, "", true);
			AddInclude(siteInfo);
			AddHide(siteInfo);
			Close();
		}

		//read SitemapGen.xml-------------------------------
		public void Read(string rootPath, SiteInfo siteInfo)
		{
			// Every element name is tested against each branch in turn. Names not listed here,
			// such as urlset's children that are not handled, are simply skipped.
			string path = rootPath.Replace('/', Path.DirectorySeparatorChar);
			XmlTextReader xmlReader = new XmlTextReader(Path.Combine(path, XMLSITEMAPGEN));
			try
			{
				while (xmlReader.Read()) 
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:

							if (xmlReader.Name == URLSET)
							{
								// A missing or empty namespace falls back to the default sitemap
								// namespace.
								xmlns = xmlReader.GetAttribute(XMLNS);
								if (xmlns == null | xmlns == "")
								{
									xmlns = DEFAULTXMLNS;
								}
							}
							if (xmlReader.Name == URL)
							{
								// ReadOuterXml consumes the whole url element, so ReadUrlTag can
								// parse its children in isolation.
								string readStr = xmlReader.ReadOuterXml().Trim();
								ReadUrlTag(readStr);
							}
							if (xmlReader.Name == SITE)
							{
								// Read() moves onto the text child, and its Value is the element
								// content.
								xmlReader.Read();
								siteInfo.Url = xmlReader.Value.Trim();
							}
							if (xmlReader.Name == REMOTEPATH)
							{
								xmlReader.Read();
								siteInfo.RemotePath = xmlReader.Value.Trim();
							}
							if (xmlReader.Name == DATEFORMAT)
							{
								xmlReader.Read();
								// Maps the stored words back to DateFormat, mirroring
								// AddDateFormat. Any other value leaves the current format
								// unchanged.
								if (xmlReader.Value == "short")
								{
									SiteInfo.DateFormat = SiteInfo.DateFormatTypes.Date;
								}
								if (xmlReader.Value == "middle")
								{
									SiteInfo.DateFormat = SiteInfo.DateFormatTypes.DateTime;
								}
								if (xmlReader.Value == "long")
								{
									SiteInfo.DateFormat = SiteInfo.DateFormatTypes.DateTimeZone;
								}
							}
							if (xmlReader.Name == INCLUDE)
							{
								xmlReader.Read();
								// Includes and Hides are used as sets keyed by the stored text.
								// Repeated entries simply set the same key again.
								siteInfo.Includes[xmlReader.Value] = true;
							}
							if (xmlReader.Name == HIDE)
							{
								xmlReader.Read();
								siteInfo.Hides[xmlReader.Value] = true;
							}
							if (xmlReader.Name == SITEMAP)
							{
								string readStr = xmlReader.ReadOuterXml().Trim();
								ReadSitemapTag(readStr);
							}
							if (xmlReader.Name == ACCOUNT  )
							{
								siteInfo.Server    = xmlReader.GetAttribute("server");
								siteInfo.Username  = xmlReader.GetAttribute("name");

								SitemapGen.Security.Crypt crypt = new SitemapGen.Security.Crypt();
								// The stored password is passed through Crypt.Decrypt, which
								// reverses the Crypt.Encrypt call in WriteAccount.
								siteInfo.Password  = crypt.Decrypt(xmlReader.GetAttribute("pwd"));
							}						
							break;
					}
				}
			}
			catch (Exception e)
			{
				// The reader is closed before rethrowing. Callers receive a plain Exception that
				// carries only the original message.
				xmlReader.Close();
				throw(new Exception(e.Message));
			}
			xmlReader.Close();
		}

		/// <summary>
		/// Parses one url element. loc locates the FileNode, and the later priority, lastmod and
		/// changefreq values are copied onto it. Elements that come before loc, or whose loc
		/// matches no node, are ignored because fileNode is still null. Any failure, including an
		/// unparsable lastmod, becomes one fixed error message.
		/// </summary>
		private FileNode ReadUrlTag(string outerXml)
		{
			XmlTextReader xmlReader = new XmlTextReader(new StringReader(outerXml));
			FileNode fileNode = null;
			try
			{
				while (xmlReader.Read()) 
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.Name  == LOC)
							{
								xmlReader.Read();
								// loc holds the root-relative name that WriteSitemapGen wrote,
								// resolved against the local tree. A found file is marked as
								// checked.
								fileNode = siteInfo.FindFileNode(siteInfo.LocalRootNode, xmlReader.Value, ref fileNode);
								if (fileNode != null)
								{
									fileNode.Checked = true;
								}
							}

							if (xmlReader.Name == PRIORITY)
							{
								xmlReader.Read();
								if (fileNode != null)
								{
									fileNode.Priority = xmlReader.Value;
								}
							}

							if (xmlReader.Name == LASTMOD  )
							{
								xmlReader.Read();
								if (fileNode != null)
								{
									fileNode.LastModifyStr = xmlReader.Value;
								}
							}

							if (xmlReader.Name == CHANGEFREQ)
							{
								xmlReader.Read();
								if (fileNode != null)
								{
									fileNode.ChangeFrequenz = xmlReader.Value;
								}
							}
							break;
					}
				}
			} 
			catch (Exception)
			{
				throw(new Exception("Error reading SitemapGen.xml in URL."));
			}
			xmlReader.Close();
			return fileNode;
		}
        /// <summary>
        /// Parses one sitemap element and splits loc into a directory and a name without its
        /// extension. For example, "docs/api/map.xml" gives dir RootPath + "/docs/api" and xml
        /// "map", while "map.xml" gives RootPath and "map". A loc without a dot makes Substring
        /// throw, which surfaces as the fixed SITEMAP error.
        /// </summary>
        private DirNode ReadSitemapTag(string outerXml)
        {
            XmlTextReader xmlReader = new XmlTextReader(new StringReader(outerXml));
            DirNode dirNode = null;
            try
            {
                while (xmlReader.Read())
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (xmlReader.Name == LOC)
                            {
                                xmlReader.Read();
                                string fullXmlPath = xmlReader.Value;
                                int idxSlash = fullXmlPath.LastIndexOf("/");
                                int idxPoint = fullXmlPath.LastIndexOf(".");
                                string dir;
                                string xml;
                                if (idxSlash < 0)
                                {
                                    dir = siteInfo.RootPath;
                                    xml = fullXmlPath.Substring(0, idxPoint);
                                }
                                else
                                {
                                    dir = siteInfo.RootPath + "/" + fullXmlPath.Substring(0, idxSlash);
                                    xml = fullXmlPath.Substring(idxSlash + 1, idxPoint - idxSlash - 1);
                                }
                                // FindDir matches the exact FullName, so RootPath has to be in the
                                // same '/' form as the names in the tree.
                                dirNode = siteInfo.LocalRootNode.FindDir(dir);
                                if (dirNode != null)
                                {
                                    dirNode.XmlFile = xml;
                                }
                            }

                            if (xmlReader.Name == LASTMOD)
                            {
                                xmlReader.Read();
                                if (dirNode != null)
                                {
                                    dirNode.LastModifyStr = xmlReader.Value;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception)
            {
                throw (new Exception("Error reading SitemapGen.xml in SITEMAP."));
            }
            xmlReader.Close();
            return dirNode;
        }
		/// <summary>
		/// Opens SitemapGen.xml in the root folder and starts the urlset element with the namespace
		/// last read. The writer stays open for the following Add... calls until Close.
		/// </summary>
		private void Create(string rootPath)
		{	
			string path = rootPath.Replace('/', Path.DirectorySeparatorChar);
			xmlWriter = new XmlTextWriter(Path.Combine(path, XMLSITEMAPGEN), System.Text.Encoding.UTF8);
			xmlWriter.Indentation = 4;
			xmlWriter.IndentChar  = ' ';
			xmlWriter.Formatting  = Formatting.Indented; 
			xmlWriter.WriteStartDocument();
			xmlWriter.WriteStartElement(URLSET);
			xmlWriter.WriteAttributeString(XMLNS, xmlns);
		}
		
		/// <summary>
		/// Recursive writer. Output order is this directory's sitemap element, then the contents of
		/// checked subdirectories, then this directory's checked files. With sitemapGen true, it
		/// descends into every checked subdirectory and records each sitemap directory it meets.
		/// With it false, it stops at subdirectories that own a sitemap, so each file lands in its
		/// nearest sitemap. A subdirectory whose path equals root is never entered.
		/// </summary>
		private void WriteUrl(DirNode dirNode, string root, string url, bool sitemapGen)
		{	
			if (sitemapGen & dirNode.XmlFile != "") //a sitemap holds no sitemap element
			{
				AddSitemap("", dirNode.XmlFileRelPath, dirNode.LastModifyStr);
			}

			foreach (DirNode subDir in dirNode.Dirs)
			{
				if (subDir.Checked & subDir.FullName != root & (sitemapGen | subDir.XmlFile == "")) //only checked,!self,!own sitemap
				{
					WriteUrl(subDir, root, url, sitemapGen);
				}
			}
			
			string locUrl;
			string locLocal;
			foreach (FileNode fileNode in dirNode.Files)
			{
				if (fileNode.Checked)
				{
					if (url == "")
					{
						//somtimes not used write remote.domain on localmachine
						locUrl   = fileNode.ShortName(root);
						AddUrl(locUrl, fileNode.LastModifyStr, fileNode.ChangeFrequenz, fileNode.Priority);                                                                            
					}
					else
					{
						//normal for unsitemaps should point to current domain
						locLocal = "http://" + url + "/" + fileNode.ShortName(root);
						AddUrl(locLocal, fileNode.LastModifyStr, fileNode.ChangeFrequenz, fileNode.Priority);
					}
				}
			}
		}

		/// <summary>
		/// lastmod is written only when it is non-empty and differs from a fixed sentinel date.
		/// Both values go through DateTime.Parse with the current culture, so unreadable text
		/// throws. Empty changefreq and priority values are omitted.
		/// </summary>
		private void AddUrl(string loc, string lastmod, string changefreq, string priority)
		{
			xmlWriter.WriteStartElement(URL);
			xmlWriter.WriteElementString(LOC, loc);
			if (!string.IsNullOrEmpty(lastmod) && DateTime.Parse(lastmod) != DateTime.Parse("01.01.1900"))
			{
				xmlWriter.WriteElementString(LASTMOD, lastmod);
			}
			if (changefreq !="")
			{
				xmlWriter.WriteElementString(CHANGEFREQ, changefreq);
			}
			if (priority !=  "")
			{                
				xmlWriter.WriteElementString(PRIORITY, priority);
			}
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Writes nothing for an empty name. dir is the prefix put before the relative path: empty
		/// in the project file, and the site base URL in the index.
		/// </summary>
		private void AddSitemap(string dir, string sitemapName, string lastModify)
		{
			if (sitemapName != "")
			{
				xmlWriter.WriteStartElement(SITEMAP);
				xmlWriter.WriteElementString(LOC, dir + sitemapName);
				if (lastModify != "" && DateTime.Parse(lastModify) > DateTime.Parse("01.01.1900"))
				{
					xmlWriter.WriteElementString(LASTMOD, lastModify);
				}
				xmlWriter.WriteEndElement();
			}
		}

		private void AddSite(string url)
		{
			xmlWriter.WriteElementString(SITE, url);
		}

		private void AddRemotePath(string path)
		{
			xmlWriter.WriteElementString(REMOTEPATH, path);
		}
        
        private void AddInclude(SiteInfo siteInfo)
		{
			foreach(string include in siteInfo.IncludeSet)
			{
				xmlWriter.WriteElementString(INCLUDE, include);
			}
		}

 		private void AddHide(SiteInfo siteInfo)
		{
			foreach(string hide in siteInfo.HideSet)
			{
				xmlWriter.WriteElementString(HIDE, hide);
			}
		}

		/// <summary>
		/// Any format other than Date or DateTime is stored as "long", which Read maps back to
		/// DateTimeZone.
		/// </summary>
		private void AddDateFormat(string url)
		{
			if (SiteInfo.DateFormat == SiteInfo.DateFormatTypes.Date)
			{
				xmlWriter.WriteElementString(DATEFORMAT, "short");
			}
			else
			{
				if (SiteInfo.DateFormat == SiteInfo.DateFormatTypes.DateTime)
				{
					xmlWriter.WriteElementString(DATEFORMAT, "middle");
				}
				else
				{
					xmlWriter.WriteElementString(DATEFORMAT, "long");
				}
			}
		}

		private void Close()
		{
			xmlWriter.Flush();
			xmlWriter.Close();
		}

		/// <summary>
		/// Uses the SiteInfo given to the constructor. The password is written only after passing
		/// through Crypt.Encrypt, and Read reverses it with Decrypt.
		/// </summary>
		private void WriteAccount()
		{
			xmlWriter.WriteStartElement(ACCOUNT);
			xmlWriter.WriteAttributeString("server",  siteInfo.Server);
			xmlWriter.WriteAttributeString("name",    siteInfo.Username);

			SitemapGen.Security.Crypt crypt = new SitemapGen.Security.Crypt();
			xmlWriter.WriteAttributeString("pwd", crypt.Encrypt(siteInfo.Password));

			xmlWriter.WriteEndElement();
		}
	}
}
