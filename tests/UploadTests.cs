/*
 * Each test gets its own FTP server, started on a free loopback port over a fresh temporary home
 * folder and killed in Dispose, because xUnit creates one instance per test. The form's account is
 * pointed at that server. Upload must copy each saved map below maps in the same folder layout and
 * log every step, while a missing map or a refused login must end in an error box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SitemapGen.Tests
{
	/// <summary>
	/// Extras > Upload to an FTP server on this machine (Debian's python3-pyftpdlib).
	/// </summary>
	public class UploadTests : IDisposable
	{
		/// <summary>
		/// A random eight-character suffix keeps the home folders of separate runs apart.
		/// </summary>
		private string home = Path.Combine(Path.GetTempPath(), "ftp" + Guid.NewGuid().ToString("N").Substring(0, 8));
		private string server;
		private Process ftp;

		public UploadTests()
		{
			// maps and maps/docs exist beforehand as the targets of the remote directory set by
			// Fill and of the docs map.
			Directory.CreateDirectory(Path.Combine(home, "maps/docs"));
			// Binding to port 0 lets the system pick a free port, which is released again and
			// handed to the server.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			server = "127.0.0.1:" + port;
			// exec makes the server take over the shell's process, so Kill ends the server itself;
			// -w allows uploads.
			ftp = Process.Start("sh", "-c 'exec /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p " + port + " -w -d " + home + " -u joe -P secret 2>/dev/null'");
			// Waits up to about ten seconds, 100 tries at 100 ms each, and returns at the first
			// successful connect.
			for (int i = 0; i < 100; i++)
			{
				try
				{
					new TcpClient("127.0.0.1", port).Close();
					return;
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
		}

		public void Dispose()
		{
			ftp.Kill();
		}

		private void Account(MainForm form, string password)
		{
			// The server field includes the port, in the form host:port.
			Gui.Get<TextBox>(form, "tbxServer").Text = server;
			Gui.Get<TextBox>(form, "tbxPassword").Text = password;
		}

		[Fact]
		public void UploadStoresTheSitemapsInTheRemoteDirectoryAndLogsEachStep()
		{
			string site = Gui.NewSite();
			Gui.Run(delegate(MainForm form)
			{
				SaveTests.Fill(form, site);
				Account(form, "secret");
				// The save comes first because Upload sends the files that the save writes.
				Gui.Click(form, "mniSave");
				Gui.ToolBarClick(form, "btnUpload");
				Assert.Single(Gui.Boxes);	// Open: no SitemapGen.xml yet
				Assert.Equal(File.ReadAllText(Path.Combine(site, "sitemapindex.xml")), File.ReadAllText(Path.Combine(home, "maps/sitemapindex.xml")));
				Assert.Equal(File.ReadAllText(Path.Combine(site, "sitemap.xml")), File.ReadAllText(Path.Combine(home, "maps/sitemap.xml")));
				Assert.Equal(File.ReadAllText(Path.Combine(site, "docs/docsmap.xml")), File.ReadAllText(Path.Combine(home, "maps/docs/docsmap.xml")));
				ListBox log = Gui.Get<ListBox>(form, "lbxLog");
				Assert.Equal("Connect " + server, log.Items[0]);
				Assert.Equal(10, log.Items.Count);	// connect, login and three uploads with their answers, disconnect
				Assert.Equal("Disconnect " + server, log.Items[9]);
			});
		}

		[Fact]
		public void UploadWithoutMapOrWithAWrongPasswordEndsInAnErrorBox()
		{
			string site = Gui.NewSite();
			Gui.Run(delegate(MainForm form)
			{
				Gui.Open(form, site);
				Gui.Click(form, "mniUpload");
				// The first box comes from Open, so the missing-map error is Boxes[1].
				Assert.Equal("Error Web: No sitemap file set.", Gui.Boxes[1]);
				SaveTests.Fill(form, site);
				Account(form, "wrong");
				Gui.Click(form, "mniSave");
				Gui.Click(form, "mniUpload");
				// Boxes[2] is from the Open inside Fill, so the upload error is the fourth box.
				Assert.StartsWith("Error FTP upload: ", (string)Gui.Boxes[3]);
				// 530 is the FTP reply for a login that was not accepted.
				Assert.Contains("530", (string)Gui.Boxes[3]);
				Assert.False(File.Exists(Path.Combine(home, "maps/sitemap.xml")));
				ListBox log = Gui.Get<ListBox>(form, "lbxLog");
				// The disconnect is logged even after the failed login.
				Assert.Equal("Disconnect " + server, log.Items[log.Items.Count - 1]);
			});
		}
	}
}
