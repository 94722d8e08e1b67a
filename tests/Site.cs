/*
 * Hosts the web site under test in an ASP.NET application domain so tests can send it requests or
 * run code as if inside a request. Site builds the hosted copy lazily, the first time Host is
 * read. It copies web/ to a temporary folder without run output, adds the built DLLs to bin and
 * builds the SQLite database from its script. Host lives in the other domain, and Call and Answer
 * are serializable so they can cross to it by value. Worker turns a Call into the request ASP.NET
 * reads and gathers status, headers and text into an Answer. Tests run one at a time because they
 * share one host and HttpContext.Current.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.Security;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SytaVik.Tests
{
	/// <summary>
	/// A request made to the site inside ASP.NET's own hosting
	/// </summary>
	[Serializable]
	public class Call
	{
		public string Page = "Default.aspx";
		public string Query = "";
		public string Verb = "GET";
		/// <summary>
		/// Null means no body is sent, with no content type or length; otherwise the body is sent
		/// as UTF-8 form data.
		/// </summary>
		public string Body;
		public string Cookie;
		public string HostName = "localhost";
		public string RemoteAddress = "127.0.0.1";
		/// <summary>
		/// Only Run reads this, putting a Forms principal with no roles on the context; Request
		/// ignores it.
		/// </summary>
		public string User;
	}

	[Serializable]
	public class Answer
	{
		public int Status;
		public string Text;
		public Dictionary<string, string> Headers = new Dictionary<string, string>();
	}

	class Worker : SimpleWorkerRequest
	{
		readonly Call Call;
		readonly byte[] Body;
		public readonly Answer Answer = new Answer();
		/// <summary>
		/// Set by EndOfRequest or a final flush; Request waits on it before reading the output.
		/// </summary>
		public readonly ManualResetEvent Ended = new ManualResetEvent(false);

		public Worker(Call Call, TextWriter Writer) : base(Call.Page, Call.Query, Writer)
		{
			this.Call = Call;
			// The body is encoded once so that the preloaded bytes and Content-Length agree; a
			// null body becomes an empty array.
			this.Body = Encoding.UTF8.GetBytes(Call.Body ?? "");
		}

		/// <summary>
		/// Page is taken from the site root, so "Default.aspx" gives "/Default.aspx".
		/// </summary>
		public override string GetUriPath() { return "/" + Call.Page; }
		public override string GetFilePath() { return "/" + Call.Page; }
		public override string GetPathInfo() { return ""; }
		public override string GetFilePathTranslated() { return Path.Combine(HttpRuntime.AppDomainAppPath, Call.Page); }
		public override string GetHttpVerbName() { return Call.Verb; }
		public override string GetRemoteAddress() { return Call.RemoteAddress; }
		public override string GetServerName() { return Call.HostName; }
		public override byte[] GetPreloadedEntityBody() { return Body; }
		/// <summary>
		/// The whole body is preloaded, so ASP.NET never asks the worker for more.
		/// </summary>
		public override bool IsEntireEntityBodyIsPreloaded() { return true; }

		public override string GetKnownRequestHeader(int Index)
		{
			switch (Index)
			{
				case HeaderHost: return Call.HostName;
				case HeaderCookie: return Call.Cookie;
				case HeaderContentType: return Call.Body == null ? null : "application/x-www-form-urlencoded";
				case HeaderContentLength: return Call.Body == null ? null : Body.Length.ToString();
				default: return base.GetKnownRequestHeader(Index);
			}
		}

		public override void SendStatus(int StatusCode, string StatusDescription) { Answer.Status = StatusCode; }
		public override void SendKnownResponseHeader(int Index, string Value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(Index), Value); }

		public override void SendUnknownResponseHeader(string Name, string Value)
		{
			string Before;
			// A repeated header name joins its values, so Set-Cookie values a and b give "a; b".
			Answer.Headers[Name] = Answer.Headers.TryGetValue(Name, out Before) ? Before + "; " + Value : Value;
		}

		public override void EndOfRequest() { Ended.Set(); }
		public override void FlushResponse(bool FinalFlush) { base.FlushResponse(FinalFlush); if (FinalFlush) Ended.Set(); }
	}

	public class Host : MarshalByRefObject
	{
		public Answer Request(Call Call)
		{
			StringWriter Writer = new StringWriter();
			Worker Worker = new Worker(Call, Writer);
			// Processing may end on another thread; after 60 seconds without an end, the text is
			// read as it stands.
			HttpRuntime.ProcessRequest(Worker);
			Worker.Ended.WaitOne(TimeSpan.FromSeconds(60));
			Worker.Answer.Text = Writer.ToString();
			return Worker.Answer;
		}

		/// <summary>
		/// Runs a job with the call as the current request
		/// </summary>
		public T Run<T>(Call Call, Func<T> Job)
		{
			// The worker only supplies request data here, and anything written to its writer is
			// dropped.
			HttpContext.Current = new HttpContext(new Worker(Call, new StringWriter()));
			if (Call.User != null)
				HttpContext.Current.User = new GenericPrincipal(new GenericIdentity(Call.User, "Forms"), new string[0]);
			try
			{
				return Job();
			}
			finally
			{
				// Cleared even when the job throws, so a later call never sees this context.
				HttpContext.Current = null;
			}
		}

		/// <summary>
		/// A null lease keeps the remote host alive however long tests sit idle.
		/// </summary>
		public override object InitializeLifetimeService() { return null; }
	}

	/// <summary>
	/// A copy of web/ in a folder of its own, with the built assemblies in its bin, hosted by ASP.NET
	/// </summary>
	public static class Site
	{
		static Host host;
		static string Directory;

		public static Host Host
		{
			get
			{
				if (host == null)
				{
					string Web = AppDomain.CurrentDomain.BaseDirectory;
					// Walks up one folder at a time until one holds web/web.config; TrimEnd makes
					// GetDirectoryName go up a level rather than just dropping a trailing slash.
					while (!File.Exists(Path.Combine(Web, "web", "web.config")))
						Web = Path.GetDirectoryName(Web.TrimEnd('/'));
					Web = Path.Combine(Web, "web");

					Directory = Path.Combine(Path.GetTempPath(), "SytaVikSite" + Guid.NewGuid().ToString("N"));
					Copy(Web, Web, Directory);
					// The copy is deleted when the test domain unloads; an IOException is ignored.
					AppDomain.CurrentDomain.DomainUnload += delegate { try { System.IO.Directory.Delete(Directory, true); } catch (IOException) { } };
					System.IO.Directory.CreateDirectory(Path.Combine(Directory, "bin"));
					foreach (string Assembly in System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
						File.Copy(Assembly, Path.Combine(Directory, "bin", Path.GetFileName(Assembly)), true);

					// Needs sh and sqlite3 on the PATH; it waits so that the database exists
					// before the application starts.
					Process.Start(new ProcessStartInfo("sh", "-c 'sqlite3 App_Data/TradingCenter.sqlite < App_Data/TradingCenter.sql'") { WorkingDirectory = Directory, UseShellExecute = false }).WaitForExit();
					host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", Directory);
					host.Request(new Call()); // the first request starts the application, which compiles the profile's types
				}
				return host;
			}
		}

		/// <summary>
		/// Copies the site, leaving out what a run of the site writes (the files git ignores)
		/// </summary>
		static void Copy(string Web, string From, string To)
		{
			System.IO.Directory.CreateDirectory(To);
			foreach (string File in System.IO.Directory.GetFiles(From))
				if (!File.EndsWith(".sqlite"))
					System.IO.File.Copy(File, Path.Combine(To, Path.GetFileName(File)));
			foreach (string Folder in System.IO.Directory.GetDirectories(From))
				if (Array.IndexOf(new[] { "bin", "App_Data/System", "App_Data/Mail", "App_Data/TradingCenter2010" }, Folder.Substring(Web.Length + 1)) < 0)
					Copy(Web, Folder, Path.Combine(To, Path.GetFileName(Folder)));
		}

		/// <summary>
		/// Takes every user out of the role; called inside the site
		/// </summary>
		public static void EmptyRole(string Role)
		{
			// Uses the site's role provider, so it must run inside Run.
			string[] Users = Roles.GetUsersInRole(Role);
			if (Users.Length > 0)
				Roles.RemoveUsersFromRole(Users, Role);
		}

		/// <summary>
		/// A default Call is Default.aspx on localhost with no user.
		/// </summary>
		public static T Run<T>(Func<T> Job) { return Host.Run(new Call(), Job); }
		public static T Run<T>(Call Call, Func<T> Job) { return Host.Run(Call, Job); }
		public static Answer Request(Call Call) { return Host.Request(Call); }
		public static Answer Request(string Page, string Query) { return Host.Request(new Call { Page = Page, Query = Query }); }
	}
}
