/*
 * Wraps FTP uploads and an HTTP sitemap ping, and reports each step through the WebLog event.
 * Connect only stores the host. Login stores the credentials and checks them with a
 * print-working-directory request, so it must come before Upload. Every request is built fresh
 * with keep-alive off, and Disconnect just drops the credentials. A failed request throws from
 * GetResponse to the caller.
 */
using System;
using System.IO;
using System.Net;

namespace SitemapGen
{
	/// <summary>
	/// FTP upload of the sitemap files and the sitemap ping to Google.
	/// </summary>
	public class Web
	{
		public delegate void WebLogType(object sender, WebEventArgs e);
		public event WebLogType WebLog;

		private string server = "";
		private NetworkCredential credential;

		public void Connect(string server)
		{
			this.server = server;
			Log("Connect " + server);
		}

		public void Login(string user, string password)
		{
			this.credential = new NetworkCredential(user, password);
			FtpWebRequest request = CreateRequest("", WebRequestMethods.Ftp.PrintWorkingDirectory);
			Log("Login " + user);
			Response(request);
		}

		public void Upload(string remotePath, string localFilePath)
		{
			FtpWebRequest request = CreateRequest(remotePath, WebRequestMethods.Ftp.UploadFile);
			Log("Upload " + localFilePath + " to " + remotePath);
			byte[] data = File.ReadAllBytes(localFilePath);
			// The whole file is read into memory first, so ContentLength is known before the
			// request stream is opened.
			request.ContentLength = data.Length;
			using (Stream stream = request.GetRequestStream())
			{
				stream.Write(data, 0, data.Length);
			}
			Response(request);
		}

		public void Disconnect()
		{
			this.credential = null;
			Log("Disconnect " + this.server);
		}

		public void NotifyGoogle(string url, string sitemapFile)
		{
			string ping = "http://www.google.com/webmasters/tools/ping?sitemap="
				+ Uri.EscapeDataString("http://" + url + "/" + sitemapFile);
			Log("Notify " + ping);
			using (HttpWebResponse response = (HttpWebResponse)WebRequest.Create(ping).GetResponse())
			{
				Log((int)response.StatusCode + " " + response.StatusDescription);
			}
		}

		private FtpWebRequest CreateRequest(string remotePath, string method)
		{
			FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + this.server + "/" + remotePath);
			request.Method      = method;
			request.Credentials = this.credential;
			request.KeepAlive   = false;
			return request;
		}

		private void Response(FtpWebRequest request)
		{
			using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
			{
				Log(response.StatusDescription.Trim());
			}
		}

		private void Log(string message)
		{
			if (WebLog != null)
			{
				WebLog(this, new WebEventArgs(message));
			}
		}
	}

	/// <summary>
	/// One line of the web log.
	/// </summary>
	public class WebEventArgs : System.EventArgs
	{
		private string message;

		public WebEventArgs(string message)
		{
			this.message = message;
		}

		public string Message
		{
			get {return this.message;}
		}
	}
}
