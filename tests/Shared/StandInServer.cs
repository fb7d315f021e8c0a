// Test helper: starts the stand-in for the groupware server (stubs/Server, built beforehand) with
// mono on a free port and a fresh data folder (seed data), and stops it on Dispose.
// Compile it into a test project with <Compile Include="../Shared/StandInServer.cs" />.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TestSupport
{
	public sealed class StandInServer : IDisposable
	{
		private readonly Process process;

		/// <summary>"127.0.0.1:PORT", the value for a profile's server name.</summary>
		public string Address { get; private set; }

		public string DataFolder { get; private set; }

		public StandInServer()
		{
			DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!File.Exists(Path.Combine(folder.FullName, "stubs", "Server", "bin", "Debug", "Server.exe")))
			{
				folder = folder.Parent;
				if (folder == null)
				{
					throw new FileNotFoundException("stubs/Server/bin/Debug/Server.exe not found; build stubs/Server/Server.csproj first");
				}
			}
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Address = "127.0.0.1:" + port;
			DataFolder = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(folder.FullName, "stubs", "Server", "bin", "Debug", "Server.exe") + "\" " + port + " \"" + DataFolder + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			process = Process.Start(start);
			for (int i = 0; ; i++)
			{
				try
				{
					using (WebClient client = new WebClient())
					{
						client.Proxy = null;
						client.DownloadString("http://" + Address + "/service/get_responsible_host.php?login=x");
					}
					return;
				}
				catch (WebException)
				{
					if (i == 100 || process.HasExited)
					{
						Dispose();
						throw new InvalidOperationException("The stand-in server did not start at " + Address);
					}
					Thread.Sleep(200);
				}
			}
		}

		public void Dispose()
		{
			if (!process.HasExited)
			{
				process.Kill();
				process.WaitForExit();
			}
			try
			{
				Directory.Delete(DataFolder, true);
			}
			catch (Exception)
			{
			}
		}
	}
}
